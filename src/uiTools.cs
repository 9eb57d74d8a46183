/*
 * Helpers that change one or two parts of a transform's local position, or its local z rotation,
 * and keep the rest; also declares the Callback delegate used for timed and tween callbacks.
 */
using UnityEngine;

public static class uiTools {

	public delegate void Callback();

	public static void setLocalPositionX(Transform t, float x){
		// Vector3 is a value type, so a whole new value is assigned, with the other parts copied
		// from the current one.
		t.localPosition = new Vector3 (x, t.localPosition.y, t.localPosition.z);
	}

	public static void setLocalPositionY(Transform t, float y){
		t.localPosition = new Vector3 (t.localPosition.x, y, t.localPosition.z);
	}

	public static void setLocalPositionY(GameObject go, float y){
		setLocalPositionY (go.transform, y);
	}

	public static void setLocalPositionXY(Transform t, float x, float y){
		t.localPosition = new Vector3 (x, y, t.localPosition.z);
	}

	public static void setLocalRotationZ(Transform t, float z){
		// Keeps x and y of the current Euler angles and sets only z, in degrees.
		Vector3 e = t.localRotation.eulerAngles;
		t.localRotation = Quaternion.Euler (e.x, e.y, z);
	}

	public static void setLocalRotationZ(GameObject go, float z){
		setLocalRotationZ (go.transform, z);
	}
}
