/*
 * Animated pop-up that plays an error sound, slides in, and offers to dismiss itself or go to the
 * shop. On enable it drops the whole panel in from above, then slides the info block and both
 * buttons in from the right. Either button runs the reverse animation and destroys the object once
 * it finishes. The shop button also backs out of the panel it was opened over and turns on the
 * main HUD's ad panel.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

public class OutOfCashScript : MonoBehaviour
{
    public Button dismissBtn;
    public Button goToShopBtn;
    public GameObject prevPanel;
    public GameObject popupInfo;

    Vector2 acceptBtnAP;
    Vector2 dismissBtnAP;

    void Start()
    {
        goToShopBtn.onClick.AddListener(ShowShopPanel);
        dismissBtn.onClick.AddListener(DismissPopUp);
    }

    void OnEnable()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/Error");

        // The resting positions are read before the offsets below, so the entry tweens bring the
        // buttons back to where the layout placed them.
        acceptBtnAP = goToShopBtn.GetComponent<RectTransform>().anchoredPosition;
        dismissBtnAP = dismissBtn.GetComponent<RectTransform>().anchoredPosition;

        // The panel starts one own-height above its resting place, and the inner pieces start one
        // popupInfo width to the right.
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, gameObject.GetComponent<RectTransform>().rect.height);

        popupInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0);
        goToShopBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, acceptBtnAP.y);
        dismissBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, dismissBtnAP.y);

        // The inner slides start only after the panel lands, so the entry takes about 0.2 s in
        // total.
        HOTween.To(gameObject.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero).OnComplete(() =>
        {
            HOTween.To(popupInfo.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
            HOTween.To(goToShopBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", acceptBtnAP));
            HOTween.To(dismissBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", dismissBtnAP));
        }));
    }

    private void ShowShopPanel()
    {
        // The dismiss tweens run asynchronously, so the rest of this method finishes before the
        // object is destroyed about 0.2 s later.
        DismissPopUpAnimation();

        // CarUpgradesPanel is checked first; if prevPanel has neither component, only the ad panel
        // is shown.
        if (prevPanel.GetComponent<CarUpgradesPanel>() != null)
        {
			prevPanel.GetComponent<CarUpgradesPanel>().BackButtonClicked();
        }
        else if (prevPanel.GetComponent<CarSelectionPanel>() != null)
        {
			prevPanel.GetComponent<CarSelectionPanel>().BackButtonClicked();
        }

		GameManager.instance.mainHudRef.GetComponent<MainHudView>().showAdPanel.SetActive(true);
    }

    void DismissPopUp()
    {
        DismissPopUpAnimation();
    }

    void DismissPopUpAnimation()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/BtnClick");

        HOTween.To(popupInfo.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0)));
        HOTween.To(goToShopBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0)));
        // The panel slides up only after the last inner tween ends, and Destroy waits for that
        // slide in turn.
        HOTween.To(dismissBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0))
            .OnComplete(()=>
                {
                    HOTween.To(gameObject.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(0, gameObject.GetComponent<RectTransform>().rect.height))
                        .OnComplete(()=>
                            {
                                Destroy(gameObject);
                            }));
                }));
    }
}
