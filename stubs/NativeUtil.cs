// Stand-in for Game Center, which cannot be had here: it logs the score it is asked to report.
public class NativeUtil {
	public static void iosGameCenterReportScore(string board, int score, System.Action<bool> callback) =>
		UnityEngine.Debug.Log("game center: score " + score + " reported to " + board);
}
