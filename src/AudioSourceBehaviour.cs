/*
 * Once the attached audio source stops playing, re-enables the game controller's or main HUD's
 * audio source when the finished clip has one of two names, then deactivates this object.
 */
using UnityEngine;

public class AudioSourceBehaviour : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (!GetComponent<AudioSource> ().isPlaying) {

			if (GetComponent<AudioSource> ().clip != null && 
				GetComponent<AudioSource> ().clip.name == "BossDefeatSFX") {
				References.Instance.gameController.gameObject.GetComponent<AudioSource> ().enabled = true;
			} 

			if (GetComponent<AudioSource> ().clip != null && 
				GetComponent<AudioSource> ().clip.name == "CarPurchasedSFX") {
				GameManager.instance.mainHudRef.gameObject.GetComponent<AudioSource> ().enabled = true;
			}


			gameObject.SetActive (false);
		}
	}
}
