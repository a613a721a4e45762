/*
 * Runs the garage screen. It shows a horizontal strip of car icons built from GameManager's hero
 * car list and eases the strip each frame toward whichever icon sits nearest a center marker. A
 * bottom panel shows upgrade or purchase controls for that centered car. Awake builds the icons
 * and wires the buttons, Start places the strip at the saved selection, and Update recomputes the
 * centered index, refreshes texts and buttons, and sets the HUD notification when something is
 * affordable. The index centerContender is shared by the scrolling, the upgrade and purchase
 * callbacks and the back button. Each purchase spends cash or gems, raises a level in
 * playerGarageData, saves state and redraws the icon's weapons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Holoville.HOTween;

public class CarSelectionPanel: MonoBehaviour{
	
	public RectTransform topPanel;
	public RectTransform bottomPanel;
	public Button backButton;
	
	[Header ("For Car Scroller")]
	public RectTransform scrollPanel;
	public RectTransform centerReference;
	public Text carNameText;
	public GameObject nextBtn;
	public GameObject prevBtn;
	/// <summary>
	/// Horizontal world distance from centerReference to each icon, refilled every Update and sized
	/// to the icon count in Start.
	/// </summary>
	private float[] distances;
	/// <summary>
	/// While true, Update does not ease the strip, so the position set by the user's drag is kept.
	/// </summary>
	private bool dragging ;
	/// <summary>
	/// Set by the next and previous buttons so Update keeps the chosen centerContender instead of
	/// recomputing it from distances. StartDrag clears it.
	/// </summary>
	private bool lerpThroughButton;
	/// <summary>
	/// Pixel gap between neighbouring icons, measured once in Start. The strip x that centers icon
	/// n is n * -imageSpace.
	/// </summary>
	private int imageSpace;
	/// <summary>
	/// Index into images and heroCarsList of the car treated as centered. Every upgrade and
	/// purchase callback and the back button act on this index.
	/// </summary>
	public int centerContender;
	/// <summary>
	/// Image components of the car icons, in heroCarsList order. Indexes here match car indexes
	/// everywhere else.
	/// </summary>
	public ArrayList images = new ArrayList();
	private ArrayList scrollDotList = new ArrayList();
	private ArrayList heroCarsList;
	/// <summary>
	/// Copy of the saved selection taken in Awake. It is used only to place the strip in Start.
	/// </summary>
	private int currentSelectedCar;
	private float scrollPanelWidth;
	[Header ("Bottom Panels")]
	public RectTransform carUpgradePanel;
	public RectTransform carPurchasePanel;
	[Header ("For Weapon Upgrade")]
	public Button weaponUpgradeButton;
	public Text weaponLevelText;
	public Text weaponCostText;
	public Image weaponProgressBar;
	public Text weaponMaxedText;
	[Header ("For Armor Upgrade")]
	public Button armorUpgradeButton;
	public Text armorLevelText;
	public Text armorCostText;
	public Image armorProgressBar;
	public Text armorMaxedText;
	[Header ("For Secondary Weapon Upgrade")]
	public Button secondaryWeaponUpgradeButton;
	public Text secondaryWeaponLevelText;
	public Text secondaryWeaponCostText;
	public Image secondaryWeaponProgressBar;
	public Text secondaryWeaponMaxedText;
	public Image secondaryWeaponCurrencyIcon;
	[Header ("For Car Purchase")]
	public GameObject carPurchaseTextParent;
	public Text carPurchaseText;
	public Button carPurchaseButton;
	public Text carPurchaseCost;
	public Text unlockFirstText;
	
	
	/// <summary>
	/// Wires the button listeners and builds one icon per car before Start reads their positions.
	/// </summary>
	void Awake()
	{
		backButton.onClick.AddListener(BackButtonClicked);
		weaponUpgradeButton.onClick.AddListener(WeaponUpgradeButtonCallback);
		armorUpgradeButton.onClick.AddListener(ArmorUpgradeButtonCallback);
		secondaryWeaponUpgradeButton.onClick.AddListener(SecondaryWeaponUpgradeButtonCallback);
		carPurchaseButton.onClick.AddListener(CarPurchaseButtonClicked);
		currentSelectedCar = GameManager.instance.playerGarageData.currentSelectedCar;
		heroCarsList = GameManager.instance.heroCarsList;
		for (int i = 0; i < heroCarsList.Count; i++) {
			CarModel carModel = heroCarsList[i] as CarModel;
			// Each icon is a PlayerCarIcon prefab tilted -30 degrees that carries a shadow sprite.
			// A CarIcon child holds the car's own sprite, loaded by prefabName.
			GameObject playerCarIconObject = Instantiate(Resources.Load("UI/PlayerCarIcon", typeof(GameObject))) as GameObject;
			playerCarIconObject.GetComponent<RectTransform>().eulerAngles = new Vector3 (0, 0, -30);
			Image newImage = playerCarIconObject.GetComponent<Image>();
			newImage.GetComponent<RectTransform>().anchoredPosition = scrollPanel.anchoredPosition;
			newImage.sprite = Resources.Load("HeroCarsUI/Shadow", typeof(Sprite)) as Sprite;
			newImage.preserveAspect = true;
			// Passing false to SetParent keeps the prefab's local layout values under the strip
			// instead of converting them from world space.
			newImage.transform.SetParent(scrollPanel.transform, false);
			// Icons are laid side by side at multiples of their own width. With a 300-wide icon,
			// car 2 sits at x = 600.
			Vector2 newPos = new Vector2 (newImage.GetComponent<RectTransform> ().rect.width * i, 0);
			newImage.GetComponent<RectTransform> ().anchoredPosition = newPos;
			GameObject carIconObject = Instantiate(Resources.Load("UI/CarIcon", typeof(GameObject)) as GameObject, playerCarIconObject.GetComponent<RectTransform>());
			carIconObject.GetComponent<Image>().sprite = Resources.Load("HeroCarsUI/" + carModel.prefabName, typeof(Sprite)) as Sprite;
			carIconObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			// Draws weapons that match the saved levels. The main weapon is added only for cars
			// already owned.
			AddWeaponsToCar(playerCarIconObject, i);
			images.Add(newImage);
		}
		nextBtn.GetComponent<Button>().onClick.AddListener(GotoNextCar);
		prevBtn.GetComponent<Button>().onClick.AddListener(GotoPrevCar);
	}
	
	// Use this for initialization
	void Start ()
	{
		// Both panels start pushed off screen by their own height. Show tweens them back to zero
		// and BackButtonClicked pushes them out again.
		topPanel.anchoredPosition = new Vector2(0,topPanel.GetComponent<RectTransform>().rect.height);
		bottomPanel.anchoredPosition = new Vector2(0,-bottomPanel.GetComponent<RectTransform>().rect.height);
		distances = new float[images.Count];
		// The spacing is taken from the first two icons, so at least two cars are expected. Icons
		// at x 0 and 300 give 300.
		imageSpace = (int)Mathf.Abs((images[1] as Image).GetComponent<RectTransform>().anchoredPosition.x - (images[0] as Image).GetComponent<RectTransform>().anchoredPosition.x);
		// Places the strip on the saved car so it is centered from the first frame. Car 3 with a
		// spacing of 300 gives x = -900.
		Vector2 newPos = new Vector2(currentSelectedCar * -imageSpace,scrollPanel.anchoredPosition.y);
		scrollPanel.anchoredPosition = newPos;
	}
	
	// Update is called once per frame
	void Update (){
		// This first pass fills distances for every icon and refreshes the bottom panel for the
		// centered index.
		for (int i = 0; i < images.Count; i++)
		{
			// Uses world x, so the value follows the strip's current scroll offset.
			distances[i] = Mathf.Abs(centerReference.GetComponent<RectTransform>().position.x - (images[i] as Image).GetComponent<RectTransform>().position.x);
			scrollPanelWidth = scrollPanel.GetComponent<RectTransform>().rect.width;
			// This compares against the centerContender from the previous frame, because the index
			// is recomputed only after this loop.
			if(i == centerContender)
			{
				CarModel contenderCarModel = heroCarsList[i] as CarModel;
				carNameText.text = contenderCarModel.carName;
				// unlockedCars counts owned cars from the front of the list, so an index below the
				// count is owned. With 2 owned, indexes 0 and 1 show upgrades.
				if(GameManager.instance.playerGarageData.unlockedCars > centerContender)
				{
					carUpgradePanel.gameObject.SetActive(true);
					carPurchasePanel.gameObject.SetActive(false);
					//for weapon
					int unlockedWeaponLevel = GameManager.instance.playerGarageData.unlockedWeaponLevels[i];
					// cost is indexed by car, so the same upgrade step can have a different price
					// on each car.
					WeaponModel nextWeaponModel = GameManager.instance.heroWeaponsList[unlockedWeaponLevel] as WeaponModel;
					weaponLevelText.text = (unlockedWeaponLevel+1)+ "/" + GameManager.instance.heroWeaponsList.Count;
					weaponProgressBar.fillAmount = (float)(unlockedWeaponLevel+1) / (float)GameManager.instance.heroWeaponsList.Count;
					// At the last index the button is hidden and the maxed label shown. The cost
					// text is left as it was.
					if(unlockedWeaponLevel == GameManager.instance.heroWeaponsList.Count -1)
					{
						weaponMaxedText.gameObject.SetActive(true);
						weaponUpgradeButton.gameObject.SetActive(false);
					}
					else
					{
						weaponMaxedText.gameObject.SetActive(false);
						weaponUpgradeButton.gameObject.SetActive(true);
						weaponCostText.text = string.Empty + nextWeaponModel.cost[i];
					}
					//for armor
					int unlockedArmorLevel = GameManager.instance.playerGarageData.unlockedArmorLevels[i];
					ArmorModel nextArmorModel = GameManager.instance.heroArmorsList[unlockedArmorLevel] as ArmorModel;
					armorLevelText.text =(unlockedArmorLevel+1) + "/" + GameManager.instance.heroArmorsList.Count;
					armorProgressBar.fillAmount = (float)(unlockedArmorLevel+1) / (float)GameManager.instance.heroArmorsList.Count;
					if(unlockedArmorLevel == GameManager.instance.heroArmorsList.Count -1)
					{
						armorUpgradeButton.gameObject.SetActive(false);
						armorMaxedText.gameObject.SetActive(true);
					}
					else
					{
						armorMaxedText.gameObject.SetActive(false);
						armorUpgradeButton.gameObject.SetActive(true);
						armorCostText.text = string.Empty + nextArmorModel.cost[i];
					}
					//Secondary weapon
					int unlockedSecondaryWeaponLevel = GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[i];
					if(unlockedSecondaryWeaponLevel == -1)
					{
						secondaryWeaponLevelText.text = "Unlock";
						secondaryWeaponUpgradeButton.gameObject.SetActive(true);
						secondaryWeaponMaxedText.gameObject.SetActive(false);
						secondaryWeaponProgressBar.fillAmount = (float)(unlockedSecondaryWeaponLevel+1) / (float)GameManager.instance.heroSecondaryWeaponsList.Count;
						secondaryWeaponCostText.text = contenderCarModel.secWeaponUnlockCost + string.Empty;
						secondaryWeaponCurrencyIcon.sprite = Resources.Load("Icons/Gem", typeof(Sprite)) as Sprite;
					}
					else
					{
						// Once unlocked, upgrades follow the weapon pattern but are paid in cash,
						// so the currency icon is switched to the cash sprite.
						WeaponModel nextSecondaryWeaponModel = GameManager.instance.heroSecondaryWeaponsList[unlockedSecondaryWeaponLevel] as WeaponModel;
						secondaryWeaponLevelText.text =(unlockedSecondaryWeaponLevel+1) + "/" + GameManager.instance.heroSecondaryWeaponsList.Count;
						secondaryWeaponProgressBar.fillAmount = (float)(unlockedSecondaryWeaponLevel+1) / (float)GameManager.instance.heroSecondaryWeaponsList.Count;
						if(unlockedSecondaryWeaponLevel == GameManager.instance.heroSecondaryWeaponsList.Count -1)
						{
							secondaryWeaponUpgradeButton.gameObject.SetActive(false);
							secondaryWeaponMaxedText.gameObject.SetActive(true);
						}
						else
						{
							secondaryWeaponMaxedText.gameObject.SetActive(false);
							secondaryWeaponUpgradeButton.gameObject.SetActive(true);
							secondaryWeaponCostText.text = string.Empty +nextSecondaryWeaponModel.cost[i];
							secondaryWeaponCurrencyIcon.sprite = Resources.Load("Icons/Cash", typeof(Sprite)) as Sprite;
						}
					}
				}
				else
				{
					carUpgradePanel.gameObject.SetActive(false);
					carPurchasePanel.gameObject.SetActive(true);
					// A car more than one past the owned count cannot be bought yet, and the
					// message names the car just before it. Centering index 4 with 2 owned asks
					// for car 3 first.
					if(GameManager.instance.playerGarageData.unlockedCars < centerContender)
					{
						carPurchaseTextParent.gameObject.SetActive(true);
						unlockFirstText.gameObject.SetActive(true);
						carPurchaseButton.gameObject.SetActive(false);
						unlockFirstText.text = "Purchase " + (GameManager.instance.heroCarsList[centerContender-1] as CarModel).carName + " first";
						// The price stays visible under the text parent even though the buy button
						// is hidden.
						carPurchaseText.text = contenderCarModel.cashDrop + string.Empty;
						
					}
					else
					{
						// Only the car at index equal to unlockedCars gets a buy button, which
						// matches the check in CarPurchaseButtonClicked.
						carPurchaseButton.gameObject.SetActive(true);
						carPurchaseCost.text = contenderCarModel.cashDrop + string.Empty;
						carPurchaseTextParent.gameObject.SetActive(false);
						unlockFirstText.gameObject.SetActive(false);
					}
				}
			}
		}
		
		// The icon nearest the center wins. On a tie the later index is kept because the loop
		// keeps overwriting.
		float minDistance = Mathf.Min(distances);
		// After a button press the chosen index is kept, so the strip is not pulled back to
		// whichever icon happens to be nearest during the glide.
		if (!lerpThroughButton)
		{
			for (int i = 0; i < images.Count; i++)
			{
				
				if (minDistance == distances[i])
				{
					centerContender =  i;
				}
			}
		}
		// When not dragging, the strip eases a fraction closer to the centered icon every frame.
		// This repeated easing produces the snap.
		if (!dragging)
		{
			LerpToImage(centerContender * -imageSpace);
		}
		// The notification checks use the saved selection in playerGarageData, not the centered
		// car. Costs are compared against cash, and unlock and car prices against gems.
		int armorLevel = GameManager.instance.playerGarageData.unlockedArmorLevels[GameManager.instance.playerGarageData.currentSelectedCar];
		ArmorModel nextArmorModel1 = GameManager.instance.heroArmorsList[armorLevel] as ArmorModel;
		int weaponLevel = GameManager.instance.playerGarageData.unlockedWeaponLevels[GameManager.instance.playerGarageData.currentSelectedCar];
		WeaponModel nextWeaponModel1 = GameManager.instance.heroWeaponsList[weaponLevel] as WeaponModel;
		int secondaryWeaponLevel = GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[GameManager.instance.playerGarageData.currentSelectedCar];
		bool showNotification = false;
		int currencyAmount = GameManager.instance.currencyController.cash;
		if (armorLevel < GameManager.instance.heroArmorsList.Count-1 && nextArmorModel1.cost[GameManager.instance.playerGarageData.currentSelectedCar] <= currencyAmount) {
			showNotification = true;
		}
		if(weaponLevel < GameManager.instance.heroWeaponsList.Count-1 && nextWeaponModel1.cost[GameManager.instance.playerGarageData.currentSelectedCar] <= currencyAmount){
			showNotification = true;
		}
		// The next-car check is reached only in the else branch, when the selected car's secondary
		// weapon is at its last level.
		if (secondaryWeaponLevel == -1 || secondaryWeaponLevel < GameManager.instance.heroSecondaryWeaponsList.Count-1) {
			if(secondaryWeaponLevel == -1){
				CarModel selectedCar = heroCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel;
				if(selectedCar.secWeaponUnlockCost <= GameManager.instance.currencyController.gems){
					showNotification = true;
				}
			}else{
				WeaponModel nextWeaponModel2 = GameManager.instance.heroSecondaryWeaponsList[secondaryWeaponLevel] as WeaponModel;
				if(nextWeaponModel2.cost[GameManager.instance.playerGarageData.currentSelectedCar] <= currencyAmount){
					showNotification = true;
				}
			}
		}else if(GameManager.instance.playerGarageData.unlockedCars < GameManager.instance.heroCarsList.Count){
			CarModel nextCar = GameManager.instance.heroCarsList[GameManager.instance.playerGarageData.unlockedCars] as CarModel;
			if(nextCar.cashDrop <= GameManager.instance.currencyController.gems){
				showNotification = true;
			}
		}
		// Written every frame, so the HUD badge follows currency changes while this panel runs.
		GameManager.instance.mainHudRef.GetComponent<MainHudView>().carShopButton.GetComponent<NotificationIcon>().notificationIcon.SetActive(showNotification);
	}
	
	/// <summary>
	/// Rebuilds the weapon children of one icon from its saved levels. The prefab name carries the
	/// level, so level 2 loads MainWeapon_2.
	/// </summary>
	public void AddWeaponsToCar(GameObject parentObject, int index, bool shouldAnimate = false){
		PlayerCarIconScript script = parentObject.GetComponent<PlayerCarIconScript>();
		int unlockedMainWeaponLevel = GameManager.instance.playerGarageData.unlockedWeaponLevels[index];
		int unlockedSecondaryWeaponLevel = GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[index];
		// A main weapon is drawn only on owned cars. Secondary weapons are drawn whenever
		// unlocked; the previous side guns are removed either way, so a car without them shows none.
		if(unlockedMainWeaponLevel >= 0 && GameManager.instance.playerGarageData.unlockedCars > index){
			if(script.mainWeapon != null){
				Destroy(script.mainWeapon);
			}
			script.mainWeapon = Instantiate(Resources.Load("UI/Weapons/MainWeapons/MainWeapon_"+unlockedMainWeaponLevel, typeof(GameObject)) as GameObject, parentObject.GetComponent<RectTransform>());
			// Mount positions come from per-car lists in GameManager, so each car body gets its
			// own weapon placement.
			Vector2 weaponPosition = GameManager.instance.UIMainWeaponPositionsList[index];
			script.mainWeapon.GetComponent<RectTransform>().anchoredPosition = weaponPosition;
		}
		if(script.leftWeapon != null){
			Destroy(script.leftWeapon);
		}
		if(script.rightWeapon != null){
			Destroy(script.rightWeapon);
		}
		if(unlockedSecondaryWeaponLevel >= 0 ){
			script.leftWeapon = Instantiate(Resources.Load("UI/Weapons/LeftWeapons/LeftWeapon_"+unlockedSecondaryWeaponLevel, typeof(GameObject)) as GameObject, parentObject.GetComponent<RectTransform>());
			// The left gun mirrors the right gun by negating x. A right position of (40, 10) puts
			// the left gun at (-40, 10).
			script.leftWeapon.GetComponent<RectTransform>().anchoredPosition = new Vector2(-GameManager.instance.UISecondaryWeaponPositionsList[index].x, GameManager.instance.UISecondaryWeaponPositionsList[index].y);
			script.rightWeapon = Instantiate(Resources.Load("UI/Weapons/RightWeapons/RightWeapon_"+unlockedSecondaryWeaponLevel, typeof(GameObject)) as GameObject, parentObject.GetComponent<RectTransform>());
			script.rightWeapon.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.UISecondaryWeaponPositionsList[index];
		}
	}
	
	/// <summary>
	/// Moves the strip part of the way toward the target on each call. At 60 fps, Time.deltaTime *
	/// 22 is about 0.37, so roughly a third of the remaining gap closes per frame. Mathf.Lerp
	/// clamps a factor above 1, which lands exactly on the target.
	/// </summary>
	void LerpToImage(int position)
	{
		float newX = Mathf.Lerp(scrollPanel.anchoredPosition.x, position, Time.deltaTime * 22f);
		Vector2 newPosition = new Vector2(newX,scrollPanel.anchoredPosition.y);
		scrollPanel.anchoredPosition = newPosition;
	}
	
	/// <summary>
	/// Sets the strip's x directly, with no easing.
	/// </summary>
	void ClampToImage(int position)
	{
		Vector2 newPosition = new Vector2(position, scrollPanel.anchoredPosition.y);
		scrollPanel.anchoredPosition = newPosition;
	}
	
	/// <summary>
	/// Clearing lerpThroughButton returns the choice of centerContender to the distance check in
	/// Update.
	/// </summary>
	public void StartDrag(){
		// Random.Range with int arguments excludes the upper bound, so one of sounds 1 to 3 plays.
		GenericHelper.PlaySound("SFX/MenuSFX/ScrollSFX_" + Random.Range(1,4), 1f);
		dragging = true;
		lerpThroughButton = false;
	}
	
	public void EndDrag(){
		GenericHelper.PlaySound("SFX/MenuSFX/ScrollSFX_" + Random.Range(1,4), 1f);
		dragging = false;
	}
	
	void GotoNextCar(){
		// While the CarGift flag is set, pressing next also advances the HUD's gift step and
		// removes its overlay. It then moves this button under the HUD's temp parent, stops its
		// tween and resets its scale.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("CarGift", false)) {
			MainHudView mainHudView =GameManager.instance.mainHudRef.GetComponent<MainHudView>();
			mainHudView.giftCarStep++;
			Destroy(mainHudView.giftCarPanel);
			mainHudView.isGiftOverlayVisible = false;
			nextBtn.transform.SetParent(mainHudView.tempParentObject,false);
			HOTween.Kill(nextBtn.GetComponent<RectTransform>());
			nextBtn.GetComponent<RectTransform>().localScale = new Vector3(1,0.89f,1);
		}
		GenericHelper.PlaySound("SFX/MenuSFX/ScrollSFX_" + Random.Range(1,4), 1f);
		// Clamped to the strip's range. With 5 cars, pressing next at index 4 keeps index 4.
		centerContender = Mathf.Clamp(centerContender + 1, 0, images.Count - 1);
		lerpThroughButton = true;
		// Only one easing step runs here. Update continues the glide because lerpThroughButton
		// keeps the chosen index.
		LerpToImage(centerContender * -imageSpace);
	}
	
	void GotoPrevCar(){
		GenericHelper.PlaySound("SFX/MenuSFX/ScrollSFX_" + Random.Range(1,4), 1f);
		centerContender = Mathf.Clamp(centerContender - 1, 0, images.Count - 1);
		lerpThroughButton = true;
		LerpToImage(centerContender * -imageSpace);
	}
	
	/// <summary>
	/// Buys the next main weapon level for the centered car with cash. The list entry at the
	/// current level is the item being bought, priced for this car.
	/// </summary>
	public void WeaponUpgradeButtonCallback(){
		int prevWeaponLevel = GameManager.instance.playerGarageData.unlockedWeaponLevels[centerContender];
		WeaponModel nextWeaponModel = GameManager.instance.heroWeaponsList[prevWeaponLevel] as WeaponModel;
		int nextWeaponCost = nextWeaponModel.cost[centerContender];
		// When cash is short, this opens GetMoreCurrencyPopUp under the HUD with this panel as
		// prevPanel, and no data changes.
		if(nextWeaponCost > GameManager.instance.currencyController.cash){
			GameObject panel = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
			GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = panel;
			GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = gameObject;
			Debug.Log("Need More Cash");
			return;
		}
		// Spends the cash, raises the level and saves, then redraws the icon so the new weapon
		// prefab appears.
		GameManager.instance.currencyController.cash -= nextWeaponCost;
		GameManager.instance.playerGarageData.unlockedWeaponLevels[centerContender]+=1;
		GameManager.instance.stateController.saveState();
		AddWeaponsToCar((images[centerContender] as Image).gameObject,centerContender,true);
		GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1,4), 1f);
	}
	
	/// <summary>
	/// Follows the same flow as the weapon upgrade, but this method does not redraw the icon
	/// afterwards.
	/// </summary>
	public void ArmorUpgradeButtonCallback(){
		int prevArmorLevel = GameManager.instance.playerGarageData.unlockedArmorLevels[centerContender];
		ArmorModel nextArmorModel = GameManager.instance.heroArmorsList[prevArmorLevel] as ArmorModel;
		int nextArmorCost = nextArmorModel.cost[centerContender];
		if(nextArmorCost > GameManager.instance.currencyController.cash){
			GameObject panel = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
			GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = panel;
			GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = gameObject;
			Debug.Log("Need More Cash");
			return;
		}
		GameManager.instance.currencyController.cash -= nextArmorCost;
		GameManager.instance.playerGarageData.unlockedArmorLevels[centerContender]+=1;
		GameManager.instance.stateController.saveState();
		GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1,4), 1f);
	}
	
	/// <summary>
	/// There are two prices. At -1 the unlock costs the car's secWeaponUnlockCost in gems and moves
	/// the level to 0. After that, each step costs cash from heroSecondaryWeaponsList, as for the
	/// main weapon.
	/// </summary>
	public void SecondaryWeaponUpgradeButtonCallback(){
		int prevSecondaryWeaponLevel = GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[centerContender];
		if(prevSecondaryWeaponLevel == -1){
			CarModel carModel = GameManager.instance.heroCarsList[centerContender] as CarModel;
			int unlockCost = carModel.secWeaponUnlockCost;
			if(unlockCost > GameManager.instance.currencyController.gems){
				GameObject panel = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
				GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = panel;
				GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = gameObject;
				Debug.Log("Need More Cash");
				return;
			}
			GameManager.instance.currencyController.gems -= unlockCost;
			GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[centerContender] += 1;
			GameManager.instance.stateController.saveState();
			// Redrawing after the unlock adds the left and right guns for level 0.
			AddWeaponsToCar((images[centerContender] as Image).gameObject,centerContender,true);
			GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1,4), 1f);
		}else{
			WeaponModel nextSecondaryWeaponModel = GameManager.instance.heroSecondaryWeaponsList[prevSecondaryWeaponLevel] as WeaponModel;
			int nextSecondaryWeaponCost = nextSecondaryWeaponModel.cost[centerContender];
			if(nextSecondaryWeaponCost > GameManager.instance.currencyController.cash){
				GameObject panel = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
				GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = panel;
				GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = gameObject;
				Debug.Log("Need More Cash");
				return;
			}
			GameManager.instance.currencyController.cash -= nextSecondaryWeaponCost;
			GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[centerContender] += 1;
			GameManager.instance.stateController.saveState();
			AddWeaponsToCar((images[centerContender] as Image).gameObject,centerContender,true);
			GenericHelper.PlaySound("SFX/MenuSFX/UpgradesSFX_" + Random.Range(1,4), 1f);
		}
	}
	
	public void CarPurchaseButtonClicked(){
		// In the gift flow this clears the CarGift and GemsGiven flags, removes the overlay, and
		// moves the button and the centered icon under the HUD's temp parents.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("CarGift", false)) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("CarGift", false);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("GemsGiven", false);
			MainHudView mainHudView = GameManager.instance.mainHudRef.GetComponent<MainHudView>();
			mainHudView.giftCarStep++;
			Destroy(mainHudView.giftCarPanel);
			mainHudView.isGiftOverlayVisible = false;
			carPurchaseButton.transform.SetParent(mainHudView.tempParentObject,false);
			HOTween.Kill(carPurchaseButton.GetComponent<RectTransform>());
			carPurchaseButton.GetComponent<RectTransform>().localScale = Vector3.one;
			(images[centerContender] as Image).transform.SetParent(mainHudView.tempParentObject2,true);
		}
		GenericHelper.PlaySound("SFX/MenuSFX/BtnClick", 1f);
		// Only the next car in order can be bought. Centering any other index returns after the
		// click sound.
		if(centerContender != GameManager.instance.playerGarageData.unlockedCars){
			return;
		}
		int nextCarCost = (GameManager.instance.heroCarsList[centerContender] as CarModel).cashDrop;
		// The price is cashDrop, checked against gems and taken from gems.
		if(nextCarCost > GameManager.instance.currencyController.gems){
			GameObject panel = Instantiate(Resources.Load("UI/GetMoreCurrencyPopUp", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
			GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel = panel;
			GameManager.instance.mainHudRef.GetComponent<MainHudView>().popupPanel.GetComponent<OutOfCashScript>().prevPanel = gameObject;
			Debug.Log("Need More Cash");
            return;
		}
        // Shows the CarPurchasedPanel with the car's sprite, loaded by index, and its name before
        // the spend is applied.
        GameObject carPurchased = Instantiate(Resources.Load("UI/CarPurchasedPanel", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
        CarPurchasedScript scriptRef = carPurchased.GetComponent<CarPurchasedScript>();
		scriptRef.carImage.sprite = Resources.Load("HeroCarsUI/Player_Car_" + centerContender , typeof(Sprite)) as Sprite;
		scriptRef.carNameText.text = (GameManager.instance.heroCarsList[centerContender] as CarModel).carName;
		GameManager.instance.currencyController.gems -= nextCarCost;
		// Raising unlockedCars makes this index owned. On the next Update its upgrade panel shows,
		// and the redraw below adds its main weapon.
		GameManager.instance.playerGarageData.unlockedCars++;
		GameManager.instance.stateController.saveState();
		AddWeaponsToCar((images[centerContender] as Image).gameObject,centerContender,true);
	}
	
	public void BackButtonClicked(){
		GenericHelper.PlaySound("SFX/MenuSFX/BtnClick", 1f);
		// Leaving on a locked car keeps the previous selection; the menu car is redrawn either way.
		if(centerContender < GameManager.instance.playerGarageData.unlockedCars){
			GameManager.instance.playerGarageData.currentSelectedCar = centerContender;
			GameManager.instance.stateController.saveState();
		}
		GameManager.instance.mainHudRef.GetComponent<MainHudView>().ShowSelectedCar();
		// Both panels slide out by their own height over 0.1 seconds and are deactivated when
		// their tweens complete.
		HOTween.To(topPanel, 0.1f, new TweenParms().Prop("anchoredPosition",new Vector2(0,topPanel.rect.height)).OnComplete(()=>{
			topPanel.gameObject.SetActive(false);
		}));
		
		HOTween.To(bottomPanel, 0.1f, new TweenParms().Prop("anchoredPosition",new Vector2(0,-bottomPanel.rect.height)).OnComplete(()=>{
			bottomPanel.gameObject.SetActive(false);
			// Closing during tutorial step 6 advances to step 7 and flags a pending overlay on the
			// HUD.
			if(GameManager.instance.stateController.tutCurrStep == 6){
				GameManager.instance.stateController.tutCurrStep++;
				GameManager.instance.mainHudRef.GetComponent<MainHudView>().overLayPending = true;
			}
		}));
	}
	
	/// <summary>
	/// Reactivates both panels before tweening them to zero, so they are visible while sliding in.
	/// </summary>
	public void Show(){
		topPanel.gameObject.SetActive(true);
		bottomPanel.gameObject.SetActive(true);
		HOTween.To(topPanel, 0.1f, new TweenParms().Prop("anchoredPosition",Vector2.zero));
		HOTween.To(bottomPanel, 0.1f, new TweenParms().Prop("anchoredPosition",Vector2.zero));
	}
}
