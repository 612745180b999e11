// Stand-in for the UnityScript runtime: its dynamic Array (push, pop, length, index) and
// UnityBuiltins.parseInt / parseFloat.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;
		public object this[int index] => items[index];

		public void push(params object[] values) => items.AddRange(values);

		public object pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
		public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
	}
}
