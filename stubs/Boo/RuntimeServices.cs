// Stand-in for the Boo runtime services that the compiled UnityScript calls: string addition and
// coercion.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;

		public static object Coerce(object value, Type toType) => Convert.ChangeType(value, toType);
	}
}
