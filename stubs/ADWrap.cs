// Stand-in for the full-page ad service, which cannot be had here: it logs what it is asked.
public class ADWrap {
	static bool prepared;

	public static void PrepareFullPage() {
		prepared = true;
		UnityEngine.Debug.Log("ad: full page prepared");
	}

	public static void ShowFullPage() {
		UnityEngine.Debug.Log(prepared ? "ad: full page shown" : "ad: none prepared, nothing shown");
		prepared = false;
	}
}
