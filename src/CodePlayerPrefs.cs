/*
 * Wraps PlayerPrefs and adds doubles and bools on top of its strings and ints. Doubles are stored
 * as invariant round-trip text and bools as 1 or 0.
 */
using UnityEngine;
using System.Globalization;

public static class CodePlayerPrefs {

	public static int GetInt(string key, int defaultValue){
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt (key, value);
	}

	public static string GetString(string key, string defaultValue){
		return PlayerPrefs.GetString (key, defaultValue);
	}

	public static void SetString(string key, string value){
		PlayerPrefs.SetString (key, value);
	}

	public static double GetDouble(string key, double defaultValue){
		// Only a present key is parsed; stored text that is not a number throws FormatException
		// instead of giving the default.
		return HasKey (key) ? double.Parse (GetString (key, ""), CultureInfo.InvariantCulture) : defaultValue;
	}

	public static void SetDouble(string key, double value){
		// "R" with invariant culture writes text that parses back to the same double on any
		// locale, for example "12.5".
		SetString (key, value.ToString ("R", CultureInfo.InvariantCulture));
	}

	public static bool GetBool(string key, bool defaultValue){
		// Any nonzero int reads as true; a missing key returns the default through its 1 or 0.
		return GetInt (key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value){
		SetInt (key, value ? 1 : 0);
	}

	public static bool HasKey(string key){
		return PlayerPrefs.HasKey (key);
	}

	public static void DeleteKey(string key){
		PlayerPrefs.DeleteKey (key);
	}

	public static void Save(){
		PlayerPrefs.Save ();
	}
}
