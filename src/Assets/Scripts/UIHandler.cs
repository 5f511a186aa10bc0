/*
 * Runs the menus and in-game screens for whichever scene is loaded, through one instance that
 * Awake stores in the static field. Start connects every assigned button to its handler, adds
 * uiButtonClicked for the click sound, and then fills in the coin and score texts. The handlers
 * read and write the shared saveData.Instance data, call GameManager, LevelManager, Ball, showAds
 * and dataAnalysis, and change scenes through LevelSelector. Each overlay shown here puts its
 * GameObject name in saveData.Instance.CurrentScreen, and closing it clears that field. At the end
 * of a run, the revive or video-offer choices lead into endLevel, which shows the end screen,
 * updates the win and loss counts and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class UIHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so that other scripts can reach the handler of the loaded scene; a later
	/// Awake replaces it.
	/// </summary>
	public static UIHandler instance;
	public GameObject unlockedItScreen;
	public GameObject noEnoughMoneyScreen;
	public GameObject ReviveScreen;
	public GameObject endScreen;
	public GameObject coinsReviveScreen;
	public GameObject pauseScreen;
	public GameObject noEnoughShieldsScreen;
	public GameObject videoOfferScreen;
	public GameObject wantToBuyScreen;
	/// <summary>
	/// The tutorial pages, shown one at a time; pageindex picks the page that is showing.
	/// </summary>
	public List<GameObject> Tutorial = new List<GameObject>();

	public List<Button> CloseTut = new List<Button>();

	public Text TotalCoinsText;
	public Text CurrentCoinsText;
	public Text highScoreText;
	public Text scoreText;
	public Text coinsRewardValueText;
	public Text unlockedItText;
	public Text gameOverText;
	public Text EndScreenCoinsText;
	public Text coinsReviveText;
	public Text noEnoughShieldsText;
	public Text videoOfferText;
	public Text wantToBuyText;

	public Sprite coinsIcon;
	public Sprite doubleCoinsIcon;
	public Image videoOfferImage;

	public Image soundOnImage;
	public Image soundOffImage;
	public Image musicOnImage;
	public Image musicOffImage;

	public Button startButton;
	public Button LevelSelectionButton;
	public Button openShopButton;
	public Button adsButtons;
	public Button confirmReviveButton;
	public Button cancelReviveButton;
	public Button shopExitButton;
	public Button shieldButton;
	public Button confirmCoinsReviveButton;
	public Button cancelCoinsReviveButton;
	public Button TiltOption;
	public Button TouchOption;

	/// <summary>
	/// Each non-null entry gets Restart_Game plus the click sound.
	/// </summary>
	public Button[] restartButtons;

	public Button PauseButton;
	public Button ResumeButton;
	/// <summary>
	/// Start uses these entries without a null check, so every slot in the array must be assigned.
	/// </summary>
	public Button[] mainMenuButtons;
	public Button buyShieldButton;
	public Button closeNoShieldsScreen;
	public Button videoOfferConfirmButton;
	public Button videoOfferCancelButton;

	public Button wantToBuyButton;

	public Button unlockedItCloseButton;
	public Button closeNoEnoughCoinsButton;
	public Button closeWantToBuyButton;

	public Button musicButtom;
	public Button soundButton;

	/// <summary>
	/// Index into Tutorial of the page now showing. startTutorial resets it to 0, NextPage and
	/// PrevPage move it, and CloseTutorial reports it to analytics.
	/// </summary>
	int pageindex;

	public Button StartTutorial;
	public Button NextLevel;
	public List<Button> Next = new List<Button>();
	public List<Button> Prev = new List<Button>();


	/// <summary>
	/// Set by PauseGame and shieldPauseGame; cleared by ResumeGame, Restart_Game and
	/// backToMainMenu.
	/// </summary>
	public bool gameIsPaused = false;

	/// <summary>
	/// Swapped between the tilt and touch buttons; BlueButton marks the selected control type and
	/// OrangeButton marks the other one.
	/// </summary>
	public Sprite OrangeButton;
	public Sprite BlueButton;

	public ShopManager selectedItem;

	/// <summary>
	/// Set by showVideoOffer and then passed to showRewardVideo by confirmVideoOffer.
	/// </summary>
	int videoOfferNumber; // 3 for Doublecoins 4 for uriel, 5 for tlaloc , 6 for pelor

	/// <summary>
	/// Awake runs before any Start, so Start methods on other objects can already read instance.
	/// </summary>
	void Awake(){
		instance = this;
	}
	/// <summary>
	/// A listener is added only when its button or screen is assigned, so the same script works in
	/// scenes with different UIs. Listeners run in the order they were added, so the shop button
	/// plays its sound before loading the scene, while most other buttons act first.
	/// </summary>
	void Start()
	{
		if (unlockedItCloseButton)
		{
			unlockedItCloseButton.onClick.AddListener(closeUnlockedItScreen);
			unlockedItCloseButton.onClick.AddListener(uiButtonClicked);
		}

		if(closeWantToBuyButton){
			closeWantToBuyButton.onClick.AddListener(closeWantToBuyScreen);
			closeWantToBuyButton.onClick.AddListener(uiButtonClicked);
		}

		if(closeNoEnoughCoinsButton){
			closeNoEnoughCoinsButton.onClick.AddListener(closeNoEnoughCoinScreen);
			closeNoEnoughCoinsButton.onClick.AddListener(uiButtonClicked);
		}

		if(buyShieldButton){
			buyShieldButton.onClick.AddListener(buyShield);
			buyShieldButton.onClick.AddListener(uiButtonClicked);
		}

		if (NextLevel!= null)
		{
			NextLevel.onClick.AddListener(Load_NextLevel);
			NextLevel.onClick.AddListener(uiButtonClicked);
		}
		if (StartTutorial != null)
		{
			StartTutorial.onClick.AddListener(startTutorial);
			StartTutorial.onClick.AddListener(uiButtonClicked);
		}
		if(CloseTut!= null)
		{
			for (int i = 0; i < CloseTut.Count; i++)
			{
				if(CloseTut[i] != null)
				{
					CloseTut[i].onClick.AddListener(CloseTutorial);
					CloseTut[i].onClick.AddListener(uiButtonClicked);
				}
			}
		}

		if (Next != null)
		{
			for(int i=0;i<Next.Count;i++)
			{
				if(Next[i]!=null)
				{
					Next[i].onClick.AddListener(NextPage);
					Next[i].onClick.AddListener(uiButtonClicked);
				}
			}
		}
		if (Prev != null)
		{
			for (int i = 0; i < Prev.Count; i++)
			{
				if (Prev[i] != null)
				{
					Prev[i].onClick.AddListener(PrevPage);
					Prev[i].onClick.AddListener(uiButtonClicked);
				}
			}
		}
		if (startButton != null)
		{
			startButton.onClick.AddListener(OpenEndlessMode);
			startButton.onClick.AddListener(uiButtonClicked);
		}
		if (openShopButton != null)
		{
			openShopButton.onClick.AddListener(uiButtonClicked);
			openShopButton.onClick.AddListener(OpenShop);
		}
		if (LevelSelectionButton != null)
		{
			LevelSelectionButton.onClick.AddListener(OpenLevelSelection);
			LevelSelectionButton.onClick.AddListener(uiButtonClicked);
		}
		if(adsButtons != null){
			adsButtons.onClick.AddListener(watchCoinVideo);
			adsButtons.onClick.AddListener(uiButtonClicked);
		}

		// Only the screen is checked here, so assigning ReviveScreen also requires both revive
		// buttons to be assigned.
		if (ReviveScreen != null)
		{
			confirmReviveButton.onClick.AddListener(watchReviveVideo);
			cancelReviveButton.onClick.AddListener(cancelReviveOption);

			confirmReviveButton.onClick.AddListener(uiButtonClicked);
			cancelReviveButton.onClick.AddListener(uiButtonClicked);
		}

		// Only the screen is checked here, so both coin-revive buttons must be assigned whenever
		// coinsReviveScreen is.
		if(coinsReviveScreen != null){
			cancelCoinsReviveButton.onClick.AddListener(cancelCoinsRevive);
			confirmCoinsReviveButton.onClick.AddListener(confirmCoinsRevive);

			cancelCoinsReviveButton.onClick.AddListener(uiButtonClicked);
			confirmCoinsReviveButton.onClick.AddListener(uiButtonClicked);
		}

		if (shopExitButton != null)
		{
			shopExitButton.onClick.AddListener(openMainMenu);
			shopExitButton.onClick.AddListener(uiButtonClicked);
		}
		if(shieldButton != null){
			shieldButton.onClick.AddListener(Start_Shield);
			shieldButton.onClick.AddListener(uiButtonClicked);
		}
			
		// Both buttons are needed because each handler writes to both of them.
		if (TiltOption && TouchOption)
		{
			TouchOption.onClick.AddListener(Switch_To_Touch);
			TiltOption.onClick.AddListener(Switch_To_Tilt);

			TouchOption.onClick.AddListener(uiButtonClicked);
			TiltOption.onClick.AddListener(uiButtonClicked);
		}
		if(restartButtons != null){
			for (int i = 0; i < restartButtons.Length;i++){
				if(restartButtons[i] != null){
					restartButtons[i].onClick.AddListener(Restart_Game);
					restartButtons[i].onClick.AddListener(uiButtonClicked);
				}
			}
		}
		if (PauseButton)
		{
			PauseButton.onClick.AddListener(PauseGame);
			PauseButton.onClick.AddListener(uiButtonClicked);
		}
		if (ResumeButton)
		{
			ResumeButton.onClick.AddListener(ResumeGame);
			ResumeButton.onClick.AddListener(uiButtonClicked);
		}
		if(mainMenuButtons != null){
			for(int i =0 ; i < mainMenuButtons.Length;i++){
				mainMenuButtons[i].onClick.AddListener(backToMainMenu);
				mainMenuButtons[i].onClick.AddListener(uiButtonClicked);
			}
		}

		if (closeNoShieldsScreen != null)
		{
			closeNoShieldsScreen.onClick.AddListener(closeNoShieldScreen);
			closeNoShieldsScreen.onClick.AddListener(uiButtonClicked);
		}

		if (videoOfferConfirmButton != null)
		{
			videoOfferConfirmButton.onClick.AddListener(confirmVideoOffer);
			videoOfferConfirmButton.onClick.AddListener(uiButtonClicked);
		}

		if (videoOfferCancelButton != null)
		{
			videoOfferCancelButton.onClick.AddListener(cancelVideoOffer);
			videoOfferCancelButton.onClick.AddListener(uiButtonClicked);
		}


		// The icons start out matching the stored sound and music flags.
		if (musicButtom != null && soundButton != null)
		{
			musicButtom.onClick.AddListener(updateMusicSetting);
			musicButtom.onClick.AddListener(uiButtonClicked);
			soundButton.onClick.AddListener(updateSoundSetting);
			soundButton.onClick.AddListener(uiButtonClicked);
			// initialize the music and sound settings
			soundOnImage.gameObject.SetActive(saveData.Instance.mData.sound);
			soundOffImage.gameObject.SetActive(!saveData.Instance.mData.sound);

			musicOnImage.gameObject.SetActive(saveData.Instance.mData.music);
			musicOffImage.gameObject.SetActive(!saveData.Instance.mData.music);
		}

		// Runs once all listeners are in place, so the texts show the saved values as soon as the
		// scene starts.
		RefershAllUI();
	}

	public void uiButtonClicked(){
		audioManager.Instance.playButtonSound();
	}

	/// <summary>
	/// The flag is read and negated before audioManager.UpdateSoundSetting is called; for example,
	/// if sound was true when clicked, the off icon is shown.
	/// </summary>
	public void updateSoundSetting(){
		soundOnImage.gameObject.SetActive(!saveData.Instance.mData.sound);
		soundOffImage.gameObject.SetActive(saveData.Instance.mData.sound);
		audioManager.Instance.UpdateSoundSetting();
	}

	/// <summary>
	/// Uses the same pattern as updateSoundSetting: icons come from the negated music flag, read
	/// before UpdateMusicSetting is called.
	/// </summary>
	public void updateMusicSetting(){
		musicOnImage.gameObject.SetActive(!saveData.Instance.mData.music);
		musicOffImage.gameObject.SetActive(saveData.Instance.mData.music);
		audioManager.Instance.UpdateMusicSetting();
	}

	/// <summary>
	/// Looks for the level whose Stage_Number is one above the current one; for example, current
	/// stage 4 selects the level numbered 5. If none matches, CurrentLevel is unchanged and Play
	/// starts the same level again.
	/// </summary>
	void Load_NextLevel(){
		for(int i =0 ;i<GameManager.instance.Levels.Count;i++){
			if(GameManager.instance.Levels[i].Stage_Number == (GameManager.instance.CurrentLevel.Stage_Number+1)){
				GameManager.instance.CurrentLevel = GameManager.instance.Levels[i];
				break;
			}
		}
		Play();
	}

	/// <summary>
	/// CurrentLevel must be set here because its Stage_Number names the start event; after counting
	/// the game and logging the event, the end screen is hidden and Gameplay is loaded.
	/// </summary>
	public void Play(){
		GameManager.instance.increasePlayedGames();

		dataAnalysis.instance.setLevel_StartEvent("Level "+GameManager.instance.CurrentLevel.Stage_Number.ToString());


		if(endScreen != null)
		{
			endScreen.SetActive(false);
		}

		LevelSelector.Instance.LoadLevel("Gameplay");
	}

	/// <summary>
	/// Marks the basic tutorial as finished and saves right away, so it counts as done even if the
	/// player closes it on the first page. The shop and ad buttons stay disabled while it is open.
	/// </summary>
	void startTutorial()
	{
		StartTutorial.gameObject.SetActive(false);
		pageindex = 0;
		saveData.Instance.mData.finishedBasicTutorial = true;
		saveData.Instance.saveLocal();

		if(openShopButton != null){
			openShopButton.interactable = false;
		}
		if(adsButtons != null){
			adsButtons.interactable = false;
		}

		saveData.Instance.CurrentScreen = Tutorial[0].name;
		Tutorial[0].SetActive(true);
		dataAnalysis.instance.startedTutorial();
	}

	/// <summary>
	/// The page is hidden before pageindex changes, so one page stays visible as long as the new
	/// index is inside Tutorial; PrevPage does the same thing stepping back.
	/// </summary>
	void NextPage()
	{
		Tutorial[pageindex].SetActive(false);
		pageindex += 1;
		saveData.Instance.CurrentScreen = Tutorial[pageindex].name;
		Tutorial[pageindex].SetActive(true);

	}
	void PrevPage()
	{
		Tutorial[pageindex].SetActive(false);
		pageindex -= 1;
		saveData.Instance.CurrentScreen = Tutorial[pageindex].name;
		Tutorial[pageindex].SetActive(true);
	}

	/// <summary>
	/// Makes the reward-ad button clickable only when showAds reports that a reward video is
	/// available.
	/// </summary>
	public void updateRewardAdsButton(){
		if(adsButtons != null){
			adsButtons.interactable = showAds.Instance.rewardVideoStatus();
		}
	}

	/// <summary>
	/// Hides every page, not only the current one. It re-enables the shop button, sets the ad
	/// button from showAds only if showAds exists, and reports the page the player had reached.
	/// </summary>
	public void CloseTutorial()
	{
		for (int i = 0;i<Tutorial.Count;i++)
		{
			Tutorial[i].SetActive(false);
		}
		if(openShopButton != null){
			openShopButton.interactable = true;
		}
		if(adsButtons != null && showAds.Instance != null){
			adsButtons.interactable = showAds.Instance.rewardVideoStatus();
		}
		// workaround to ensure the main menu will display the timer
		saveData.Instance.CurrentScreen = null;

		StartTutorial.gameObject.SetActive(true);
		dataAnalysis.instance.closedTutorial(pageindex);

	}
	/// <summary>
	/// Saves TOUCH in the in-memory data and disables the touch button, so only the tilt option
	/// stays clickable; blue marks the selected one.
	/// </summary>
	void Switch_To_Touch()
	{
		saveData.Instance.mData.controlType = (int)saveData.control.TOUCH;
		TouchOption.enabled = false;
		TiltOption.enabled = true;

		TiltOption.image.sprite = OrangeButton;
		TouchOption.image.sprite = BlueButton;
	}

	void Switch_To_Tilt()
	{
		saveData.Instance.mData.controlType = (int)saveData.control.TILT;

		TiltOption.image.sprite = BlueButton;
		TouchOption.image.sprite = OrangeButton;

		TouchOption.enabled = true;
		TiltOption.enabled = false;
	}

	/// <summary>
	/// Declining a paid revive ends the level through LevelManager.
	/// </summary>
	public void cancelCoinsRevive(){
		coinsReviveScreen.SetActive(false);
		saveData.Instance.CurrentScreen = null;
		LevelManager.instance.endLevel();
	}
	/// <summary>
	/// Charges the current revive price, revives the ball and brings back the shield and pause
	/// buttons. The price is logged before it is raised, so analytics records what was paid; for
	/// example, price 100 with increase 50 charges 100 now and 150 next time.
	/// </summary>
	public void confirmCoinsRevive(){
		GameManager.instance.decreaseCoins(saveData.Instance.mData.revivePrice);
		GameManager.instance.ReviveBall();
		shieldButton.gameObject.SetActive(true);
		PauseButton.gameObject.SetActive(true);

		string currentScreen;

		// A null CurrentLevel means endless mode, as set by OpenEndlessMode.
		if(GameManager.instance.CurrentLevel != null){
			currentScreen = "level "+GameManager.instance.CurrentLevel.Stage_Number;
		}else {
			currentScreen = "Endless_mode";
		}

		coinsReviveScreen.SetActive(false);
		dataAnalysis.instance.coinsRevive(saveData.Instance.mData.revivePrice,currentScreen);
		saveData.Instance.mData.revivePrice += saveData.Instance.mData.reviveIncrease;
		saveData.Instance.CurrentScreen = null;

	}

	/// <summary>
	/// Declining the video revive closes the screen and ends the level through LevelManager.
	/// </summary>
	public void cancelReviveOption(){
		ReviveScreen.SetActive(false);
		saveData.Instance.CurrentScreen = null;
		LevelManager.instance.endLevel();

	}
	/// <summary>
	/// Buys only when TotalCoins covers inlevelShieldPrice. It closes the shortage prompt, resumes,
	/// starts the shield and then deducts the price. Otherwise it swaps to the not-enough-money
	/// screen, and closing that screen in Gameplay resumes the game through closeNoShieldScreen.
	/// </summary>
	public void buyShield(){
		if(saveData.Instance.mData.TotalCoins >= saveData.Instance.mData.inlevelShieldPrice){
			Debug.Log("buy shield 1");
			string currentScreen = "endless_mode";
			if(GameManager.instance.CurrentLevel != null){
				currentScreen = "level"+GameManager.instance.CurrentLevel.Stage_Number;
			}
			GameManager.instance.buyShield(1,currentScreen);

			noEnoughShieldsScreen.SetActive(false);
			saveData.Instance.CurrentScreen = null;
			ResumeGame();
			Start_Shield();
			GameManager.instance.decreaseCoins(saveData.Instance.mData.inlevelShieldPrice);
		}else {
			noEnoughShieldsScreen.SetActive(false);
			noEnoughMoneyScreen.SetActive(true);
			saveData.Instance.CurrentScreen = noEnoughMoneyScreen.name;
			Debug.Log("no coins to buy shield");
		}
	}

	/// <summary>
	/// In mode 1, shows the absolute vertical gap between the last obstacle and the ball, with each
	/// position cut to an int before subtracting; for example, obstacle at 120.7 and ball at 30.2
	/// give 120 - 30 = 90. Other modes show a score of 0.
	/// </summary>
	public void SetScoreText()
	{
		if (GameManager.instance.GameMode == 1)
		{
			if (LevelManager.instance.LastObstacle != null)
			{
				int height = (int)LevelManager.instance.LastObstacle.transform.position.y - (int)Ball.Instance.transform.position.y;
				if(height < 0){
					height =height * -1;
				}
				scoreText.text = "持有金币: " + height;
			}
		}
		else
		{
			if (scoreText != null)
			{
				scoreText.text = "得分： "+ 0;
			}
		}
	}
	/// <summary>
	/// Returns the highest Stage_Number in Levels and never less than 1, so an empty list gives 1.
	/// </summary>
	int GetMaxLevel()
	{
		int maxLevel = 1;
		for (int i = 0; i < GameManager.instance.Levels.Count; i++)
		{
			if(maxLevel < GameManager.instance.Levels[i].Stage_Number)
			{
				maxLevel = GameManager.instance.Levels[i].Stage_Number;
			}
		}
		return maxLevel;
	}

	/// <summary>
	/// Hides the pause and shield buttons, sets the result text for the game mode, then shows the
	/// end screen with the coins collected, logs completion, counts the result and saves.
	/// </summary>
	public void endLevel()
	{
		PauseButton.gameObject.SetActive(false);
		shieldButton.gameObject.SetActive(false);

		if (GameManager.instance.GameMode == 0)
		{
			gameOverText.text = " 游戏结束\n 你的分数是 ： " + saveData.Instance.currentScore;

			// Compares against the stored record before update_Highscore is called, so a new best
			// score is still detected.
			if (saveData.Instance.mData.highScore < saveData.Instance.currentScore)
			{
				gameOverText.text = " 游戏结束\n 新高分： " + saveData.Instance.currentScore;

			}
			GameManager.instance.update_Highscore();

			NextLevel.gameObject.SetActive(false);
		}
		else
		{
			if (Ball.Instance.win)
			{
				int maxLevel = GetMaxLevel();
				// For example, with levels numbered 1 to 10, winning stage 10 hides NextLevel and
				// winning stage 7 shows it.
				if(GameManager.instance.CurrentLevel.Stage_Number == maxLevel){
					NextLevel.gameObject.SetActive(false);
				}else{
					NextLevel.gameObject.SetActive(true);
				}

				gameOverText.text = " 你赢了 \n";
				GameManager.instance.Unlock_Next_Level();
			}
			else
			{
				NextLevel.gameObject.SetActive(false);
				gameOverText.text = " 你输了 \n";
			}
		}
		EndScreenCoinsText.text = "收集硬币： " + saveData.Instance.currentCoins;
		endScreen.SetActive(true);
		saveData.Instance.CurrentScreen = endScreen.name;

		// Level runs are logged as "Level N" and counted as a win or a loss; endless runs are
		// logged as "Endless_Mode" and always add to totalLostGames.
		if (GameManager.instance.CurrentLevel)
		{
			dataAnalysis.instance.setLevel_CompletedEvent("Level "+GameManager.instance.CurrentLevel.Stage_Number.ToString(),Ball.Instance.win,saveData.Instance.currentCoins);

			if(Ball.Instance.win){
				saveData.Instance.mData.totalWonGames++;
			}else {
				saveData.Instance.mData.totalLostGames+=1;
			}

		}
		else {
			dataAnalysis.instance.setLevel_CompletedEvent("Endless_Mode",Ball.Instance.win,saveData.Instance.currentCoins);
			saveData.Instance.mData.totalLostGames+=1;
		}

		saveData.Instance.saveLocal();
	}

	/// <summary>
	/// With at least one shield, starts Ball's 5-second ShieldCountdown coroutine on this
	/// component, passing it the shield button. It then hides the button and records the use under
	/// the current screen label. With none, it pauses through shieldPauseGame and offers to buy one
	/// at the current in-level price.
	/// </summary>
	void Start_Shield()
	{
		if (saveData.Instance.mData.totalShields >= 1)
		{
			StartCoroutine(Ball.Instance.ShieldCountdown(5f,shieldButton));
			shieldButton.gameObject.SetActive(false);

			string currentScreen = "endless_mode";
			if(GameManager.instance.CurrentLevel != null){
				currentScreen = "level"+GameManager.instance.CurrentLevel.Stage_Number;
			}
			GameManager.instance.useShield(currentScreen);

		}else{
			shieldPauseGame();
			noEnoughShieldsText.text ="盾牌不够，您是否想购买1个盾牌 "+saveData.Instance.mData.inlevelShieldPrice+" 硬币 ？";
			noEnoughShieldsScreen.SetActive(true);
			saveData.Instance.CurrentScreen = noEnoughShieldsScreen.name;
		}
	}

	/// <summary>
	/// Closing the shortage prompt without buying resumes play.
	/// </summary>
	public void closeNoShieldScreen(){
		noEnoughShieldsScreen.SetActive(false);
		saveData.Instance.CurrentScreen = null;
		ResumeGame();
	}

	/// <summary>
	/// Reward video numbers passed to showAds: 2 for revive, 1 for coins, and 3 to 6 for video
	/// offers.
	/// </summary>
	public void watchReviveVideo()
	{
		showRewardVideo(2);
	}

	public void watchCoinVideo(){
		showRewardVideo(1);
	}


	/// <summary>
	/// Hides the end screen, if there is one, before loading the level-selection scene.
	/// </summary>
	public void OpenLevelSelection()
	{
		if(endScreen != null)
		{
			endScreen.SetActive(false);
		}
		LevelSelector.Instance.LoadLevel("LevelSelection");

	}

	/// <summary>
	/// Endless mode is GameMode 0 with a null CurrentLevel; other methods check CurrentLevel for
	/// null to tell endless runs from levels.
	/// </summary>
	public void OpenEndlessMode()
	{
		GameManager.instance.GameMode = 0;
		GameManager.instance.CurrentLevel = null;
		GameManager.instance.increasePlayedGames();
		saveData.Instance.mData.endlessPlayedGames++;

		dataAnalysis.instance.setLevel_StartEvent("Endless_Mode");

		saveData.Instance.CurrentScreen = null;

		LevelSelector.Instance.LoadLevel("Gameplay");
	}

	/// <summary>
	/// Loads the main menu; CurrentScreen is cleared only when an end screen exists here.
	/// </summary>
	public void openMainMenu()
	{
		if(endScreen != null)
		{
			endScreen.SetActive(false);
			saveData.Instance.CurrentScreen = null; // needed to fix an error with the next revive video
		}
		LevelSelector.Instance.LoadLevel("MainMenu");
	}

	/// <summary>
	/// The visit counter changes only in memory here; it is written out at the next saveLocal call.
	/// </summary>
	public void OpenShop()
	{
		saveData.Instance.mData.shopVisits++;

		LevelSelector.Instance.LoadLevel("Shop");
	}

	/// <summary>
	/// Each update method checks its own text fields for null, so this can run in any scene.
	/// </summary>
	public void RefershAllUI()
	{
		UpdateCoinUI();
		updateHighScoreUI();
		updateScoreUI();

		if(coinsRewardValueText != null){
			coinsRewardValueText.text = "观看有关的奖励视频 "+saveData.Instance.mData.rewardCoinsValue +" 硬币";
		}


	}

	/// <summary>
	/// Clears CurrentScreen before asking showAds to play the numbered reward video.
	/// </summary>
	public void showRewardVideo(int videoNumber)
	{
		saveData.Instance.CurrentScreen = null; // onResume / onShow is triggered twice upon ad completion
		showAds.Instance.showRewardAd(videoNumber);
	}

	/// <summary>
	/// A null item skips the offer and ends the level directly. The four known names set
	/// videoOfferNumber, the image and the text; any other name keeps their previous values, but
	/// the offer screen still replaces the end screen.
	/// </summary>
	public void showVideoOffer(string itemName){
		if(itemName == null){
			endLevel();
			return;
		}

		if(itemName == "doubleCoins"){
			videoOfferNumber = 3;
			videoOfferImage.sprite = coinsIcon;
			videoOfferText.text = "观看视频以将您当前收集的硬币加倍？";

		}else if(itemName == "uriel"){
			videoOfferNumber = 4;
			getVideoOfferCharacterImage("uriel");
			videoOfferText.text = "观看视频以解锁"+getCharacterNamebyId(itemName)+"？";
		}else if(itemName == "tlaloc"){
			videoOfferNumber = 5;
			getVideoOfferCharacterImage("tlaloc");
			videoOfferText.text = "观看视频以解锁"+getCharacterNamebyId(itemName)+"？";
		}else if(itemName == "pelor"){
			videoOfferNumber = 6;
			getVideoOfferCharacterImage("pelor");
			videoOfferText.text = "观看视频以解锁"+getCharacterNamebyId(itemName)+"？";
		}

		endScreen.SetActive(false);
		saveData.Instance.CurrentScreen = videoOfferScreen.name;
		videoOfferScreen.SetActive(true);
	}

	/// <summary>
	/// Matches ids without regard to case and falls back to the id itself when no saved character
	/// matches.
	/// </summary>
	public string getCharacterNamebyId(string characterId){

		for(int i = 0; i<saveData.Instance.mData.characters.Count;i++){

			if(saveData.Instance.mData.characters[i].characterID.ToLower() == characterId.ToLower()){
				return saveData.Instance.mData.characters[i].characterName;
			}
		}

		return characterId;
	}

	/// <summary>
	/// Checks only characters at indices 1 to 3 and compares the lower-cased Planet_Name with the
	/// argument as given, so the argument must already be lowercase. If nothing matches, the image
	/// keeps its previous sprite.
	/// </summary>
	public void getVideoOfferCharacterImage(string characterName){
		for(int i =1;i<=3;i++){
			if(GameManager.instance.characters[i].Planet_Name.ToLower() == characterName){
				videoOfferImage.sprite = GameManager.instance.characters[i].Planet_Sprite;
				break;
			}
		}
	}

	/// <summary>
	/// Plays the video chosen by the last showVideoOffer call.
	/// </summary>
	public void confirmVideoOffer(){
		saveData.Instance.CurrentScreen = null;
		showRewardVideo(videoOfferNumber);
	}

	/// <summary>
	/// Declining the offer goes straight to endLevel, which replaces the offer with the end screen.
	/// </summary>
	public void cancelVideoOffer(){
		videoOfferScreen.SetActive(false);
		saveData.Instance.CurrentScreen = null;
		endLevel();
	}

	/// <summary>
	/// TotalCoinsText shows the saved total, while CurrentCoinsText shows the coins collected in
	/// this run.
	/// </summary>
	public void UpdateCoinUI()
	{
		if (TotalCoinsText != null)
		{
			TotalCoinsText.text = "" + saveData.Instance.mData.TotalCoins;

		}
		if(CurrentCoinsText != null){
			CurrentCoinsText.text = "" + saveData.Instance.currentCoins;

		}
	}

	/// <summary>
	/// In mode 1, the text changes only while LastObstacle is active and Ball.Push is true;
	/// otherwise the previous text stays. The distance is cut to ints as in SetScoreText.
	/// </summary>
	public void updateScoreUI()
	{
		if (GameManager.instance.GameMode == 1)
		{
			if (LevelManager.instance.LastObstacle != null && LevelManager.instance.LastObstacle.activeSelf && Ball.Instance.Push == true)
			{
				int height = (int)LevelManager.instance.LastObstacle.transform.position.y - (int)Ball.Instance.transform.position.y;
				if (height < 0) {
					height = height * -1;
				}
				scoreText.text = "剩余的： " + height;
			}
		}
		else
		{

			if (scoreText != null)
			{
				scoreText.text = "得分： "+ saveData.Instance.currentScore;


			}
		}
	}

	public void updateHighScoreUI(){
		if(highScoreText != null){
			highScoreText.text = "高分： "+saveData.Instance.mData.highScore;
		}
	}

	public void closeUnlockedItScreen(){
		saveData.Instance.CurrentScreen = null;// (needed as a workaround)
		unlockedItScreen.SetActive(false);
	}

	/// <summary>
	/// In Gameplay this screen comes from buyShield, so closing it also closes the shield prompt
	/// and resumes play; elsewhere it only hides the screen.
	/// </summary>
	public void closeNoEnoughCoinScreen(){
		if(SceneManager.GetActiveScene().name == "Gameplay"){
			saveData.Instance.CurrentScreen = null;// (needed as a workaround)
			noEnoughMoneyScreen.SetActive(false);
			closeNoShieldScreen();
		}else {
			saveData.Instance.CurrentScreen = null;// (needed as a workaround)
			noEnoughMoneyScreen.SetActive(false);
		}
	}

	public void closeWantToBuyScreen(){
		saveData.Instance.CurrentScreen = null;// (needed as a workaround)
		wantToBuyScreen.SetActive(false);
	}

	public void showUnlcokedScreen(string info){
		if(unlockedItScreen != null){	
			unlockedItText.text = info;
			saveData.Instance.CurrentScreen = unlockedItScreen.name;
			unlockedItScreen.SetActive(true);
		}
	}

	/// <summary>
	/// Removes earlier listeners so the confirm button runs only this ShopManager's finishBuying.
	/// The click sound plays once when the screen opens, because the button no longer has a sound
	/// listener.
	/// </summary>
	public void showWantToBuyScreen(string info, ShopManager myShopManager) {
		if (wantToBuyScreen != null) {
			wantToBuyButton.onClick.RemoveAllListeners ();
			uiButtonClicked ();
			wantToBuyButton.onClick.AddListener (myShopManager.finishBuying);
			wantToBuyText.text = info;
			saveData.Instance.CurrentScreen = wantToBuyScreen.name;
			wantToBuyScreen.SetActive (true);
		}
	}

	/// <summary>
	/// Does nothing in scenes that have no money screen assigned.
	/// </summary>
	public void showNoEnoughMoneyScreen(){
		if(noEnoughMoneyScreen != null){
			saveData.Instance.CurrentScreen = noEnoughMoneyScreen.name;
			noEnoughMoneyScreen.SetActive(true);
		}
	}


	/// <summary>
	/// Clears the pause flag and hides the banner, logs the restart under the level or endless
	/// label, counts another game and reloads Gameplay.
	/// </summary>
	public void Restart_Game()
	{
		gameIsPaused = false;
		showAds.Instance.showBannerAd(false);
		if (GameManager.instance.CurrentLevel)
		{
			dataAnalysis.instance.setLevel_RestartEvent("Level "+GameManager.instance.CurrentLevel.Stage_Number.ToString());

		}
		else {
			dataAnalysis.instance.setLevel_RestartEvent("Endless_Mode");
		}

		GameManager.instance.increasePlayedGames();
		endScreen.SetActive(false);

		LevelSelector.Instance.LoadLevel("Gameplay");
	}

	/// <summary>
	/// Sets Ball.cont_after_pause, brings back the pause and shield buttons, and hides the pause
	/// screen and banner.
	/// </summary>
	public void ResumeGame()
	{
		gameIsPaused = false;
		Ball.Instance.cont_after_pause = true;
		showAds.Instance.showBannerAd(false);
		PauseButton.gameObject.SetActive(true);
		pauseScreen.SetActive(false);
		shieldButton.gameObject.SetActive(true);
		saveData.Instance.CurrentScreen = null;
	}
	/// <summary>
	/// Colours the control buttons from the saved control type, so the pause screen shows the
	/// current choice in blue.
	/// </summary>
	public void PauseGame()
	{
		gameIsPaused = true;
		shieldButton.gameObject.SetActive(false);
		if (saveData.Instance.mData.controlType == (int)saveData.control.TOUCH)// touch is enabled
		{
			TiltOption.image.sprite = OrangeButton;
			TouchOption.image.sprite = BlueButton;

		}
		else
		{
			TiltOption.image.sprite = BlueButton;
            
			TouchOption.image.sprite = OrangeButton;
		}
		PauseButton.gameObject.SetActive(false);
		pauseScreen.SetActive(true);
		saveData.Instance.CurrentScreen = pauseScreen.name;
		showAds.Instance.showBannerAd(true);
	}

	/// <summary>
	/// Endless runs return to the main menu and level runs return to level selection.
	/// </summary>
	public void backToMainMenu()
	{
		gameIsPaused = false;
		showAds.Instance.showBannerAd(false);
		if (GameManager.instance.GameMode == 0)
		{
			LevelSelector.Instance.LoadLevel("MainMenu");
		}
		else
		{
			LevelSelector.Instance.LoadLevel("LevelSelection");
		}
	}

	/// <summary>
	/// Works like PauseGame but shows no pause screen and leaves CurrentScreen to the caller, which
	/// opens the shield prompt.
	/// </summary>
	public void shieldPauseGame(){
		gameIsPaused = true;
		shieldButton.gameObject.SetActive(false);
		PauseButton.gameObject.SetActive(false);
		showAds.Instance.showBannerAd(true);
	}
}
