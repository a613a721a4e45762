/*
 * Pop-up asking the player to rate the app. It drops the panel in from above, then slides the text
 * and both buttons in from the right. Either button plays a click, runs the reverse slide and
 * destroys the object. The rate button also opens the app's store listing.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class RateAppPopUp : MonoBehaviour
{
    public Button rateAppBtn;
    public Button declineBtn;
    public GameObject popUpInfo;

    Vector2 acceptBtnAP;
    Vector2 dismissBtnAP;

    void Start()
    {
        rateAppBtn.onClick.AddListener(GoToAppStore);
        declineBtn.onClick.AddListener(closePanel);
    }

    void OnEnable()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/PopUp");

        // The resting button positions are captured before the offsets and are where the entry
        // tweens bring the buttons back.
        acceptBtnAP = rateAppBtn.GetComponent<RectTransform>().anchoredPosition;
        dismissBtnAP = declineBtn.GetComponent<RectTransform>().anchoredPosition;

        // The panel starts one own-height above its resting place, and the inner parts start one
        // popUpInfo width to the right.
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, gameObject.GetComponent<RectTransform>().rect.height);

        popUpInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(popUpInfo.GetComponent<RectTransform>().rect.width, 0);
        rateAppBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(popUpInfo.GetComponent<RectTransform>().rect.width, acceptBtnAP.y);
        declineBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(popUpInfo.GetComponent<RectTransform>().rect.width, dismissBtnAP.y);

        HOTween.To(gameObject.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero).OnComplete(() =>
        {
            HOTween.To(popUpInfo.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
            HOTween.To(rateAppBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", acceptBtnAP));
            HOTween.To(declineBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", dismissBtnAP));
        }));
    }

    void GoToAppStore()
    {
        DismissPopUpAnimation();
        // The store page opens at once while the close animation plays; the object is destroyed
        // about 0.2 s later.
        Application.OpenURL("market://details?id=com.elnefenstudios.roadrage");
    }

    void closePanel()
    {
        DismissPopUpAnimation();
    }

    void DismissPopUpAnimation()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/BtnClick");

        HOTween.To(popUpInfo.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popUpInfo.GetComponent<RectTransform>().rect.width, 0)));
        HOTween.To(rateAppBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popUpInfo.GetComponent<RectTransform>().rect.width, 0)));
        // The panel slides up only after the last inner tween finishes, and Destroy waits for that
        // slide in turn.
        HOTween.To(declineBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popUpInfo.GetComponent<RectTransform>().rect.width, 0))
            .OnComplete(() =>
        {
            HOTween.To(gameObject.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(0, gameObject.GetComponent<RectTransform>().rect.height))
                .OnComplete(() =>
            {
                Destroy(gameObject);
            }));
        }));
    }
}
