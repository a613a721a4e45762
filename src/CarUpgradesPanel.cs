/*
 * Lets the player spend cash on the next level of five powerup tracks: nitrous, magnetic field,
 * heal, damage and rep. Awake wires the buttons and draws each track, Start parks the top and
 * bottom panels off-screen, Show slides them in, and BackButtonClicked slides them out again and
 * deactivates them. A purchase checks the level cap, then compares cost with cash, and either
 * opens an out-of-cash popup or deducts the cost, raises the level and redraws only that track.
 * Levels, cash and the per-track level lists all live on GameManager.instance, and this panel
 * keeps no copy of them. Levels are zero-based indices into each list, so stored level L is shown
 * as L+1 of Count.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween.Core;

public class CarUpgradesPanel : MonoBehaviour {
     
    /// <summary>
    /// The two halves of the panel. They move only vertically, between the off-screen positions set
    /// in Start and BackButtonClicked and the on-screen positions set in Show.
    /// </summary>
    public RectTransform topPanel;
    public RectTransform bottomPanel;
    public Button backButton;

    /// <summary>
    /// Each purchase button is hidden by its track's Update*UI method once the track reaches its
    /// last level, and shown again otherwise.
    /// </summary>
    [Header("Buttons")]
    public Button powerUpNitrousUpgradeButton;
    public Button powerUpMagneticFieldUpgradeButton;
    public Button powerUpHealUpgradeButton;
    public Button powerUpDamageUpgradeButton;
    public Button powerUpRepUpgradeButton;

    /// <summary>
    /// Each text holds the cost of the next list entry for its track. It is written only while the
    /// track is below max, so at max it keeps its last value.
    /// </summary>
    [Header("CostTexts")]
    public Text nitrousCostText;
    public Text magnetCostText;
    public Text healCostText;
    public Text damageCostText;
    public Text repCostText;

    /// <summary>
    /// Each text is written as "(level+1)/Count", so a fresh track at level 0 with five entries
    /// reads "1/5".
    /// </summary>
    [Header("LevelTexts")]
    public Text nitrousLevelText;
    public Text magnetLevelText;
    public Text healLevelText;
    public Text damageLevelText;
    public Text repLevelText;

    /// <summary>
    /// These are active only while their track is at its last level, the opposite of the matching
    /// purchase button.
    /// </summary>
    [Header("MaxxedTexts")]
    public Text nitrousMaxxedText;
    public Text magnetMaxxedText;
    public Text healMaxxedText;
    public Text damageMaxxedText;
    public Text repMaxxedText;

    /// <summary>
    /// The fill amount is (level+1)/Count, so a track is never drawn empty and reaches 1 exactly at
    /// max.
    /// </summary>
    [Header("ProgressBars")]
    public Image nitrousProgressBarImage;
    public Image magnetProgressBarImage;
    public Image healProgressBarImage;
    public Image damageProgressBarImage;
    public Image repProgressBarImage;

    /// <summary>
    /// Listeners are added once per component lifetime. The five redraws dereference
    /// GameManager.instance and its lists, so those must already exist when this Awake runs.
    /// </summary>
    private void Awake()
    {
        backButton.onClick.AddListener(BackButtonClicked);
        powerUpNitrousUpgradeButton.onClick.AddListener(PowerUpNitrousUpgradeButtonClicked);
        powerUpMagneticFieldUpgradeButton.onClick.AddListener(PowerUpMagneticFieldUpgradeButtonClicked);
        powerUpHealUpgradeButton.onClick.AddListener(PowerUpHealUpgradeButtonClicked);
        powerUpDamageUpgradeButton.onClick.AddListener(PowerUpDamageUpgradeButtonClicked);
        powerUpRepUpgradeButton.onClick.AddListener(PowerUpRepUpgradeButtonClicked);

        UpdateNitrousUI();
        UpdateMagnetUI();
        UpdateHealUI();
        UpdateDamageUI();
        UpdateRepUI();
    }

    /// <summary>
    /// Runs every frame and only sets the car upgrades notification badge on the main HUD, lit while
    /// any track's next level is affordable. It never changes cash or levels.
    /// </summary>
    private void Update()
    {
        // Cash is read once and shared by all five checks in this frame.
        int playerCash = GameManager.instance.currencyController.cash;
        bool showNotification = false;

        // Each track is tested only while a next entry exists. With Count 5 and level 4, 5 < 5
        // fails, so a maxxed track can never light the badge or index past the list.
        if(GameManager.instance.playerGarageData.powerUpNitrousLevel+1 < GameManager.instance.powerUpNitrousList.Count)
        {
            PowerupModel targetUpgrade = GameManager.instance.powerUpNitrousList[GameManager.instance.playerGarageData.powerUpNitrousLevel + 1] as PowerupModel;
            // Affordable means cash >= cost, the same boundary the purchase handlers use, since
            // they refuse only when cost > cash.
            if(playerCash >= targetUpgrade.cost)
            {
                showNotification = true;
            }
        }
        if(GameManager.instance.playerGarageData.powerUpMagneticFieldLevel+1 < GameManager.instance.powerUpMagneticFieldList.Count)
        {
            PowerupModel targetUpgrade = GameManager.instance.powerUpMagneticFieldList[GameManager.instance.playerGarageData.powerUpMagneticFieldLevel + 1] as PowerupModel;
            if (playerCash >= targetUpgrade.cost)
            {
                showNotification = true;
            }
        }
        if (GameManager.instance.playerGarageData.powerUpHealLevel+1 < GameManager.instance.powerUpHealList.Count)
        {
            PowerupModel targetUpgrade = GameManager.instance.powerUpHealList[GameManager.instance.playerGarageData.powerUpHealLevel + 1] as PowerupModel;
            if (playerCash >= targetUpgrade.cost)
            {
                showNotification = true;
            }
        }
        if (GameManager.instance.playerGarageData.powerUpDamageLevel+1 < GameManager.instance.powerUpDamageList.Count)
        {
            PowerupModel targetUpgrade = GameManager.instance.powerUpDamageList[GameManager.instance.playerGarageData.powerUpDamageLevel + 1] as PowerupModel;
            if (playerCash >= targetUpgrade.cost)
            {
                showNotification = true;
            }
        }
        if (GameManager.instance.playerGarageData.powerUpRepLevel+1 < GameManager.instance.powerUpRepList.Count)
        {
            PowerupModel targetUpgrade = GameManager.instance.powerUpRepList[GameManager.instance.playerGarageData.powerUpRepLevel + 1] as PowerupModel;
            if (playerCash >= targetUpgrade.cost)
            {
                showNotification = true;
            }
        }
        // The badge is written on every frame, both on and off. It goes dark as soon as cash falls
        // below every next cost or every track is maxxed.
        GameManager.instance.mainHudRef.GetComponent<MainHudView>().carUpgradesButton.GetComponent<NotificationIcon>().notificationIcon.SetActive(showNotification);
    }

    void Start()
    {
        // Puts the top panel one full height above its anchor, so a height of 200 gives (0, 200),
        // and the bottom panel the same distance below. These are the same hidden positions that
        // BackButtonClicked tweens to.
        topPanel.anchoredPosition = new Vector2(0f, topPanel.GetComponent<RectTransform>().rect.height);
        bottomPanel.anchoredPosition = new Vector2(0f, -bottomPanel.GetComponent<RectTransform>().rect.height);
    }

    /// <summary>
    /// Buys the next nitrous level. The other four purchase handlers follow the same steps on their
    /// own level field and list.
    /// </summary>
    public void PowerUpNitrousUpgradeButtonClicked()
    {
        // The list index of the entry to buy, which is one past the current level.
        int targetLevel = GameManager.instance.playerGarageData.powerUpNitrousLevel + 1;

        if (targetLevel >= GameManager.instance.powerUpNitrousList.Count)  // also performed in Update, just to be sure no one harms the value
        {
            Debug.Log("Already Maxxed Level");
            return;
        }

        PowerupModel targetUpgrade = GameManager.instance.powerUpNitrousList[targetLevel] as PowerupModel;

        // Equal cash and cost is allowed through and leaves cash at exactly 0 after the deduction.
        if (targetUpgrade.cost > GameManager.instance.currencyController.cash)
        {
            // Loads the popup prefab from Resources and parents it under the main HUD. The HUD's
            // popupPanel is then pointed at it, and the popup is given this panel's GameObject as
            // prevPanel. Nothing is charged on this path.
            GameObject outOfCashPopUp = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = outOfCashPopUp;
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = this.gameObject;
            Debug.Log("Need More Cash");
            return;
        }

        // Cash is deducted before the level rises. For example, with cash 500 and cost 300, cash
        // becomes 200 and the track moves up one.
        GameManager.instance.currencyController.cash = GameManager.instance.currencyController.cash - targetUpgrade.cost;

        GameManager.instance.playerGarageData.powerUpNitrousLevel++;
        // Only this track is redrawn here. The HUD badge catches up on the next Update.
        UpdateNitrousUI();
        // The integer Random.Range excludes its upper bound, so this picks one of UpgradesSFX_1,
        // _2 or _3.
        GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1, 4), 1f);
    }

    /// <summary>
    /// Same flow as the nitrous handler, using powerUpMagneticFieldLevel and
    /// powerUpMagneticFieldList, and redrawing through UpdateMagnetUI.
    /// </summary>
    public void PowerUpMagneticFieldUpgradeButtonClicked()
    {
        int targetLevel = GameManager.instance.playerGarageData.powerUpMagneticFieldLevel + 1;

        if (targetLevel >= GameManager.instance.powerUpMagneticFieldList.Count)  // also performed in Update, just to be sure no one harms the value
        {
            Debug.Log("Already Maxxed Level");
            return;
        }

        PowerupModel targetUpgrade = GameManager.instance.powerUpMagneticFieldList[targetLevel] as PowerupModel;

        if (targetUpgrade.cost > GameManager.instance.currencyController.cash)
        {
            GameObject outOfCashPopUp = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = outOfCashPopUp;
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = this.gameObject;
            Debug.Log("Need More Cash");
            return;
        }

        GameManager.instance.currencyController.cash = GameManager.instance.currencyController.cash - targetUpgrade.cost;

        GameManager.instance.playerGarageData.powerUpMagneticFieldLevel++;
        UpdateMagnetUI();
        GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1, 4), 1f);
    }

    /// <summary>
    /// Same flow as the nitrous handler, using powerUpHealLevel and powerUpHealList, and redrawing
    /// through UpdateHealUI.
    /// </summary>
    public void PowerUpHealUpgradeButtonClicked()
    {
        int targetLevel = GameManager.instance.playerGarageData.powerUpHealLevel + 1;

        if (targetLevel >= GameManager.instance.powerUpHealList.Count)  // also performed in Update, just to be sure no one harms the value
        {
            Debug.Log("Already Maxxed Level");
            return;
        }

        PowerupModel targetUpgrade = GameManager.instance.powerUpHealList[targetLevel] as PowerupModel;

        if (targetUpgrade.cost > GameManager.instance.currencyController.cash)
        {
            GameObject outOfCashPopUp = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = outOfCashPopUp;
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = this.gameObject;
            Debug.Log("Need More Cash");
            return;
        }

        GameManager.instance.currencyController.cash = GameManager.instance.currencyController.cash - targetUpgrade.cost;

        GameManager.instance.playerGarageData.powerUpHealLevel++;
        UpdateHealUI();
        GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1, 4), 1f);
    }

    /// <summary>
    /// Same flow as the nitrous handler, using powerUpDamageLevel and powerUpDamageList, and
    /// redrawing through UpdateDamageUI.
    /// </summary>
    public void PowerUpDamageUpgradeButtonClicked()
    {
        int targetLevel = GameManager.instance.playerGarageData.powerUpDamageLevel + 1;

        if (targetLevel >= GameManager.instance.powerUpDamageList.Count)  // also performed in Update, just to be sure no one harms the value
        {
            Debug.Log("Already Maxxed Level");
            return;
        }

        PowerupModel targetUpgrade = GameManager.instance.powerUpDamageList[targetLevel] as PowerupModel;

        if (targetUpgrade.cost > GameManager.instance.currencyController.cash)
        {
            GameObject outOfCashPopUp = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = outOfCashPopUp;
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = this.gameObject;
            Debug.Log("Need More Cash");
            return;
        }

        GameManager.instance.currencyController.cash = GameManager.instance.currencyController.cash - targetUpgrade.cost;

        GameManager.instance.playerGarageData.powerUpDamageLevel++;
        UpdateDamageUI();
        GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1, 4), 1f);
    }

    /// <summary>
    /// Same flow as the nitrous handler, using powerUpRepLevel and powerUpRepList, and redrawing
    /// through UpdateRepUI.
    /// </summary>
    public void PowerUpRepUpgradeButtonClicked()
    {
        int targetLevel = GameManager.instance.playerGarageData.powerUpRepLevel + 1;

        if (targetLevel >= GameManager.instance.powerUpRepList.Count)  // also performed in Update, just to be sure no one harms the value
        {
            Debug.Log("Already Maxxed Level");
            return;
        }

        PowerupModel targetUpgrade = GameManager.instance.powerUpRepList[targetLevel] as PowerupModel;

        if (targetUpgrade.cost > GameManager.instance.currencyController.cash)
        {
            GameObject outOfCashPopUp = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = outOfCashPopUp;
            GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = this.gameObject;
            Debug.Log("Need More Cash");
            return;
        }

        GameManager.instance.currencyController.cash = GameManager.instance.currencyController.cash - targetUpgrade.cost;

        GameManager.instance.playerGarageData.powerUpRepLevel++;
        UpdateRepUI();
        GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1, 4), 1f);
    }

    /// <summary>
    /// Redraws the nitrous row from GameManager state. With level 2 and Count 5 it shows "3/5", a
    /// fill of 0.6 and the cost of entry 3. With level 4 it shows "5/5", a fill of 1 and the maxxed
    /// text, and hides the button.
    /// </summary>
    public void UpdateNitrousUI()
    {
        nitrousLevelText.text = (GameManager.instance.playerGarageData.powerUpNitrousLevel + 1) + "/" + GameManager.instance.powerUpNitrousList.Count;

        // Both operands are cast to float. Otherwise integer division would give 0 for every level
        // below max.
        nitrousProgressBarImage.fillAmount = (float)(GameManager.instance.playerGarageData.powerUpNitrousLevel + 1) / (float)GameManager.instance.powerUpNitrousList.Count;

        // Uses the same cap test as the purchase handler, so the button is hidden exactly when a
        // click would be refused as maxxed.
        if (GameManager.instance.playerGarageData.powerUpNitrousLevel + 1 >= GameManager.instance.powerUpNitrousList.Count)  // MAXXED LEVEL
        {
            nitrousMaxxedText.gameObject.SetActive(true);
            powerUpNitrousUpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            nitrousMaxxedText.gameObject.SetActive(false);
            powerUpNitrousUpgradeButton.gameObject.SetActive(true);
            // Reached only when level+1 < Count, so the index is always in range. Appending
            // string.Empty turns the cost into text.
            nitrousCostText.text = (GameManager.instance.powerUpNitrousList[GameManager.instance.playerGarageData.powerUpNitrousLevel + 1] as PowerupModel).cost + string.Empty;
        }
    }

    /// <summary>
    /// Redraws the magnetic field row the same way UpdateNitrousUI does, from
    /// powerUpMagneticFieldLevel and powerUpMagneticFieldList.
    /// </summary>
    public void UpdateMagnetUI()
    {
        magnetLevelText.text = (GameManager.instance.playerGarageData.powerUpMagneticFieldLevel + 1) + "/" + GameManager.instance.powerUpMagneticFieldList.Count;

        magnetProgressBarImage.fillAmount = (float)(GameManager.instance.playerGarageData.powerUpMagneticFieldLevel + 1) / (float)GameManager.instance.powerUpMagneticFieldList.Count;

        if (GameManager.instance.playerGarageData.powerUpMagneticFieldLevel + 1 >= GameManager.instance.powerUpMagneticFieldList.Count)  // MAXXED LEVEL
        {
            magnetMaxxedText.gameObject.SetActive(true);
            powerUpMagneticFieldUpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            magnetMaxxedText.gameObject.SetActive(false);
            powerUpMagneticFieldUpgradeButton.gameObject.SetActive(true);
            // Runs only below max, so index level+1 always exists in the list.
            magnetCostText.text = (GameManager.instance.powerUpMagneticFieldList[GameManager.instance.playerGarageData.powerUpMagneticFieldLevel + 1] as PowerupModel).cost + string.Empty;
        }
    }

    /// <summary>
    /// Redraws the heal row the same way UpdateNitrousUI does, from powerUpHealLevel and
    /// powerUpHealList.
    /// </summary>
    public void UpdateHealUI()
    {
        healLevelText.text = (GameManager.instance.playerGarageData.powerUpHealLevel + 1) + "/" + GameManager.instance.powerUpHealList.Count;

        healProgressBarImage.fillAmount = (float)(GameManager.instance.playerGarageData.powerUpHealLevel + 1) / (float)GameManager.instance.powerUpHealList.Count;

        if (GameManager.instance.playerGarageData.powerUpHealLevel + 1 >= GameManager.instance.powerUpHealList.Count)  // MAXXED LEVEL
        {
            healMaxxedText.gameObject.SetActive(true);
            powerUpHealUpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            healMaxxedText.gameObject.SetActive(false);
            powerUpHealUpgradeButton.gameObject.SetActive(true);
            // Runs only below max, so index level+1 always exists in the list.
            healCostText.text = (GameManager.instance.powerUpHealList[GameManager.instance.playerGarageData.powerUpHealLevel + 1] as PowerupModel).cost + string.Empty;
        }
    }

    /// <summary>
    /// Redraws the damage row the same way UpdateNitrousUI does, from powerUpDamageLevel and
    /// powerUpDamageList.
    /// </summary>
    public void UpdateDamageUI()
    {
        damageLevelText.text = (GameManager.instance.playerGarageData.powerUpDamageLevel + 1) + "/" + GameManager.instance.powerUpDamageList.Count;

        damageProgressBarImage.fillAmount = (float)(GameManager.instance.playerGarageData.powerUpDamageLevel + 1) / (float)GameManager.instance.powerUpDamageList.Count;

        if (GameManager.instance.playerGarageData.powerUpDamageLevel + 1 >= GameManager.instance.powerUpDamageList.Count)  // MAXXED LEVEL
        {
            damageMaxxedText.gameObject.SetActive(true);
            powerUpDamageUpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            damageMaxxedText.gameObject.SetActive(false);
            powerUpDamageUpgradeButton.gameObject.SetActive(true);
            // Runs only below max, so index level+1 always exists in the list.
            damageCostText.text = (GameManager.instance.powerUpDamageList[GameManager.instance.playerGarageData.powerUpDamageLevel + 1] as PowerupModel).cost + string.Empty;
        }
    }

    /// <summary>
    /// Redraws the rep row the same way UpdateNitrousUI does, from powerUpRepLevel and
    /// powerUpRepList.
    /// </summary>
    public void UpdateRepUI()
    {
        repLevelText.text = (GameManager.instance.playerGarageData.powerUpRepLevel + 1) + "/" + GameManager.instance.powerUpRepList.Count;

        repProgressBarImage.fillAmount = (float)(GameManager.instance.playerGarageData.powerUpRepLevel + 1) / (float)GameManager.instance.powerUpRepList.Count;

        if (GameManager.instance.playerGarageData.powerUpRepLevel + 1 >= GameManager.instance.powerUpRepList.Count)  // MAXXED LEVEL
        {
            repMaxxedText.gameObject.SetActive(true);
            powerUpRepUpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            repMaxxedText.gameObject.SetActive(false);
            powerUpRepUpgradeButton.gameObject.SetActive(true);
            // Runs only below max, so index level+1 always exists in the list.
            repCostText.text = (GameManager.instance.powerUpRepList[GameManager.instance.playerGarageData.powerUpRepLevel + 1] as PowerupModel).cost + string.Empty;
        }
    }

    /// <summary>
    /// Slides both halves back to the off-screen positions used in Start, over 0.1 seconds. Each
    /// half deactivates itself in its own OnComplete, so each is still visible while it moves.
    /// </summary>
    public void BackButtonClicked()
    {
        GenericHelper.PlaySound("SFX/MenuSFX/BtnClick", 1f);
        // The target is read from rect.height when the click happens, so it follows the panel's
        // current size.
        HOTween.To(topPanel, 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(0f, topPanel.rect.height)).OnComplete(() => topPanel.gameObject.SetActive(false)));
        HOTween.To(bottomPanel, 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(0f, -bottomPanel.rect.height)).OnComplete(() => bottomPanel.gameObject.SetActive(false)));
    }

    /// <summary>
    /// Reverses BackButtonClicked. Both halves are activated first, because a deactivated half
    /// would not be seen sliding in.
    /// </summary>
    public void Show()
    {
        topPanel.gameObject.SetActive(true);
        bottomPanel.gameObject.SetActive(true);
        HOTween.To(topPanel, 0.1f, new TweenParms().Prop("anchoredPosition", Vector2.zero));
        // The bottom half stops 14 units below its anchor rather than at zero, unlike the top
        // half.
        HOTween.To(bottomPanel, 0.1f, new TweenParms().Prop("anchoredPosition", new Vector2(0f, -14f)));
    }
}
