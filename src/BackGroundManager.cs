/*
 * Moves the background within the camera's local space in proportion to how far the camera has
 * moved through its min-to-max range. While GamePlay.Instance.win is true, it is reparented off
 * the camera and stops moving, and it reattaches once win clears.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour {

	private Transform camera;
	private bool win;

	public float minx;
	public float miny;
	public float maxx;
	public float maxy;
	public float maxCameraX;
	public float maxCameraY;
	public float minCameraX;
	public float minCameraY;

	void Start () {
		camera = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {

		if (win && !GamePlay.Instance.win) {
			win = false;
			transform.parent = camera;
		}

		if (GamePlay.Instance.win) {
			if (!win) {
				win = true;
				transform.parent = camera.parent;
			}
			return;
		}
		// If camera x is halfway between minCameraX and maxCameraX, t is 0.5, so x lands halfway
		// between minx and maxx.
		uiTools.setLocalPositionX (transform,
			Mathf.Lerp (minx, maxx, Mathf.Min (1, (camera.localPosition.x - minCameraX) / (maxCameraX - minCameraX))));
		uiTools.setLocalPositionY (transform,
			Mathf.Lerp (miny, maxy, Mathf.Min (1, (camera.localPosition.y - minCameraY) / (maxCameraY - minCameraY))));
	}
}
