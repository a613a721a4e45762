/*
 * Runs the main menu HUD. It copies cash, gems, gas and the player name from the GameManager
 * singleton into UI text every frame, wires the menu buttons in Awake, and loads the boss info,
 * menu music and a one-time rating prompt in Start. Tutorial overlays are spawned from Update only
 * while overLayPending is set. The button handlers advance stateController.tutCurrStep and set
 * that flag again, so the next step's panel appears on the following frame. A car gift flow
 * flagged in ObscuredPrefs works the same way through giftCarStep and isGiftOverlayVisible, and
 * StartGame spends gas or opens a popup before loading the game scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;


/// <summary>
/// Menu HUD controller. Awake already reads GameManager.instance, so the GameManager must exist
/// before this component wakes.
/// </summary>
public class MainHudView : MonoBehaviour {
    public Text currencyCash;
    public Text currencyGems;
    public Text currentGasCount;
    public GameObject gasCooldownBG;
    public Text currentGasCooldown;
    public Canvas canvas;

    public Button startGameButton;
    public Button carShopButton;
    public Button carUpgradesButton;
    public Button inappsShopButton;
    public Button mapScreenButton;

    [Header("Views")]
    public CarSelectionPanel carSelectionPanel;
    public CarUpgradesPanel carUpgradesPanel;
    public GameObject showAdPanel;
    public GameObject mapPanel;
    public GameObject popupPanel;

    public GameObject loadscreen;
    public Image playerCarIcon;
    /// <summary>
    /// The tutorial overlay spawned most recently by Update. CarShopButtonClicked destroys it at
    /// step 4 and showMapButtonHandler destroys it at step 7.
    /// </summary>
    private GameObject tutPanel;
    /// <summary>
    /// A value of 0 means no menu track has played yet, which makes PickMusicTrack return 1; after
    /// that it holds the last track number so the same track is not picked twice in a row.
    /// </summary>
    private int lastTrack=0;
    public Text bossName;
    public Text highscoreText;
    public Text bossRepText;


    /// <summary>
    /// Starts true so the first Update shows the overlay for whatever tutorial step was saved.
    /// Update clears it before the switch, so each request spawns at most one panel.
    /// </summary>
    public bool overLayPending = true;

    private AudioClip btnClickSFX;
    private AudioClip popUpSFX;
    public GameObject giftCarPanel = null;
    /// <summary>
    /// The gift flow stage that Update handles (0 to 2); CarShopButtonClicked increments it.
    /// </summary>
    public int giftCarStep=0;
    /// <summary>
    /// Set when a gift overlay is spawned so Update does not create a new one every frame while the
    /// CarGift flag stays set.
    /// </summary>
    public bool isGiftOverlayVisible = false;

    /// <summary>
    /// Records the original parent of the button that was moved above the gift overlay;
    /// tempParentObject2 records the original parent of the centred car image.
    /// </summary>
    public Transform tempParentObject;
    public Transform tempParentObject2;

    /// <summary>
    /// Fills the currency text before the first Update runs and registers the button handlers.
    /// playerNameEdit is declared further down under the Top Panel header.
    /// </summary>
    void Awake() {
        currencyCash.text = GameManager.instance.currencyController.cash + string.Empty;
        currencyGems.text = GameManager.instance.currencyController.gems + string.Empty;

        startGameButton.onClick.AddListener(StartGame);
        carShopButton.onClick.AddListener(CarShopButtonClicked);
        carUpgradesButton.onClick.AddListener(CarUpgradesButtonClicked);
        inappsShopButton.onClick.AddListener(InappsShopButtonClicked);
        mapScreenButton.onClick.AddListener(showMapButtonHandler);
        playerNameEdit.onClick.AddListener(ShowNameEditPopUp);
    }

    void Start() {
        ShowSelectedCar();

        //Load the boss info either from gamemanager/statectrl
        if (GameManager.instance.stateController.playerHighScore > 0) {
            highscoreText.text = string.Empty+GameManager.instance.stateController.playerHighScore;
        }

        //PlayerName
        playerNameEdit.GetComponent<Text>().text = GameManager.instance.stateController.playerName;


        //Using Zero Based Indexing -1
        CarModel boss = GameManager.instance.enemyBossCarsList[Mathf.Min(GameManager.instance.stateController.currentGameLevel-1, GameManager.instance.enemyBossCarsList.Count - 1)] as CarModel;
        bossName.text = boss.carName;
        bossRepText.text = boss.requiredRep + string.Empty;

        //Play Music
        GetComponent<AudioSource>().clip = Resources.Load("Music/MenuTheme_"+PickMusicTrack(), typeof(AudioClip)) as AudioClip;
        GetComponent<AudioSource>().volume = 1f;
        GetComponent<AudioSource>().Play();

        // The rating prompt is shown once. AskForRating is cleared and saved right away, so
        // reopening the menu does not show it again.
        if(ObscuredPrefs.GetBool("AskForRating",false)) {
            Instantiate(Resources.Load("UI/RateMyAppPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
            ObscuredPrefs.SetBool("RatingShown", true);
            ObscuredPrefs.SetBool("AskForRating", false);
            ObscuredPrefs.Save();
        }

        //Load audio clips
        btnClickSFX = Resources.Load("SFX/MenuSFX/BtnClick", typeof(AudioClip)) as AudioClip;
        popUpSFX = Resources.Load("SFX/MenuSFX/PopUp", typeof(AudioClip)) as AudioClip;
    }

    void Update() {
        playerNameEdit.GetComponent<Text>().text = GameManager.instance.stateController.playerName;
        currencyCash.text = GameManager.instance.currencyController.cash + string.Empty;
        currencyGems.text = GameManager.instance.currencyController.gems + string.Empty;

        // Everything above is refreshed every frame, so currency or gas changes made by popups
        // appear without any explicit update call.
        currentGasCount.text = GameManager.instance.GetComponent<GasBehaviour>().gasCurrentCount + " / " + GameManager.instance.GetComponent<GasBehaviour>().gasCount;

        // The cast drops the fractional seconds. For example, 125.7 becomes 125, which the format
        // below shows as "02:05".
        int timer = (int)GameManager.instance.GetComponent<GasBehaviour>().gasCurrentCooldown;

        // The refill countdown is visible only while the gas count is below capacity.
        if(GameManager.instance.GetComponent<GasBehaviour>().gasCurrentCount < GameManager.instance.GetComponent<GasBehaviour>().gasCount) {
            gasCooldownBG.gameObject.SetActive(true);
            TimeSpan t = System.TimeSpan.FromSeconds(timer);
            currentGasCooldown.text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        } else {
            gasCooldownBG.gameObject.SetActive(false);
        }
        

        //Handle Tutorial Overlays
        if (overLayPending ) {
            Debug.Log("curr step: "+GameManager.instance.stateController.tutCurrStep);
            overLayPending = false;
            GameObject target = null;
            bool isBottomPanel = true;

            // Steps 6 and 9 have no case, so no panel is spawned for them. Steps 1, 3, 5, 8 and 11
            // show a clickable panel as the target. Steps 2, 4 and 7 move the panel into a
            // button's container and animate that button.
            switch (GameManager.instance.stateController.tutCurrStep) {
                case 1:
                    // The panel is created as a sibling of this HUD under the same parent.
                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().Clickable();
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "Woah !!\nWhere've you been?\n\nThe Hate Brigade has taken over OUR streets!";
                    target = tutPanel;

                    break;
                case 2:
                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "Let's show these rookies whos the BOSS over here!";

                    // The panel goes into the button bar's container, and the button is moved to
                    // the end of that container so it draws above the panel. The container itself
                    // becomes the target that is raised below.
                    tutPanel.transform.SetParent(carShopButton.transform.parent);
                    startGameButton.transform.SetAsLastSibling();
                    target = startGameButton.transform.parent.gameObject;

                    startGameButton.GetComponent<Animation>().Play();
                    break;
                case 3:
                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().Clickable();
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "Great Job!\nYou've disrupted their evil operations.\nThey must be looking for you now!";
                    target = tutPanel;
                    break;
                case 4:
                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "We're gonna need Bigger Guns.\n\n Let's head to the old Lair";

                    tutPanel.transform.SetParent(carShopButton.transform.parent);
                    carShopButton.transform.SetAsLastSibling();
                    target = carShopButton.transform.parent.gameObject;
                    carShopButton.GetComponent<Animation>().Play();
                    break;
                case 5:
                    carShopButton.GetComponent<Animation>().Stop();
                    // Stopping the animation leaves the button wherever the animation left it, so
                    // its position and rotation are reset by hand.
                    carShopButton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    carShopButton.GetComponent<RectTransform>().rotation = Quaternion.identity;

                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().Clickable();
                    tutPanel.GetComponent<TutorialDescription>().countStep = false;
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "Here you can get better Rides and Upgrade your firepower!";

                    // Returns the button bar to sibling index 2; the new clickable panel is the
                    // target that is raised to the top.
                    carShopButton.transform.parent.SetSiblingIndex(2);
                    target = tutPanel;
                    break;
                case 7:
                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "Let me show you what we're up against!";

                    tutPanel.transform.SetParent(mapScreenButton.transform.parent);
                    mapScreenButton.transform.SetAsLastSibling();
                    target = mapScreenButton.transform.parent.gameObject;
                    mapScreenButton.GetComponent<Animation>().Play();
                    break;
                case 8:
                    mapScreenButton.GetComponent<Animation>().Stop();
                    mapScreenButton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    mapScreenButton.GetComponent<RectTransform>().rotation = Quaternion.identity;

                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().Clickable();
                    tutPanel.GetComponent<TutorialDescription>().countStep = false;
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "This is The Hate Brigade hierarchy.\n\n We find them, you beat them!";
                    target = tutPanel;
                    break;
                case 10:
                    // Step 10 opens the name entry popup under the HUD and sets no target. This is
                    // why step 10 is excluded from the raise below.
                    tutPanel = Instantiate(Resources.Load("UI/EnterYourNamePopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
                    break;

                case 11:
                    tutPanel = Instantiate(Resources.Load("UI/TutorialPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    tutPanel.GetComponent<TutorialDescription>().Clickable();
                    tutPanel.GetComponent<TutorialDescription>().tutorialText.text = "Our hopes lie with you now.\n\nDont let us down!";
                    target = tutPanel;
                    break;
                default:
                    break;
            }

            // Raises the target to the last sibling so it draws over the rest of the UI. Steps 6,
            // 9 and 10 are skipped, and steps 12 and above mean the tutorial is finished. For
            // example, at step 7 the map button's container ends up on top.
            if(isBottomPanel &&
                GameManager.instance.stateController.tutCurrStep < 12 &&
                GameManager.instance.stateController.tutCurrStep != 10 &&
                GameManager.instance.stateController.tutCurrStep != 6 &&
                GameManager.instance.stateController.tutCurrStep !=9) {
                target.transform.SetAsLastSibling();
            }
        }


        //Handle Car Gift
        if (ObscuredPrefs.GetBool("CarGift",false) && !isGiftOverlayVisible ) {
            switch (giftCarStep) {
                case 0:
                    giftCarPanel = Instantiate(Resources.Load("UI/GiftCarPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    giftCarPanel.GetComponent<GiftCarScript>().tutorialText.text = "Its time to get you a new Ride!";

                    giftCarPanel.transform.SetParent(carShopButton.transform.parent);
                    carShopButton.transform.SetAsLastSibling();
                    // Both the button and its container are moved last, so the pulsing shop button
                    // draws above the gift overlay.
                    carShopButton.transform.parent.SetAsLastSibling();
                    carShopButton.GetComponent<Animation>().Play();
                    isGiftOverlayVisible = true;

                    break;
                case 1:
                    // Returns the button bar to sibling index 2 before the next overlay is
                    // created.
                    carShopButton.transform.parent.SetSiblingIndex(2);
                    giftCarPanel = Instantiate(Resources.Load("UI/GiftCarPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    giftCarPanel.GetComponent<GiftCarScript>().tutorialText.text = "Let me show you what I have in store for you!";

                    if (carSelectionPanel != null) {
                        this.tempParentObject = carSelectionPanel.nextBtn.transform.parent;
                        // The next button is lifted out of the selection panel onto the overlay's
                        // parent so it stays clickable above the overlay. Its scale then pulses
                        // between 1 and 1.2 every 0.5 s, and Loops(-1) repeats this with no end.
                        carSelectionPanel.nextBtn.transform.SetParent(giftCarPanel.transform.parent, false);

                        HOTween.To(carSelectionPanel.nextBtn.GetComponent<RectTransform>(), 0.5f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
                    }
                    isGiftOverlayVisible = true;

                    break;
                case 2:

                    giftCarPanel = Instantiate(Resources.Load("UI/GiftCarPanel", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity, this.transform.parent);
                    giftCarPanel.GetComponent<GiftCarScript>().tutorialText.text = "I've Added some Gems in your Account.\nEnjoy your NEW RIDE!";

                    // The purchase button is lifted above the overlay and pulses the same way as
                    // the next button in step 1.
                    tempParentObject = carSelectionPanel.carPurchaseButton.transform.parent;
                    carSelectionPanel.carPurchaseButton.transform.SetParent(giftCarPanel.transform.parent, false);
                    HOTween.To(carSelectionPanel.carPurchaseButton.GetComponent<RectTransform>(), 0.5f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));

                    // The centred car image is reparented with worldPositionStays true so it keeps
                    // its place on screen. Its anchored x is then set to 0, which centres it
                    // horizontally and keeps its y.
                    tempParentObject2 = (carSelectionPanel.images[carSelectionPanel.centerContender] as Image).transform.parent;
                    (carSelectionPanel.images[carSelectionPanel.centerContender] as Image).transform.SetParent(giftCarPanel.transform.parent,true);
                    Vector2 p = ((carSelectionPanel.images[carSelectionPanel.centerContender] as Image)).GetComponent<RectTransform>().anchoredPosition;
                    (carSelectionPanel.images[carSelectionPanel.centerContender] as Image).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, p.y);

                    // This step also adds 10 gems and records GemsGiven in ObscuredPrefs.
                    GameManager.instance.currencyController.gems += 10;
                    ObscuredPrefs.SetBool("GemsGiven",true);
                    isGiftOverlayVisible = true;

                    break;
                default:
                    break;
            }
        }

        // When a track ends, a different one is chosen. The enabled check means a disabled
        // AudioSource is not restarted here.
        if (GetComponent<AudioSource>().enabled && !GetComponent<AudioSource>().isPlaying) {
            GetComponent<AudioSource>().clip = Resources.Load("Music/MenuTheme_" + PickMusicTrack(), typeof(AudioClip)) as AudioClip;
            GetComponent<AudioSource>().volume = 1f;
            GetComponent<AudioSource>().Play();
        }
    }

    [Header("Top Panel")]
    public Button playerNameEdit;
    /// <summary>
    /// Rebuilds the player car icon. A shadow sprite goes on the base image, and a CarIcon child
    /// gets the selected car's sprite, loaded by its prefabName. Weapon attachment is left to
    /// carSelectionPanel.AddWeaponsToCar.
    /// </summary>
    public void ShowSelectedCar() {
        CarModel heroCar = GameManager.instance.heroCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel;
        playerCarIcon.sprite = Resources.Load("HeroCarsUI/Shadow",typeof(Sprite)) as Sprite;
        playerCarIcon.preserveAspect = true;

        PlayerCarIconScript icon = playerCarIcon.GetComponent<PlayerCarIconScript>();
        // The previous car child is destroyed so repeated calls do not stack icons on top of each
        // other.
        if (icon.car != null) {
            Destroy(icon.car);
        }

        icon.car = Instantiate(Resources.Load("UI/CarIcon", typeof(GameObject)) as GameObject, playerCarIcon.GetComponent<RectTransform>());
        icon.car.GetComponent<Image>().sprite = Resources.Load("HeroCarsUI/"+heroCar.prefabName, typeof(Sprite)) as Sprite;
        icon.car.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        carSelectionPanel.AddWeaponsToCar(playerCarIcon.gameObject, GameManager.instance.playerGarageData.currentSelectedCar, false);
    }

    /// <summary>
    /// At tutorial step 2 the run is free: the step is advanced and saved, and no gas is used.
    /// Otherwise UseGas decides whether the game loads or a popup opens.
    /// </summary>
    public void StartGame() {
        GenericHelper.PlaySound("SFX/GameplaySFX/CollectableRepSFX", 0.4f);

        if(GameManager.instance.stateController.tutCurrStep == 2) {
            GameManager.instance.stateController.tutCurrStep++;
            GameManager.instance.stateController.saveState();
            loadscreen.SetActive(true);
            StartCoroutine(loadGameScene());
        } else if (GameManager.instance.GetComponent<GasBehaviour>().UseGas()) {
            GameManager.instance.stateController.saveState();
            loadscreen.SetActive(true);
            StartCoroutine(loadGameScene());
        } else {
            //Check if the user can be gifted a gas or not
            if (!GameManager.instance.stateController.isGasGifted&& GameManager.instance.GetComponent<GasBehaviour>().gasCurrentCount==0) {
                Instantiate(Resources.Load("UI/GasGIftPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
                GameManager.instance.stateController.isGasGifted = true;
            }else{
                GameObject panel = Instantiate(Resources.Load("UI/WatchAdToRefuelPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
                // The popup is registered on the HUD that GameManager.mainHudRef points to, with
                // this HUD's object as prevPanel.
                GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = panel;
                GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = this.gameObject;
            }
        }
    }

    /// <summary>
    /// Waits one second while the load screen is visible before starting the async load of
    /// Game_Scene.
    /// </summary>
    IEnumerator loadGameScene() {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync("Game_Scene");
    }

    /// <summary>
    /// Opens the car shop and moves the tutorial and gift flows along when they are waiting on this
    /// button.
    /// </summary>
    public void CarShopButtonClicked() {
        GenericHelper.PlayClip(btnClickSFX, 1f);
        carSelectionPanel.Show();

        //Destroying the tutorial panel
        if (GameManager.instance.stateController.tutCurrStep == 4) {
            Destroy(this.tutPanel);
            GameManager.instance.stateController.tutCurrStep++;
            overLayPending = true;
        }

        // Clearing isGiftOverlayVisible and incrementing giftCarStep let Update spawn the next
        // gift stage on the following frame.
        if (ObscuredPrefs.GetBool("CarGift", false)) {
            Destroy(this.giftCarPanel);
            carShopButton.GetComponent<Animation>().Stop();
            carShopButton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            carShopButton.GetComponent<RectTransform>().rotation = Quaternion.identity;

            this.isGiftOverlayVisible = false;
            this.giftCarStep++;
        }
    }

    public void CarUpgradesButtonClicked() {
        GenericHelper.PlayClip(btnClickSFX, 1f);
        carUpgradesPanel.Show();
    }

    public void InappsShopButtonClicked() {
        GenericHelper.PlayClip(btnClickSFX, 1f);
        showAdPanel.SetActive(true);
    }

    /// <summary>
    /// Opens the map panel. At tutorial step 7 it also restores the button bar's sibling index,
    /// removes the panel and moves to step 8.
    /// </summary>
    public void showMapButtonHandler() {
        GenericHelper.PlayClip(btnClickSFX, 1f);

        //Destroy Tut
        if (GameManager.instance.stateController.tutCurrStep == 7) {
            mapScreenButton.transform.parent.SetSiblingIndex(2);
            Destroy(this.tutPanel);
            GameManager.instance.stateController.tutCurrStep++;
            overLayPending = true;
        }
        mapPanel.SetActive(true);
    }

    /// <summary>
    /// Hides the map panel; at step 9 this is what moves the tutorial to step 10.
    /// </summary>
    public void closeMapButtonHandler() {
        mapPanel.SetActive(false);

        // Step 9 waits for the map to close before asking for the player's name.
        if (GameManager.instance.stateController.tutCurrStep == 9) {
            GameManager.instance.stateController.tutCurrStep++;
            overLayPending = true;
        }
    }

    public void ShowNameEditPopUp() {
        Instantiate(Resources.Load("UI/EnterYourNamePopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so tracks are numbered 1 to 3. The loop
    /// rerolls until the track differs from the last one; for example, after track 2 it returns 1
    /// or 3.
    /// </summary>
    public int PickMusicTrack() {
        if(lastTrack==0) {
            lastTrack = 1;
        } else {
            int newTrack = UnityEngine.Random.Range(1, 4);
            while (newTrack == lastTrack) {
                newTrack = UnityEngine.Random.Range(1, 4);
            }
            lastTrack = newTrack;
        }
        return lastTrack;
    }
}

/// <summary>
/// Holds the objects built on top of the player car icon. car is the sprite child that
/// ShowSelectedCar replaces, and the three fields below it are slots for the car's weapons.
/// </summary>
public class PlayerCarIconScript : MonoBehaviour {
    public GameObject car;
    public GameObject mainWeapon;
    public GameObject leftWeapon;
    public GameObject rightWeapon;
}
