/*
 * Starts the background music and the game on Start, and keeps delayed callbacks that Update
 * counts down in game time. Two parallel lists hold the seconds left and the callback at the same
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppMain : MonoBehaviour {

	/// <summary>
	/// Set in Start; AddInvokeFunc goes through it, so it must not be called before AppMain has
	/// started.
	/// </summary>
	public static AppMain Instance;

	private List<float> _invokeTimes = new List<float> ();
	private List<uiTools.Callback> _invokeFuncs = new List<uiTools.Callback> ();

	void Start () {
		Instance = this;
		PlayBgm ();
		GamePlay.Instance.EnterGame ();
	}

	// runs each callback once its game time has passed
	void Update () {
		// Walking backward lets RemoveAt drop an entry without skipping the next one; an entry
		// added during a callback goes at the end and waits for the next frame.
		for (int i = _invokeTimes.Count - 1; i >= 0; i--) {
			_invokeTimes [i] -= Time.deltaTime;
			if (_invokeTimes [i] <= 0) {
				uiTools.Callback func = _invokeFuncs [i];
				// The entry is removed before the call, so the callback may add entries without
				// shifting the indices still to be visited. For example, 6 s at 0.02 per frame
				// fires after about 300 frames.
				_invokeTimes.RemoveAt (i);
				_invokeFuncs.RemoveAt (i);
				func ();
			}
		}
	}

	public static void AddInvokeFunc(float seconds, uiTools.Callback func){
		Instance._invokeTimes.Add (seconds);
		Instance._invokeFuncs.Add (func);
	}

	public void PlayBgm(){
		soundManager.playBGM (GameBGMS.Game);
	}

	public void StopBgm(){
		soundManager.StopBGM ();
	}
}
