// Stand-in for the analytics service, which cannot be had here: it logs each event and error it is given.
using System.Collections.Generic;
using System.Linq;

public class SDKUtilsWrap {
	public static void SdkLogEvent(string name, Dictionary<string, string> args) =>
		UnityEngine.Debug.Log("analytics: " + name + " " + string.Join(",", args.Select(p => p.Key + "=" + p.Value)));

	public static void SdkLogError(string name, string message) => UnityEngine.Debug.Log("analytics error: " + name + " " + message);
}
