/*
 * Forwards this object's ground-layer collisions to GameMan: entering calls OnGuanziTouchGround
 * and leaving calls OnGuanziExitGround. These set the guanziGround flag that GameMan's chuizi
 * steering reads.
 */
using UnityEngine;

public class guanziman : MonoBehaviour {

	public GameMan man;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.layer == LayerMask.NameToLayer ("ground")) {
			man.OnGuanziTouchGround ();
		}
	}
	void OnCollisionStay2D(Collision2D coll){
		if (coll.gameObject.layer == LayerMask.NameToLayer ("ground")) {
			
			
		}
	}
	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.layer == LayerMask.NameToLayer ("ground")) {
			man.OnGuanziExitGround ();
		}
	}
}
