// Stand-in for the two pieces of Unity's UnityScript runtime that the scripts converted from
// UnityScript call (Boo.Lang.Runtime and UnityScript.Lang are not served by any registry).
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		// UnityScript's "+": joins the two as strings.
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang {
	public static class UnityBuiltins {
		// The int that the string starts with, 0 where there is none.
		public static int parseInt(string value) {
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(value ?? "", @"^\s*[-+]?\d+");
			int result;
			return m.Success && int.TryParse(m.Value, out result) ? result : 0;
		}
	}
}
