/*
 * On touching a ground-layer collider, stores the current time in _t, but only when more than
 * three seconds have passed since the last stored time.
 */
using UnityEngine;

public class BodyMan : MonoBehaviour {

	private double _t;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.layer == LayerMask.NameToLayer ("ground")) {
			if (Constance.GetCurrentTime () - _t > 3) {
				_t = Constance.GetCurrentTime();
			}
		}
	}
	void OnCollisionStay2D(Collision2D coll){
		if (coll.gameObject.layer == LayerMask.NameToLayer ("ground")) {


		}
	}
	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.layer == LayerMask.NameToLayer ("ground")) {
		}
	}
}
