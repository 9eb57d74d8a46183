/*
 * Runs a play session. EnterGame restores man's last position and elapsed time from
 * CodePlayerPrefs. HandleAutoSave stores man's position every five seconds, save points keep only
 * increasing codes, and winning reports the time and deletes all progress keys. lastTime builds up
 * through UpdateLastTime, measured from lastMarkTime. Autosave runs only after EnterGame sets
 * inplay.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	public static GamePlay Instance;
	public        GameMan man;

	/// <summary>
	/// Seconds since the last autosave. Setting it to _autoSaveTime makes the next HandleAutoSave
	/// save immediately.
	/// </summary>
	private float _autoSaveTime = 5f;
	private float _sat;

	/// <summary>
	/// Time of the last ad or rate prompt. It is static, so it is shared across instances.
	/// </summary>
	public static double adTime = 0;
	public bool win;
	private double lastTime;
	private double lastMarkTime;

	private bool inplay;
	// Use this for initialization
	void Start () {
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		HandleAutoSave ();
	}


	public void GameInit(){
		man.gameObject.SetActive (true);
		man.GameInit ();
	}

	public void GameReset(){
		man.Reset (GetSavePoint ());
		SDKUtilsWrap.SdkLogEvent ("game_man_reset", Constance.emptyDic );

		// Runs at most once per fullPageShowAdTime. On iPhone, the first time shows a rate window
		// instead of an ad, and only once.
		if (Constance.GetCurrentTime () - adTime > Constance.fullPageShowAdTime) {



			int hasRated = PlayerPrefs.GetInt("UserHasShowedRate", 0);
			if (hasRated == 0 && Application.platform == RuntimePlatform.IPhonePlayer) {


				GameRateWindow.Show();


				PlayerPrefs.SetInt("UserHasShowedRate",1);
			} else {
				soundManager.playSound (GameSounds.ShowAd);

				float wt = 6.0f;
				// The ad is shown 6 seconds after the sound, and the next one is prepared right
				// after.
				AppMain.AddInvokeFunc (wt, delegate() { 
					ADWrap.ShowFullPage ();
					ADWrap.PrepareFullPage ();
				});
			}
			adTime = Constance.GetCurrentTime ();
		}


	}

	public void ChuiziReset(){
		man.ResetChuizi ();
		win = false;
		SDKUtilsWrap.SdkLogEvent ("game_chuizi_reset", Constance.emptyDic );
	}

	public void SavePoint(Vector2 vpos ,int code){
		var oldcode = CodePlayerPrefs.GetInt ("UserSavePointCode" , -1);
		// Codes must strictly increase, so an earlier or equal save point is ignored. The default
		// of -1 lets code 0 save.
		if (code <= oldcode) {
			return;
		}

		string position_str = StringTools.Vec2ToString (vpos);
		CodePlayerPrefs.SetString("UserSavePoint", position_str);
		CodePlayerPrefs.SetInt("UserSavePointCode", code);

		UpdateLastTime ();
		CodePlayerPrefs.Save();


		SDKUtilsWrap.SdkLogEvent ("game_save_point", new System.Collections.Generic.Dictionary<string, string>{
			{ "code" , (code).ToString()}
		} );


		// Unlike GameReset, this has no time check, so every new save point leads to the rate
		// window or a delayed ad.
		int hasRated = PlayerPrefs.GetInt("UserHasShowedRate", 0);
		if (hasRated == 0 && Application.platform == RuntimePlatform.IPhonePlayer) {

			GameRateWindow.Show();

			PlayerPrefs.SetInt("UserHasShowedRate",1);
		} else {
			soundManager.playSound (GameSounds.ShowAd);

			float wt = 6.0f;
			AppMain.AddInvokeFunc (wt, delegate() { 
				ADWrap.ShowFullPage ();
				ADWrap.PrepareFullPage ();
			});
		}
		adTime = Constance.GetCurrentTime ();
	}

	public Vector2 GetSavePoint(){
		// Returns the origin when no save point is stored.
		return StringTools.StringToVec2(CodePlayerPrefs.GetString ("UserSavePoint", StringTools.Vec2ToString(Vector2.zero)));
	}

	public void HandleAutoSave(){ 
		if (!inplay) {
			return;
		}
		if (win) {
			return;
		}

		_sat += Time.deltaTime;
		if (_sat > _autoSaveTime) {
			string pos_str = StringTools.Vec2ToString(man.GetPosition());
			CodePlayerPrefs.SetString("UserLastPoint", pos_str);
			CodePlayerPrefs.Save ();
			_sat = 0;

			UpdateLastTime ();
		}
	}

	private void UpdateLastTime(){

		// Adds the time since the last mark, then moves the mark so later calls don't count it
		// twice. Example: a mark of 100 and a current time of 130 add 30.
		lastTime  += Constance.GetCurrentTime () - lastMarkTime;
		lastMarkTime = Constance.GetCurrentTime ();

		CodePlayerPrefs.SetDouble ("UserLastTime", lastTime  );
	}

	private void OnApplicationPause(bool pause){
		if (!inplay) {
			return;
		}
		if (pause) {

		} else {
			// On resume, the mark moves to now so paused time is not counted. On pause, the forced
			// save records time up to the pause.
			lastMarkTime = Constance.GetCurrentTime();
		}
		_sat = _autoSaveTime;
		HandleAutoSave ();
	}

	private void OnApplicationQuit(){
		if (!inplay) {
			return;
		}
		_sat = _autoSaveTime;
		HandleAutoSave ();
		
	}

	public void GameWin(){
		UpdateLastTime ();

		// The score is lastTime * 100 as an int, so 123.456 becomes 12345. It is not sent for runs
		// flagged UserOldLastTime.
		int lastInterval = (int)(lastTime * 100);
		if (!CodePlayerPrefs.GetBool ("UserOldLastTime" , false)) {
			NativeUtil.iosGameCenterReportScore ("YOUR_LEADERBOARD_ID", lastInterval, null);
		}

		AppMain.Instance.StopBgm ();
		soundManager.SetBgmLoop (true);
		soundManager.playBGM (GameBGMS.End);

		// With these keys deleted, the next EnterGame starts from the origin with the timer at
		// zero.
		CodePlayerPrefs.DeleteKey("UserSavePoint");
		CodePlayerPrefs.DeleteKey("UserSavePointCode");
		CodePlayerPrefs.DeleteKey("UserLastPoint");
		CodePlayerPrefs.DeleteKey ("UserLastTime");
		CodePlayerPrefs.DeleteKey ("UserOldLastTime");
		man.GameWin ();
		GameMainWindow.Instance.GameWin ();
		win = true;
	}

	public void GameRestart(){
		man.Restart ();
		GameMainWindow.Instance.Restart ();
		win = false;

		lastTime = 0;
		lastMarkTime = Constance.GetCurrentTime ();
		// A restart begins a fresh timed run, so the old-run flag is cleared.
		CodePlayerPrefs.SetBool ("UserOldLastTime", false);

		soundManager.SetBgmLoop (false);
		AppMain.Instance.PlayBgm ();

	}


	public void EnterGame(bool isanim = true){

		GameInit ();
		if (isanim){
		}

		// A last point with no stored time is flagged UserOldLastTime, so GameWin will not report
		// that run's score.
		if (CodePlayerPrefs.HasKey ("UserLastPoint") && !CodePlayerPrefs.HasKey ("UserLastTime")) {
			CodePlayerPrefs.SetBool ("UserOldLastTime", true);
		}


		Vector2 lastpoint = StringTools.StringToVec2(CodePlayerPrefs.GetString ("UserLastPoint",  StringTools.Vec2ToString(Vector2.zero)));


		man.Reset (lastpoint);

		lastTime = CodePlayerPrefs.GetDouble ("UserLastTime", 0);
		// Marking now means time spent outside the game is not added.
		lastMarkTime = Constance.GetCurrentTime ();

		// Resetting adTime stops GameReset from showing an ad right after entering.
		adTime = Constance.GetCurrentTime ();

		ADWrap.PrepareFullPage ();
		inplay = true;
	}

	public void ExitGame(bool isanim = true){
		if (isanim) {
			// With animation, _ExitGame runs only after the slide-out finishes.
			OnExitAnim (delegate() { 
				_ExitGame();
			});
		} else {
			_ExitGame ();
		}
	}

	private void _ExitGame(){
		soundManager.playBGM (GameBGMS.Menu);
	}




	public void OnEnterAnim(){
		TweenY ty = TweenY.Add (gameObject, 0.3f, 0f);
		ty.From ( (-Constance.getScreenHeight()) );
		ty.Easing = UTweenEaseHelper.GetEasing (UTweenEaseType.QuadraticOut);

	}

	public void OnExitAnim(uiTools.Callback callback = null){
		// Slides down by the screen height over 0.3 seconds. Then it runs the callback and snaps
		// back to y 0, so the object rests at its normal place for the next enter animation.
		TweenY ty = TweenY.Add (gameObject, 0.3f, (-Constance.getScreenHeight()) );
		ty.Easing = UTweenEaseHelper.GetEasing (UTweenEaseType.QuadraticOut);
		ty.OnComplete += delegate() {
			if (callback != null){
				callback();
			}
			uiTools.setLocalPositionY(gameObject, 0);
		};
	}

}
