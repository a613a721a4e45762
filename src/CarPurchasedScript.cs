/*
 * Shows a car-purchase notice: enabling plays a sound, silences the main HUD's audio source and
 * slides the text panel in, and a click destroys the notice while clicks are allowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Holoville.HOTween;

public class CarPurchasedScript : MonoBehaviour
{
	public Text carNameText;
	public Image carImage;
	public GameObject textPanel;

	private bool isClickable = true;

	public void Clickable(){
		isClickable = true;
	}
	
	void OnEnable()
	{
		GenericHelper.PlaySound ("SFX/MenuSFX/CarPurchasedSFX", 1.0f);
		// Shut off background music
		GameManager.instance.mainHudRef.gameObject.GetComponent<AudioSource> ().enabled = false;

		// Slide in
		textPanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (textPanel.GetComponent<RectTransform> ().rect.width, 0f);
		TweenParms parms = new TweenParms ().Prop ("anchoredPosition", Vector2.zero);
		// Moves the panel from one panel-width right of its anchor back to zero over 0.1 seconds.
		HOTween.To (textPanel.GetComponent<RectTransform> (), 0.1f, parms);
	}
		
	public void ClickHandler()
	{
		if (!isClickable) {
			return;
		}
		Destroy (gameObject);
	}
}
