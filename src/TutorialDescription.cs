using UnityEngine;
using UnityEngine.UI;

public class TutorialDescription : MonoBehaviour {
    /// <summary>
    /// Clicks are ignored until Clickable() is called.
    /// </summary>
    public bool isClickable = false;
    /// <summary>
    /// When false, the click advances the step without asking the HUD for the next overlay.
    /// </summary>
    public bool countStep = true;
    public Text tutorialText;

    public void Clickable()
    {
        isClickable = true;
    }

    public void ClickHandler()
    {
        if (isClickable == false)
        {
            return;
        }

        GameManager.instance.stateController.tutCurrStep++;
        if (countStep)
        {
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().overLayPending = true;
        }

        Destroy(this.gameObject);
    }
}
