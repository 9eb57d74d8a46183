/*
 * Supplies a quadratic ease-out curve and a component that moves an object's local y from its
 * current value to a target over a set game time, one step per Update. Add sets the component up
 * and returns it, so the caller can then set Easing, call From and hook OnComplete.
 */
using UnityEngine;

public enum UTweenEaseType { QuadraticOut }

public class UTweenEaseHelper {

	public static System.Func<float, float> GetEasing(UTweenEaseType type){
		// t·(2−t) runs from 0 to 1 and slows near the end: t = 0.5 gives 0.75.
		return delegate(float t) { return t * (2 - t); };
	}
}

// moves the object's local y to toY over the given game time, then fires OnComplete once and stops
public class TweenY : MonoBehaviour {

	public System.Func<float, float> Easing = delegate(float t) { return t; };
	public event uiTools.Callback OnComplete;

	private float _from;
	private float _to;
	private float _duration;
	private float _time;

	public static TweenY Add(GameObject go, float seconds, float toY){
		TweenY ty = go.AddComponent<TweenY> ();
		ty._from = go.transform.localPosition.y;
		ty._to = toY;
		ty._duration = seconds;
		return ty;
	}

	/// <summary>
	/// Jumps to y at once and tweens from there, not from the y that Add read.
	/// </summary>
	public void From(float y){
		_from = y;
		uiTools.setLocalPositionY (transform, y);
	}

	void Update () {
		// Once the duration is reached the tween does nothing more; with a duration of 0 it never
		// moves and never fires.
		if (_time >= _duration) {
			return;
		}
		// Clamping to the duration makes the last step use t = 1 and land exactly on toY, and
		// OnComplete fires on that one frame only.
		_time = Mathf.Min (_time + Time.deltaTime, _duration);
		uiTools.setLocalPositionY (transform, Mathf.Lerp (_from, _to, Easing (_time / _duration)));
		if (_time >= _duration && OnComplete != null) {
			OnComplete ();
		}
	}
}
