// Stand-in for the Android side of the app, reached through AndroidJavaClass/AndroidJavaObject.
// The activity records each call (the host prints them). It is a billing stand-in and answers
// unpaid: ActionRecharge pays nothing and ReferRecharge finds no recharge, so nothing is sent
// back; what the Android side would send (AddPB, DecodeRechargeJson, message) comes only from a
// test's own SendMessage.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args) =>
			calls.Add(methodName + "(" + string.Join(", ", args.Select(Text)) + ")");

		static string Text(object arg) => arg is System.Array a ? string.Join(", ", a.Cast<object>().Select(Text)) : arg?.ToString() ?? "null";
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
	}
}
