/*
 * Runs the scene as a console program. After Start it reads one command per line and turns each
 * into a controller input, a contact, a save-point trigger, a GamePlay call or a pause message.
 * After every command that ran, it prints the world positions of the man, the hammer, the camera
 * and the background, plus the hammer's turn. Unknown commands and bad numbers print a message and
 * skip that printout. Both "quit" and the end of input end in Quit, so the prefs are written
 * either way.
 */
using System;
using System.Globalization;
using UnityEngine;

// The host's part: builds the scene, starts it, and reads typed commands that stand in for the
// player's controller, the physics contacts and the game's buttons.
GameScene scene = new GameScene ();
scene.Start ();
string line;
while ((line = Console.ReadLine ()) != null) {
	// Repeated spaces give no empty words, so "frames  10" still reads 10 as w[1].
	string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) {
		continue;
	}
	// Invariant culture makes "1.5" parse the same on every locale; a missing word throws
	// IndexOutOfRangeException and a non-number throws FormatException, and both are caught below.
	float N (int i) => float.Parse (w [i], CultureInfo.InvariantCulture);
	try {
		switch (w [0]) {
		case "aim": scene.gameMan.SetControllerPos (new Vector2 (N (1), N (2))); break;
		case "release": scene.gameMan.UnsetController (); break;
		// The cast truncates, so "frames 2.9" runs 2 frames.
		case "frames": scene.Frames ((int)N (1)); break;
		case "hammer-ground": scene.Touch (scene.hammer, true); break;
		case "hammer-air": scene.Touch (scene.hammer, false); break;
		case "pot-ground": scene.Touch (scene.man, true); break;
		case "pot-air": scene.Touch (scene.man, false); break;
		case "savepoint": scene.SavePoint ((int)N (1), N (2), N (3)); break;
		case "reset": scene.gamePlay.GameReset (); break;
		case "reset-hammer": scene.gamePlay.ChuiziReset (); break;
		case "win": scene.gamePlay.GameWin (); break;
		case "restart": scene.gamePlay.GameRestart (); break;
		case "slide-in": scene.gamePlay.OnEnterAnim (); break;
		case "exit": scene.gamePlay.ExitGame (); break;
		case "pause": scene.Send ("OnApplicationPause", true); break;
		case "resume": scene.Send ("OnApplicationPause", false); break;
		// return leaves the program here, so the Quit after the loop does not run a second time.
		case "quit": scene.Quit (); return;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			continue;
		}
	} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
		Console.WriteLine ("a number is missing or not a number: " + line);
		continue;
	}
	// The hammer's rotation is its z angle in 0..360 degrees, as eulerAngles reports it.
	Console.WriteLine ("man " + P (scene.man) + "  hammer " + P (scene.hammer) + " rot " + F (scene.hammer.transform.localRotation.eulerAngles.z)
		+ "  camera " + P (scene.camera) + "  background " + P (scene.background));
}
scene.Quit ();

// "0.#" keeps at most one decimal: 12.34 prints 12.3 and 5 prints 5.
static string F (float f) => f.ToString ("0.#", CultureInfo.InvariantCulture);
static string P (GameObject go) => "(" + F (go.transform.position.x) + ", " + F (go.transform.position.y) + ")";
