/*
 * Refuel popup. On enable it slides in from above, and when that finishes its info panel and
 * button slide in from the right. The button fills the GasBehaviour on GameManager to gasCount and
 * saves state. It then runs a slide-out in the reverse order, which ends by destroying the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class GasGiftPopUp : MonoBehaviour {
    public Button reFuelGas;
    public GameObject popupInfo;
    private Vector2 acceptBtnAP;

    void Start()
    {
        reFuelGas.onClick.AddListener(delegate { RefuelGas(); });
    }

    void OnEnable()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/PopUp", 1f);

        // The button's layout position is stored before it is moved, so it can tween back to it.
        acceptBtnAP = reFuelGas.GetComponent<RectTransform>().anchoredPosition;
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, this.GetComponent<RectTransform>().rect.height);
        popupInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0);
        // The button starts off to the right but keeps its own y.
        reFuelGas.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, acceptBtnAP.y);

        // The tweens are chained: 0.1 s for the popup, then 0.1 s for its contents, about 0.2 s in
        // total.
        HOTween.To(this.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", Vector2.zero)
            .OnComplete(delegate
            {
                HOTween.To(popupInfo.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
                HOTween.To(reFuelGas.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", acceptBtnAP));
            }));
    }

    void RefuelGas()
    {
        // The dismiss tweens run over later frames, so the refill below happens well before the
        // object is destroyed.
        DismissPopUpAnimation();

        // Sets the count straight to the maximum. The timer is left as it is and does not tick
        // while the tank is full.
        GameManager.instance.GetComponent<GasBehaviour>().gasCurrentCount = GameManager.instance.GetComponent<GasBehaviour>().gasCount;
        GameManager.instance.stateController.saveState();
    }

    void DismissPopUp()
    {
        DismissPopUpAnimation();
    }

    void DismissPopUpAnimation()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/BtnClick", 1f);

        HOTween.To(popupInfo.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0)));
        // The button slides out to y 0 rather than its own y. When its tween completes, the popup
        // slides up and is then destroyed.
        HOTween.To(reFuelGas.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0)).OnComplete(delegate
        {
            HOTween.To(this.GetComponent<RectTransform>(), .1f, new TweenParms().Prop("anchoredPosition", new Vector2(0, this.GetComponent<RectTransform>().rect.height)).OnComplete(delegate
            {
                // The whole popup is destroyed, so showing it again needs a new instance.
                Destroy(this.gameObject);
            }));
        }));
    }
}
