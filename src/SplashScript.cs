/*
 * Timed splash sequence: a sound plays at 1 s, then the first image grows tenfold from 2 s to 5 s,
 * after which it moves up while titleImage and studiosImage fade in. Update tracks elapsed time
 * and blanks this object's own image between 1 and 2 seconds. After 8 s it shows the load screen
 * and loads Main_Scene 1.5 s later.
 */
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour
{
    public GameObject elneFen;
    public GameObject titleImage;
    public GameObject studiosImage;
    public Image overlay;
    public GameObject loadScreen;

    float currentTime;
    bool sceneEnded;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ExecuteAfterTime(1f));

        // The 2 s delay plus the 3 s scale puts the follow-up tweens at 5 s; their 0.5 s delays
        // and 1 s length end them by 6.5 s.
        HOTween.To(elneFen.GetComponent<RectTransform>(), 3f, new TweenParms().Prop("localScale", new Vector3(10, 10, 10)).Ease(EaseType.Linear).Delay(2f)
            .OnUpdate(()=>
        {
        })
        .OnComplete(()=>
            {
                HOTween.To(elneFen.GetComponent<RectTransform>(), 1f, new TweenParms().Prop("anchoredPosition", new Vector2(0f,90f)).Ease(EaseType.EaseOutQuad));
                HOTween.To(titleImage.GetComponent<Image>(), 1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutQuad).Delay(0.5f));
                HOTween.To(titleImage.GetComponent<RectTransform>(), 1f, new TweenParms().Prop("anchoredPosition", Vector2.zero).Ease(EaseType.EaseOutQuad).Delay(0.5f));
                HOTween.To(titleImage.GetComponent<RectTransform>(), 1f, new TweenParms().Prop("rotation", Quaternion.Euler(0, 0, 0)).Ease(EaseType.EaseOutQuad).Delay(0.5f));
                HOTween.To(studiosImage.GetComponent<Image>(), 1f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutQuad).Delay(0.5f));
            }));
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;

        if (currentTime > 1 && currentTime < 2)
        {
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }

        // sceneEnded keeps the coroutine from starting again on every later frame past 8 s.
        if (currentTime > 8 && !sceneEnded)
        {
            sceneEnded = true;
            StartCoroutine(GotoMainScene());
        }
    }

    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        GenericHelper.PlaySound("SFX/SplashSFX/SplashSound");
    }

    IEnumerator GotoMainScene()
    {
		loadScreen.SetActive(true);

 		// The load screen stays up for 1.5 s before the scene load begins.
 		yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Main_Scene");
	}
}
