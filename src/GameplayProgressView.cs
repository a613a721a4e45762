/*
 * End-of-run popup. On each enable it slides its top and bottom panels in from off-screen, fades
 * its own image in, and picks the header from newHighScore. It then shows one of three boss panels
 * chosen by the controller's bossStatus. Unity calls OnEnable before Start, so the reset in Start
 * applies only to later enables.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine.UI;

public class GameplayProgressView : MonoBehaviour {
    public Text popupHeader;
    public Text rep;
    public Text cash;
    public Text gems;

    public GameObject bossUnreached;
    public Text bossUnreachedText;

    public GameObject bossReached;

    public GameObject bossDefeated;
    public Text bossDefeatedText;

    public GameObject popupTop;
    public GameObject popupBottom;
    public bool newHighScore;

	void Start () {	
        newHighScore = false;
    }

    void Update () {
	
	}

    void OnEnable()
    {
        // The top panel starts one popup height above and the bottom panel one height below. Both
        // tween to zero in 0.2 s.
        popupTop.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, this.gameObject.GetComponent<RectTransform>().rect.height);
        popupBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -this.gameObject.GetComponent<RectTransform>().rect.height);

        // The image starts fully transparent and fades to opaque over 1 s.
        this.GetComponent<Image>().color = new Color(1,1,1,0);

        HOTween.To(popupTop.GetComponent<RectTransform>(), .2f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
        HOTween.To(popupBottom.GetComponent<RectTransform>(), .2f, new TweenParms().Prop("anchoredPosition", Vector2.zero));

        HOTween.To(this.GetComponent<Image>(), 1, new TweenParms().Prop("color", new Color(1,1,1,1)));

        if (newHighScore)
        {
            popupHeader.text = "New High Score";
        }
        else
        {
            popupHeader.text = "Great Run";
        }

		// The boss index is currentGameLevel - 1, clamped to the last entry. Level 1 gives index
		// 0, and a level past the end of the list reuses the last boss.
		CarModel boss = GameManager.instance.enemyBossCarsList[Mathf.Min(GameManager.instance.stateController.currentGameLevel -1, GameManager.instance.enemyBossCarsList.Count-1)] as CarModel;
        switch (References.Instance.gameController.bossStatus)
        {
            case 0:
                // The score is truncated before subtracting. requiredRep 500 with score 320.7
                // shows "180 Rep Until Next Boss".
                bossUnreachedText.text = (boss.requiredRep - (int)References.Instance.gameController.score) + " Rep Until Next Boss";
                bossUnreached.SetActive(true);
                break;
            case 1:
                bossReached.SetActive(true);
                break;
            case 2:
				// A defeated boss is looked up one entry earlier than above. Level 3 gives index
				// 1.
				boss = GameManager.instance.enemyBossCarsList[Mathf.Min(GameManager.instance.stateController.currentGameLevel-2, GameManager.instance.enemyBossCarsList.Count -1)] as CarModel;
                bossDefeatedText.text = boss.carName + " Defeated";
                bossDefeated.SetActive(true);
                // Silences the controller's audio so the defeat sound plays alone.
                References.Instance.gameController.gameObject.GetComponent<AudioSource>().enabled = false;
                GenericHelper.PlaySound("SFX/GameplaySFX/BossDefeatSFX", 1f);
                break;
            default:
                break;
        }
    }
}
