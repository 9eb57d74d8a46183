using UnityEngine;
using System.Collections.Generic;

public class Constance {

	/// <summary>
	/// One shared instance, so whatever a caller adds is seen by every other caller.
	/// </summary>
	public static Dictionary<string, string> emptyDic = new Dictionary<string, string> ();

	// seconds that must pass between full-page ads on reset
	public const double fullPageShowAdTime = 60;

	public static double GetCurrentTime(){
		// Fractional seconds since the Unix epoch, in UTC.
		return (System.DateTime.UtcNow - System.DateTime.UnixEpoch).TotalSeconds;
	}

	public static float getScreenHeight(){
		return Screen.height;
	}
}
