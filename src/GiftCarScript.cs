/*
 * Tutorial gift-car overlay. On enable it plays a sound and slides its text panel in from the
 * right. Clicks are ignored until Clickable is called. A click after that advances MainHudView's
 * giftCarStep by one and destroys the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class GiftCarScript : MonoBehaviour {
    public bool isClickable = false;
    public Text tutorialText;
    public GameObject textPanel;

    /// <summary>
    /// Clicks do nothing until this has been called.
    /// </summary>
    public void Clickable()
    {
        isClickable = true;
    }

    void OnEnable()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/PopUp", 1f);

        textPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(textPanel.GetComponent<RectTransform>().rect.width, 0f);
        HOTween.To(textPanel.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
    }

    public void ClickHandler()
    {
        if (isClickable == false)
        {
            return;
        }

        // The step is advanced before the overlay is destroyed, so one accepted click counts once.
        GameManager.instance.mainHudRef.GetComponent<MainHudView>().giftCarStep++;

        Destroy(this.gameObject);
    }
}
