/*
 * Plays clips named by enum members through two static AudioSources, one for one-shot sounds and
 * one for background music; GameBGMS.Game loads the clip "Game".
 */
using UnityEngine;

public enum GameSounds { Climb, Knock, Force1, Force2, ShowAd }

public enum GameBGMS { Game, Menu, End }

public static class soundManager {

	private static AudioSource _sound = new GameObject ("sound").AddComponent<AudioSource> ();
	private static AudioSource _bgm   = new GameObject ("bgm").AddComponent<AudioSource> ();

	public static void playSound(GameSounds sound){
		_sound.PlayOneShot (Resources.Load<AudioClip> (sound.ToString ()));
	}

	public static void playBGM(GameBGMS bgm){
		// A new clip replaces the music that was playing.
		_bgm.clip = Resources.Load<AudioClip> (bgm.ToString ());
		_bgm.Play ();
	}

	/// <summary>
	/// Loop belongs to the bgm source, so it holds for later playBGM calls until it is changed.
	/// </summary>
	public static void SetBgmLoop(bool loop){
		_bgm.loop = loop;
	}

	public static void StopBGM(){
		_bgm.Stop ();
	}
}
