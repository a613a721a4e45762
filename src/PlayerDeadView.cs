/*
 * Continue prompt shown when the player dies. On enable it fades its background in over one second
 * and counts down 5.3 seconds, ending the game if the time runs out; the button spends gems to
 * continue instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDeadView : MonoBehaviour
{
    public Button continueButton;
    public GameObject continuePanelBackground;
    public Text timeRemainingText;

    // Use this for initialization
    void Start()
    {
        continueButton.onClick.AddListener(continueButtonClickHandler);
    }

    void OnEnable()
    {
        GetComponent<Image>().color = new Color(1, 1, 1, 0);
        StartCoroutine(WaitForContinue(5.3f));
        StartCoroutine(ContinuePopUpAnimation(1f));
    }

    IEnumerator WaitForContinue(float waitTime)
    {
        // Real time is used, so the countdown keeps running when Time.timeScale is zero.
        float pauseEndTime = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            // Shows the whole seconds left plus one: 5.3 s left gives 6, and 0.2 s left gives 1.
            timeRemainingText.text = ((int) (pauseEndTime - Time.realtimeSinceStartup) + 1) + string.Empty;
            yield return null;
        }

        // This is reached only if the countdown expires while the object stays active, because
        // Unity stops an object's coroutines when it is deactivated.
        gameObject.SetActive(false);

        References.Instance.gameController.noContinue = true;
        References.Instance.gameController.gameOver = true; // as a declining tap does: the score stops counting
        References.Instance.gameController.overTheGame();
    }

    IEnumerator ContinuePopUpAnimation(float waitTime)
    {
        float pauseEndTime = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            // Alpha equals the time elapsed in the one-second fade: 0.25 s in gives 0.25.
            GetComponent<Image>().color = new Color(1, 1, 1, Mathf.Min(1, 1 - (pauseEndTime - Time.realtimeSinceStartup)));
            yield return null;
        }
    }

    public void continueButtonClickHandler()
    {
        GameManager.instance.currencyController.gems -= References.Instance.gameController.continueGems;
        References.Instance.gameController.ContinueGame();
    }
}
