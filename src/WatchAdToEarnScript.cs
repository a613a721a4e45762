using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Popup offering a rewarded ad for one gem. Either way it ends by calling callbackMethod on
/// callbackObject and removing itself.
/// </summary>
public class WatchAdToEarnScript : MonoBehaviour {
    public MonoBehaviour callbackObject;
    public string callbackMethod;
    public Button watchAdButton;
    public Button skipButton;

    void Start()
    {
        watchAdButton.onClick.AddListener(WatchAd);
        skipButton.onClick.AddListener(Close);
    }

    void WatchAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameManager.instance.currencyController.gems += 1;
            GameManager.instance.stateController.saveState();
        }
        Close();
    }

    void Close()
    {
        callbackObject.Invoke(callbackMethod, 0);
        Destroy(gameObject);
    }
}
