// Stand-in for the script runtime the game's scripts were compiled against (Boo.Lang.Runtime and
// UnityScript.Lang): only the members the scripts call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, int rhs) { return lhs + rhs; }
		public static string op_Addition(int lhs, string rhs) { return lhs + rhs; }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly object[] items;
		public Array(object[] items) { this.items = items; }
		public object this[int index] { get { return items[index]; } }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		// The loop variable written back into the collection: nothing to do for a transform's children.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
