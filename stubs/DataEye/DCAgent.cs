// Stand-in for the DataEye analytics SDK (DCAgent, DCReportMode): an analytics service that is
// not rebuilt here; its calls do nothing.
public enum DCReportMode { DC_AUTO }

public static class DCAgent
{
	public static void setReportMode(DCReportMode mode) { }
	public static void onResume() { }
	public static void onPause() { }
}
