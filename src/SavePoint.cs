using UnityEngine;

public class SavePoint : MonoBehaviour {

	public int SaveCode = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){

		if (other.tag.Equals ("man")) {

			// Sends the local position, which GetSavePoint later returns for GameReset.
			GamePlay.Instance.SavePoint (this.transform.localPosition , SaveCode);
		}

	}
}
