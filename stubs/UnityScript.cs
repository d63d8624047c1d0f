// Stand-in for the piece of Unity's UnityScript runtime that the scripts converted from
// UnityScript call (UnityScript.Lang is not served by any registry).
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
