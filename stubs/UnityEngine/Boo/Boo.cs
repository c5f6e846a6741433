// Stand-in of the Boo / UnityScript runtime libraries the scripts import: the hash table and the dynamic operators they call.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + b; }
		public static bool EqualityOperator(object a, object b)
		{
			return Equals(a, b);
		}
	}
}

// Imported by two scripts; nothing from it is used: one empty type keeps the namespace.
namespace UnityScript.Lang
{
	public static class UnityBuiltins { }
}
