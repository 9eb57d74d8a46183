/*
 * Drives whole scenes through xUnit and checks their effects through what gets printed and stored.
 * All console output goes into a StringWriter, so Count can tally how often a line appears, and
 * prefs are read back directly. The constructor clears the save keys and sets the platform, and
 * each test builds its own scene. At compares world positions within 0.5 units. Frame counts are
 * 0.02 s steps, so 50 frames make one second.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts share static state. Each starts from clean prefs.
public class GameTests {
	/// <summary>
	/// The constructor points Console at this buffer, so every Debug.Log line lands here.
	/// </summary>
	readonly StringWriter log = new StringWriter ();
	GameScene scene;

	public GameTests () {
		// Removed from the in-memory prefs, which may hold values read from playerprefs.txt or
		// left by an earlier test in the same run.
		foreach (string key in new[] { "UserSavePoint", "UserSavePointCode", "UserLastPoint", "UserLastTime", "UserOldLastTime", "UserHasShowedRate" }) {
			PlayerPrefs.DeleteKey (key);
		}
		Application.platform = RuntimePlatform.LinuxPlayer;
		Console.SetOut (log);
	}

	void Start () {
		scene = new GameScene ();
		scene.Start ();
	}

	/// <summary>
	/// Splitting on the whole line gives n + 1 parts for n occurrences: two "play Knock" lines give
	/// 3 parts and a count of 2.
	/// </summary>
	int Count (string line) => log.ToString ().Split (line).Length - 1;

	static void At (float x, float y, GameObject go) {
		Assert.Equal (x, go.transform.position.x, 0.5f);
		Assert.Equal (y, go.transform.position.y, 0.5f);
	}

	[Fact]
	public void StartEntersAtLastPointWithPlayTime () {
		// With play time 12.5 stored next to the last point, entering must play the game music
		// once, place the man and camera at (30, 40), and make the win report a score of 1250.
		PlayerPrefs.SetString ("UserLastPoint", "30,40");
		PlayerPrefs.SetString ("UserLastTime", "12.5");
		Start ();
		Assert.Equal (1, Count ("play Game"));
		At (30, 40, scene.man);
		At (30, 40, scene.camera);
		scene.gamePlay.GameWin ();
		Assert.Equal (1, Count ("score 1250 reported"));
	}

	[Fact]
	public void LastPointWithoutPlayTimeIsAnOldSaveWhoseWinReportsNoScore () {
		// A last point with no stored play time must make the win report nothing to game center.
		PlayerPrefs.SetString ("UserLastPoint", "30,40");
		Start ();
		scene.gamePlay.GameWin ();
		Assert.Equal (0, Count ("game center"));
	}

	[Fact]
	public void AimMovesAndTurnsTheHammer () {
		Start ();
		// Aiming (-70, 0) for one second must leave the hammer at (-110, 0) turned 90°: with 0
		// pointing up and counter-clockwise positive, left is 90.
		scene.gameMan.SetControllerPos (new Vector2 (-70, 0));
		scene.Frames (50);
		At (-110, 0, scene.hammer);
		Assert.Equal (90, scene.hammer.transform.localRotation.eulerAngles.z, 0.5f);
	}

	[Fact]
	public void AimInsideTheDeadZoneOrAfterWinLeavesTheHammerAtTheMan () {
		Start ();
		// An aim of (0, 8) must leave the hammer where it was; after a win, even (70, 0) must not
		// pull it away from the man.
		scene.gameMan.SetControllerPos (new Vector2 (0, 8));
		scene.Frames (50);
		At (0, 0, scene.hammer);
		scene.gamePlay.GameWin ();
		scene.gameMan.SetControllerPos (new Vector2 (70, 0));
		scene.Frames (50);
		Assert.Equal (scene.man.transform.position.x, scene.hammer.transform.position.x, 0.5f);
	}

	[Fact]
	public void HammerOnGroundPushesTheManAndInTheAirFliesFree () {
		Start ();
		// The hammer is raised for one second, then its ground contact must play Climb once.
		// Aiming down while it stays grounded must hold it at (0, 110) and lift the man above 100.
		// After it leaves the ground, 50 more frames must keep the man 110 to 150 above it.
		scene.gameMan.SetControllerPos (new Vector2 (0, 70));
		scene.Frames (50);
		scene.Touch (scene.hammer, true);
		Assert.Equal (1, Count ("play Climb"));
		scene.gameMan.SetControllerPos (new Vector2 (0, -70));
		scene.Frames (20);
		At (0, 110, scene.hammer);
		Assert.True (scene.man.transform.position.y > 100);
		scene.Touch (scene.hammer, false);
		scene.Frames (50);
		Assert.InRange (scene.man.transform.position.y - scene.hammer.transform.position.y, 110, 150);
	}

	[Fact]
	public void PotKnocksOnceUntilTheManMovesAway () {
		Start ();
		// Two contacts in a row must knock once; moving the man 25 up and running one frame must
		// let the next contact knock again.
		scene.Touch (scene.man, true);
		scene.Touch (scene.man, true);
		Assert.Equal (1, Count ("play Knock"));
		scene.man.transform.localPosition = new Vector3 (0, 25, 0);
		scene.Frames (1);
		scene.Touch (scene.man, true);
		Assert.Equal (2, Count ("play Knock"));
	}

	[Fact]
	public void CameraFollowsTheManAndTheBackgroundStaysWithinItsBounds () {
		Start ();
		// An offset of 8 must leave the camera at the origin. After a jump to (2000, 6000), 100
		// frames must bring the camera within 10 of the man, with the background clamped at (-200,
		// -300).
		scene.man.transform.localPosition = new Vector3 (8, 0, 0);
		scene.Frames (1);
		At (0, 0, scene.camera);
		scene.man.transform.localPosition = new Vector3 (2000, 6000, 0);
		scene.Frames (100);
		Assert.True (Vector2.Distance (scene.man.transform.position, scene.camera.transform.position) <= 10);
		Assert.Equal (new Vector2 (-200, -300), (Vector2)scene.background.transform.localPosition);
	}

	[Fact]
	public void SavePointStoresHigherCodesAndShowsTheAdSixSecondsLater () {
		Start ();
		// Only the first code 2 is stored: the same code at a new place and the lower code 1
		// change nothing. That gives one analytics event and one ShowAd sound, and the full-page
		// ad must come between frames 295 and 305, about 6 s.
		scene.SavePoint (2, 50, 60);
		scene.SavePoint (2, 70, 80);
		scene.SavePoint (1, 70, 80);
		Assert.Equal (new Vector2 (50, 60), scene.gamePlay.GetSavePoint ());
		Assert.Equal (1, Count ("analytics: game_save_point code=2"));
		Assert.Equal (1, Count ("play ShowAd"));
		scene.Frames (295);
		Assert.Equal (0, Count ("ad: full page shown"));
		scene.Frames (10);
		Assert.Equal (1, Count ("ad: full page shown"));
	}

	[Fact]
	public void SavePointOnIPhoneOpensTheRateWindowOnce () {
		// On iPhone the first save point must open the rate window instead of playing the ad
		// sound; the second plays the sound without a second rate window.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Start ();
		scene.SavePoint (1, 0, 0);
		Assert.Equal (1, Count ("GameRateWindow"));
		Assert.Equal (0, Count ("play ShowAd"));
		scene.SavePoint (2, 0, 0);
		Assert.Equal (1, Count ("GameRateWindow"));
		Assert.Equal (1, Count ("play ShowAd"));
	}

	[Fact]
	public void AutosaveAfterFiveSecondsAndOnPauseAndQuit () {
		Start ();
		// There must be no autosave at 240 frames (4.8 s) and one by 260 (5.2 s). Pausing must
		// store the current point, and one wall-clock second paused must add under 0.5 to the
		// stored play time. Quitting must store the point too.
		scene.man.transform.localPosition = new Vector3 (5, 6, 0);
		scene.Frames (240);
		Assert.False (PlayerPrefs.HasKey ("UserLastPoint"));
		scene.Frames (20);
		Assert.Equal ("5,6", PlayerPrefs.GetString ("UserLastPoint", ""));
		Assert.True (PlayerPrefs.HasKey ("UserLastTime"));
		scene.man.transform.localPosition = new Vector3 (7, 8, 0);
		scene.Send ("OnApplicationPause", true);
		Assert.Equal ("7,8", PlayerPrefs.GetString ("UserLastPoint", ""));
		double played = CodePlayerPrefs.GetDouble ("UserLastTime", 0);
		System.Threading.Thread.Sleep (1000);
		scene.Send ("OnApplicationPause", false);
		Assert.True (CodePlayerPrefs.GetDouble ("UserLastTime", 0) - played < 0.5);
		scene.man.transform.localPosition = new Vector3 (9, 10, 0);
		scene.Quit ();
		Assert.Equal ("9,10", PlayerPrefs.GetString ("UserLastPoint", ""));
	}

	[Fact]
	public void NoAutosaveBeforeEnteringOrAfterWin () {
		// Start reaches GamePlay only, so AppMain has not entered the game and a quit must store
		// no last point. After a win, 300 frames (6 s) must store none either.
		scene = new GameScene ();
		scene.gamePlay.gameObject.SendMessage ("Start");
		scene.Send ("OnApplicationQuit");
		Assert.False (PlayerPrefs.HasKey ("UserLastPoint"));
		scene.Start ();
		scene.gamePlay.GameWin ();
		scene.Frames (300);
		Assert.False (PlayerPrefs.HasKey ("UserLastPoint"));
	}

	[Fact]
	public void ResetReturnsToTheSavePointAndShowsAnAdOnlyAfterItsInterval () {
		Start ();
		scene.man.transform.localPosition = new Vector3 (100, 100, 0);
		// Without a save point, reset must put the man at the origin; with one, it must put the
		// man and camera at (50, 60) and show one ad. Zeroing the static adTime must let the next
		// reset show a second ad.
		scene.gamePlay.GameReset ();
		At (0, 0, scene.man);
		scene.SavePoint (1, 50, 60);
		scene.gamePlay.GameReset ();
		At (50, 60, scene.man);
		At (50, 60, scene.camera);
		Assert.Equal (1, Count ("play ShowAd"));
		GamePlay.adTime = 0;
		scene.gamePlay.GameReset ();
		Assert.Equal (2, Count ("play ShowAd"));
	}

	[Fact]
	public void ResetHammerPutsItAtTheManTurnedDown () {
		Start ();
		// After the hammer is moved right, resetting it must put it back at the man, turned 180°,
		// which points down.
		scene.gameMan.SetControllerPos (new Vector2 (70, 0));
		scene.Frames (50);
		scene.gamePlay.ChuiziReset ();
		At (0, 0, scene.hammer);
		Assert.Equal (180, scene.hammer.transform.localRotation.eulerAngles.z, 0.5f);
	}

	[Fact]
	public void WinReportsPlaysEndMusicClearsTheSaveAndFliesUp () {
		Start ();
		// A win must report one score and end the log with the looping End music, clear the save
		// keys and show the win view. After 10 frames the man must be at (0, 40), the hammer above
		// 20, and the background no longer under the camera.
		scene.SavePoint (1, 0, 0);
		scene.gamePlay.GameWin ();
		Assert.Equal (1, Count ("game center: score"));
		Assert.EndsWith ("play End (loop)\n", log.ToString ().Replace ("\r", ""));
		Assert.False (PlayerPrefs.HasKey ("UserSavePoint") || PlayerPrefs.HasKey ("UserSavePointCode") || PlayerPrefs.HasKey ("UserLastTime"));
		Assert.True (scene.winView.activeSelf);
		scene.Frames (10);
		At (0, 40, scene.man);
		Assert.True (scene.hammer.transform.position.y > 20);
		Assert.Null (scene.background.transform.parent);
	}

	[Fact]
	public void RestartHidesTheWinViewAndStartsAgainAtTheOrigin () {
		Start ();
		// Restarting after a win must put the man at the origin, hide the win view and end the log
		// with the game music, and one frame later the background must be back under the camera.
		scene.gamePlay.GameWin ();
		scene.Frames (10);
		scene.gamePlay.GameRestart ();
		At (0, 0, scene.man);
		Assert.False (scene.winView.activeSelf);
		Assert.EndsWith ("play Game\n", log.ToString ().Replace ("\r", ""));
		scene.Frames (1);
		Assert.Equal (scene.camera.transform, scene.background.transform.parent);
	}

	[Fact]
	public void SlideInAndExitPlaysTheMenuMusicWhenTheSlideEnds () {
		Start ();
		Transform t = scene.gamePlay.transform;
		// The slide-in must start at minus Screen.height (-1136) and reach 0 within 16 frames. The
		// exit must drop below -900 within 10 frames and play the menu music only once its slide
		// ends, between frames 10 and 16.
		scene.gamePlay.OnEnterAnim ();
		Assert.Equal (-1136, t.localPosition.y);
		scene.Frames (16);
		Assert.Equal (0, t.localPosition.y);
		scene.gamePlay.ExitGame ();
		scene.Frames (10);
		Assert.True (t.localPosition.y < -900);
		Assert.Equal (0, Count ("play Menu"));
		scene.Frames (6);
		Assert.Equal (1, Count ("play Menu"));
	}

	[Fact]
	public void LogsPrintAtOrAboveTheirLevelAndErrorsGoToAnalytics () {
		// At level Warning, Log and Debug must print nothing, while Warning and Error print with
		// their prefixes and Error also goes to analytics. With m_enableDebug on, Debug prints.
		// Both statics are restored before the check, so later tests see the defaults.
		Logs.m_Level = Logs.Level.Warning;
		Logs.Log ("a");
		Logs.Debug ("b");
		Logs.Warning ("c");
		Logs.Error ("d", null);
		Logs.m_enableDebug = true;
		Logs.Debug ("e");
		Logs.m_Level = Logs.Level.Log;
		Logs.m_enableDebug = false;
		Assert.Equal ("~~## Warning ##~~c\n~~## ERROR ##~~d, null\nanalytics error: logerror d, null\ne\n", log.ToString ().Replace ("\r", ""));
	}
}
