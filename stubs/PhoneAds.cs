// Stand-in for the Windows Phone ad control (an ad service, not rebuilt here): it only shows and
// hides, where the host can read it.
public static class PhoneAdControl {
	public static bool visible;   // read by the host
	public static string adUnit;
	public static void Show(string adUnitId) { adUnit = adUnitId; visible = true; }
	public static void Hide() { visible = false; }
}
