/*
 * Shows winView on GameWin and hides it on Restart; Instance is set only once Start has run.
 */
using UnityEngine;

public class GameMainWindow : MonoBehaviour {

	public static GameMainWindow Instance;
	public GameObject winView;

	void Start () {
		Instance = this;
	}

	public void GameWin(){
		winView.SetActive (true);
	}

	public void Restart(){
		winView.SetActive (false);
	}
}
