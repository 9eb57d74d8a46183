/*
 * Converts a Vector2 to "x,y" text with invariant round-trip numbers and back, so (5, 6) becomes
 * "5,6".
 */
using UnityEngine;
using System.Globalization;

public class StringTools {

	public static string Vec2ToString(Vector2 v){
		return v.x.ToString ("R", CultureInfo.InvariantCulture) + "," + v.y.ToString ("R", CultureInfo.InvariantCulture);
	}

	public static Vector2 StringToVec2(string s){
		// Text with no comma throws IndexOutOfRangeException at xy[1]; parts after the second one
		// are ignored.
		string[] xy = s.Split (',');
		return new Vector2 (float.Parse (xy [0], CultureInfo.InvariantCulture), float.Parse (xy [1], CultureInfo.InvariantCulture));
	}
}
