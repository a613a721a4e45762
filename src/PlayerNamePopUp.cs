/*
 * Pop-up for entering the player's name, with the same slide-in and slide-out animation as the
 * other pop-ups. Start prefills the field from the state controller and limits input to ten
 * characters with Unity's Name validation. The accept button saves the trimmed name, and the
 * dismiss button only closes. Closing either way also advances the tutorial when it is waiting at
 * step 10.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNamePopUp : MonoBehaviour
{
    public Button dismissBtn;
    public Button goToShopBtn;
    public GameObject popupInfo;
    public InputField nameField;

    Vector2 acceptBtnAP;
    Vector2 dismissBtnAP;

    void Start()
    {
        goToShopBtn.onClick.AddListener(SavePlayerName);
        dismissBtn.onClick.AddListener(DismissPopUp);

        // Unity calls OnEnable before Start, so the slide-in is already under way when the field
        // is filled.
        if (!GameManager.instance.stateController.isPlayerNameSet)
        {
            nameField.text = string.Empty;
        }
        else
        {
            nameField.text = GameManager.instance.stateController.playerName;
        }

        nameField.characterLimit = 10;
        nameField.characterValidation = InputField.CharacterValidation.Name;
    }

    void OnEnable()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/PopUp");

        // The resting button positions are read before the offsets below; the entry tweens return
        // the buttons to them.
        acceptBtnAP = goToShopBtn.GetComponent<RectTransform>().anchoredPosition;
        dismissBtnAP = dismissBtn.GetComponent<RectTransform>().anchoredPosition;

        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, gameObject.GetComponent<RectTransform>().rect.height);

        popupInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0);
        goToShopBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, acceptBtnAP.y);
        dismissBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, dismissBtnAP.y);

        HOTween.To(gameObject.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero).OnComplete(() =>
        {
            HOTween.To(popupInfo.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
            HOTween.To(goToShopBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", acceptBtnAP));
            HOTween.To(dismissBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", dismissBtnAP));
        }));
    }

    private void SavePlayerName()
    {
        // The name is marked as set even when the trimmed text turns out empty.
        GameManager.instance.stateController.isPlayerNameSet = true;

        nameField.text = nameField.text.Trim();

        // Whitespace-only input trims to empty, so "  " removes the stored PLAYER_NAME key rather
        // than saving a blank, while " Ann " is saved as "Ann".
        if (nameField.text == string.Empty)
        {
            ObscuredPrefs.DeleteKey(BBConstants.PLAYER_NAME);
        }
        else
        {
            GameManager.instance.stateController.playerName = nameField.text;
        }
        // Flushes ObscuredPrefs to storage in both branches.
        ObscuredPrefs.Save();
        DismissPopUpAnimation();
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
        HOTween.To(dismissBtn.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(popupInfo.GetComponent<RectTransform>().rect.width, 0))
            .OnComplete(() =>
        {
            HOTween.To(gameObject.GetComponent<RectTransform>(), 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(0, gameObject.GetComponent<RectTransform>().rect.height))
                .OnComplete(() =>
            {
                Destroy(gameObject);
            }));
        }));

        // Runs on both save and dismiss, immediately rather than after the tweens. At step 10 it
        // sets the main HUD's overLayPending and moves the step to 11, so a second close does not
        // repeat it.
        if(GameManager.instance.stateController.tutCurrStep == 10)
        {
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().overLayPending = true;
            GameManager.instance.stateController.tutCurrStep++;
        }
	}
}
