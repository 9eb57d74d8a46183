/*
 * Showing the rate window only writes one log line, which the iPhone test counts.
 */
using UnityEngine;

public class GameRateWindow {

	public static void Show(){
		Debug.Log ("GameRateWindow: enjoying the game? rate it!");
	}
}
