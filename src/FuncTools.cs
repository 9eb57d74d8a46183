using UnityEngine;

public class FuncTools {

	// degrees, 0 pointing up, counter-clockwise positive: (0,-1) gives 180
	public static float Vector2ToAngle(Vector2 v){
		return GetNormalAngles (Mathf.Atan2 (-v.x, v.y) * Mathf.Rad2Deg);
	}

	// the same angle within -180..180
	public static float GetNormalAngles(float angle){
		// C# % keeps the dividend's sign, so -400 gives -40. 540 gives 180, which stays because
		// only values above 180 are shifted.
		angle %= 360;
		if (angle > 180) {
			angle -= 360;
		} else if (angle <= -180) {
			angle += 360;
		}
		return angle;
	}
}
