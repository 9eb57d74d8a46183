/*
 * Builds a set of game objects with their scripts attached and linked to one another, then drives
 * them the way an engine loop would. Every object made through Add is kept in objects, so Send can
 * deliver a message such as Start, FixedUpdate or Update to all of them in creation order. Frames
 * runs FixedUpdate, one physics step and Update for each frame, at a fixed 0.02 s. Touch,
 * SavePoint and Quit deliver single events by hand: ground contacts, a save-point trigger and the
 * quit sequence.
 */
using System.Collections.Generic;
using UnityEngine;

// The game's scene as Unity would load it (scenes are not written here), and Unity's loop over it.
public class GameScene {

	/// <summary>
	/// Every object made through Add, in creation order; the objects that SavePoint makes are not
	/// in it, so they get no broadcasts.
	/// </summary>
	public List<GameObject> objects = new List<GameObject> ();
	public GameObject camera, background, man, hammer, ground, winView;
	public GameMan gameMan;
	public GamePlay gamePlay;

	public GameScene () {
		// Both steps are 0.02 s, so time counted by deltaTime and the physics step agree, and 50
		// frames make one second of game time.
		Time.deltaTime = Time.fixedDeltaTime = 0.02f;
		camera = Add ("Main Camera", null);
		camera.AddComponent<Camera> ();
		background = Add ("background", camera.transform);
		BackGroundManager bg = background.AddComponent<BackGroundManager> ();
		// The tests expect these bounds to put the background at local (maxx, maxy) = (-200, -300)
		// once the camera is past maxCameraX and maxCameraY.
		bg.minx = 200; bg.maxx = -200; bg.minCameraX = -1000; bg.maxCameraX = 1000;
		bg.miny = 300; bg.maxy = -300; bg.minCameraY = 0; bg.maxCameraY = 5000;

		GameObject gm = Add ("GameMan", null);
		// Inactive objects receive no SendMessage, so GameMan's component never gets the Start,
		// FixedUpdate or Update broadcasts; other scripts reach it through their references.
		gm.SetActive (false);
		gameMan = gm.AddComponent<GameMan> ();

		man = Add ("man", null);
		man.tag = "man";
		man.AddComponent<Rigidbody2D> ();
		man.AddComponent<Collider2D> ();
		man.AddComponent<guanziman> ().man = gameMan;
		man.AddComponent<BodyMan> ();
		gameMan.man = man;
		// Arms and heads are children of man, so their world positions follow it.
		gameMan.arm1 = Add ("arm1", man.transform);
		gameMan.arm1.AddComponent<SpriteRenderer> ();
		gameMan.arm2 = Add ("arm2", man.transform);
		gameMan.arm2.AddComponent<SpriteRenderer> ();
		gameMan.head_right = Add ("head_right", man.transform);
		gameMan.head_left = Add ("head_left", man.transform);

		hammer = Add ("chuizi", null);
		hammer.AddComponent<Rigidbody2D> ();
		hammer.AddComponent<chuizi> ().man = gameMan;
		gameMan.chuizi = hammer;
		gameMan.chuizitou = Add ("chuizitou", hammer.transform);
		gameMan.chuizitou.transform.localPosition = new Vector3 (0, -40, 0);
		gameMan.handPos1 = Add ("handPos1", hammer.transform).transform;
		gameMan.handPos2 = Add ("handPos2", hammer.transform).transform;
		gameMan.handPos2.localPosition = new Vector3 (0, 20, 0);

		ground = Add ("ground", null);
		ground.layer = LayerMask.NameToLayer ("ground");

		gamePlay = Add ("GamePlay", null).AddComponent<GamePlay> ();
		gamePlay.man = gameMan;
		winView = Add ("winView", null);
		winView.SetActive (false);
		Add ("GameMainWindow", null).AddComponent<GameMainWindow> ().winView = winView;
		// AppMain is created last, so during Send ("Start") its Start, which enters the game, runs
		// after every other object's Start.
		Add ("AppMain", null).AddComponent<AppMain> ();
	}

	GameObject Add (string name, Transform parent) {
		GameObject go = new GameObject (name);
		// Setting parent keeps the world position, and every parent is still at the origin here,
		// so each child starts at local (0, 0, 0).
		go.transform.parent = parent;
		objects.Add (go);
		return go;
	}

	public void Send (string message, object arg = null) {
		// Within each object, the message goes to each component that has a method of that name;
		// inactive objects are skipped.
		foreach (GameObject go in objects) {
			go.SendMessage (message, arg);
		}
	}

	public void Start () {
		Send ("Start");
	}

	public void Frames (int n) {
		for (int i = 0; i < n; i++) {
			Send ("FixedUpdate");
			// FixedUpdate handlers run before the physics step and Update handlers after it, so
			// Update sees the positions the step has just moved.
			Physics2D.Simulate (Time.fixedDeltaTime);
			Send ("Update");
		}
	}

	// a contact of the ground with the hammer or the pot, as the physics would report it
	public void Touch (GameObject go, bool enter) {
		// The other object in the contact is always the ground; go decides which object's handlers
		// receive it, the hammer or the man.
		go.SendMessage (enter ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D { gameObject = ground });
	}

	// the man enters a save point's trigger
	public void SavePoint (int code, float x, float y) {
		// Each call makes a new object and places it before the trigger fires.
		GameObject sp = new GameObject ("SavePoint");
		sp.transform.localPosition = new Vector3 (x, y, 0);
		sp.AddComponent<SavePoint> ().SaveCode = code;
		sp.SendMessage ("OnTriggerEnter2D", man.GetComponent<Collider2D> ());
	}

	// Unity sends OnApplicationQuit and then writes the PlayerPrefs
	public void Quit () {
		// Save runs after the broadcast, so the file includes whatever the OnApplicationQuit
		// handlers have just set.
		Send ("OnApplicationQuit");
		PlayerPrefs.Save ();
	}
}
