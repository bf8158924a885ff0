/*
 * Drives the room screen HUD: the level and skill labels, the experience gauges, the coin count,
 * the menu buttons, the badges and the friend-life countdown. Widgets register into the uiLabels
 * and uiPrressBars arrays through the static setters, indexed by the enums. Static members reach
 * the scene object through the lazily cached Instance. Init reads character, item and common save
 * data, fills every widget, restarts the life-timer coroutine, and triggers tutorial pop-ups and
 * the tutorial skit when needed. OnInitFnished then makes the ad and review calls. The class also
 * opens the owned-item window, toggles the reset button, opens the rubbish-generation confirm
 * window and applies sound mute.
 */
using UnityEngine;
using System.Collections;

public class RoomUIManager : GameUIManager
{


    /// <summary>
    /// Replaces the level or skill number when no next level exists to fill a gauge toward.
    /// </summary>
    private const string levelMax = "MAX";

    /// <summary>
    /// In each enum, None comes last, so its value equals the count of real entries and sizes the
    /// matching array below.
    /// </summary>
    public enum UILabels
    {
        Level = 0,
        Coin = 1,
        Creativity = 2,
        Physical = 3,
        Politic = 4,
        Smart = 5,
        Social = 6,
        FriendTimer = 7,
        None = 8,
    }


    public enum UIMenuButtons
    {
        Shop = 0,
        Note = 1,
        Help = 2,
        MoreGames = 3,
        Coin = 4,
        Share = 5,
        Sound = 6,
        GenerateRubbish = 7,
        Friend = 8,
        None = 9,
    }

    public enum UIProgressBars
    {
        Level = 0,
        Creativity = 1,
        Physical = 2,
        Politic = 3,
        Smart = 4,
        Social = 5,
        None = 6,
    }

    public GameObject ownItemWindow;
    public GameObject resetButton;
    public GameObject newItemIcon;
    public GameObject buyableItemIcon;
    public UIButton shopButton;

    public GameObject confirmWindow;
    public GameObject finishedWindow;
    public GameObject badFriendLifeBar;
    public GameObject friendComingIcon;
    /// <summary>
    /// Handle of the running SetFriendTimer coroutine, kept so that Init and OnDisable can stop
    /// that exact instance.
    /// </summary>
    private IEnumerator lifeTimer;
    /// <summary>
    /// Cleared in OnDisable so that the countdown loop exits at its next check.
    /// </summary>
    private bool isRunningTimer;
    
    public GameObject x2BadgeIcon;

    /// <summary>
    /// The arrays hold 8 labels, 6 bars and 9 buttons. Registering the None value itself would
    /// index past the end.
    /// </summary>
    public UILabel[] uiLabels = new UILabel[(int)UILabels.None];
    public UIProgressBar[] uiPrressBars = new UIProgressBar[(int)UIProgressBars.None];
    public UIButton[] uiButtons = new UIButton[(int)UIMenuButtons.None];
    
    protected static RoomUIManager instance = null;

    /// <summary>
    /// Lazily finds and caches the scene instance. If none exists it logs an error and returns
    /// null, and every static setter then fails on use.
    /// </summary>
    public static RoomUIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (RoomUIManager)FindObjectOfType(typeof(RoomUIManager));
                if (instance == null)
                {
                    Debug.LogError("RoomUIManager Instance Error");
                }
            }
            return instance;
        }
    }

    public override void Init()
    {
        // The current state ID is what the HUD shows as the character's level.
        int level = SaveDataManager.CharacterData.GetCurrentStateID();
        int creativityLevel = SaveDataManager.CharacterData.GetCreativityLevel();
        int physicalLevel = SaveDataManager.CharacterData.GetPhysicalLevel();
        int politicLevel = SaveDataManager.CharacterData.GetPoliticLevel();
        int smartLevel = SaveDataManager.CharacterData.GetSmartLevel();
        int socialLevel = SaveDataManager.CharacterData.GetSocialLevel();
        int[] currentExps = SaveDataManager.CharacterData.GetCurrentExps();
        int coin = SaveDataManager.CharacterData.GetCurrentCoins();

        SetLevel(level);
        SetCoin(coin);
        SetCreativityLevel(creativityLevel);
        SetPhysicalLevel(physicalLevel);
        SetPoliticLevel(politicLevel);
        SetSmartLevel(smartLevel);
        SetSocialLevel(socialLevel);
        // This must run after SetLevel and the skill-level setters. The gauge setters overwrite
        // those labels with MAX when there is no next level, and running them earlier would let
        // the number replace MAX.
        SetCurrentExpGauges(currentExps);		// 現在のExpを更新
        SetResetButton();
        SetNewItemBadge();
        ShowBuyableItemBadge();
        SetFriendButton();
        // Stops any countdown left from an earlier Init before starting a new one, so repeated
        // Init calls keep a single timer running.
        if (lifeTimer != null)
            StopCoroutine(lifeTimer);


        lifeTimer = SetFriendTimer();
        StartCoroutine(lifeTimer);


        TutorialWindowUIManager.Instance.ShowBuyableItemPopUp();
        TutorialWindowUIManager.Instance.ShowSettableItemPopUp();

        
        // The skit coroutine is started on this component, so deactivating this object also stops
        // the skit.
        if (!SaveDataManager.SkitData.GetTutorialSkitFinished())
            StartCoroutine(SkitManager.Instance.PlayTutorialSkit());
  
        if (level >= FriendManager.FriendComingLv) {
            TutorialWindowUIManager.Instance.ShowFriendUnlocked();
		}
		
		// SNSシェア不具合対策
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
            SetShopButtonActive(false);


		// The x2 badge is shown once the game has been cleared at least once, and hidden while the
		// cleared count is 0.
		int clearedCount = SaveDataManager.CharacterData.GetClearedCount();
		if (clearedCount > 0)
			NGUITools.SetActive(x2BadgeIcon, true);
		else
			NGUITools.SetActive(x2BadgeIcon, false);

		OnInitFnished();
    }

    public override bool GetInitFinished()
    {
        return onInitFinished;
    }

    protected override void OnInitFnished()
    {
        onInitFinished = true;
        // An interstitial only runs once the tutorial is done and the game is in the Room state;
        // the icon ad and review prompt run on every init.
        if (SaveDataManager.CommonData.GetTutorialFinished() && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room) {
            AdManager.Instance.ShowInterstitial();
        }
        AdManager.Instance.ShowIconAd();
        AdManager.Instance.HideBottomIcon();
        AskForReview.PopupAskForRevew();

        Debug.Log("Initialized RoomUIManager");
    }

    /// <summary>
    /// Applies the saved mute flag at startup. When unmuted, SoundOn decides whether room BGM
    /// starts, based on the current game state.
    /// </summary>
    void Start()
    {
        bool mute = SaveDataManager.CommonData.GetSoundMute();

        if (mute) {
            SoundManager.Instance.volume.Mute = true;
        }
        else {
            SoundOn();
        }
        SetNewItemBadge();
    }


    /// <summary>
    /// Called from RoomUIRegister.Awake. It goes through Instance, so this manager must be findable
    /// in the scene at that point.
    /// </summary>
    public static void SetUILabel(UILabels ui, UILabel label)
    {
        Instance.uiLabels[(int)ui] = label;
    }

    public static void SetUIProgressBar(UIProgressBars ui, UIProgressBar bar)
    {
        Instance.uiPrressBars[(int)ui] = bar;
    }

    /// <summary>
    /// Writes the bare number. SetBasicExpGauge later replaces it with MAX when the current state
    /// has no child state.
    /// </summary>
    public static void SetLevel(int level)
    {
        Instance.uiLabels[(int)UILabels.Level].text = level.ToString();
    }

    /// <summary>
    /// An instance method that still writes through Instance, so it updates the scene object
    /// whichever reference it is called on.
    /// </summary>
    public void SetCoin(int coin)
    {
        Instance.uiLabels[(int)UILabels.Coin].text = coin.ToString();

    }

    /// <summary>
    /// Prefixes "Lv ", so level 3 shows "Lv 3". The other skill setters below follow the same
    /// format.
    /// </summary>
    public static void SetCreativityLevel(int level)
    {
        Instance.uiLabels[(int)UILabels.Creativity].text = "Lv " + level.ToString();
    }

    public static void SetPhysicalLevel(int level)
    {
        Instance.uiLabels[(int)UILabels.Physical].text = "Lv " + level.ToString();
    }

    public static void SetPoliticLevel(int level)
    {
        Instance.uiLabels[(int)UILabels.Politic].text = "Lv " + level.ToString();
    }

    public static void SetSmartLevel(int level)
    {
        Instance.uiLabels[(int)UILabels.Smart].text = "Lv " + level.ToString();
    }

    public static void SetSocialLevel(int level)
    {
        Instance.uiLabels[(int)UILabels.Social].text = "Lv " + level.ToString();
    }

    /// <summary>
    /// A coroutine. When life remains, it hides the timer label and ends after one frame. When no
    /// life remains, it counts down from the recovery interval minus the time already passed,
    /// updating an mm:ss label once a second. Afterwards it hides the label and refreshes the
    /// friend button.
    /// </summary>
    public IEnumerator SetFriendTimer()
    {
        int playable = SaveDataManager.CommonData.GetCurrentLife();
        UILabel timeLabel = Instance.uiLabels [(int)UILabels.FriendTimer];

        if (playable > 0)
        {
            NGUITools.SetActive(timeLabel.gameObject, false);
            yield return null;
        }
        else
        {
            float remainTime = MiniGameManager.Instance.TimeForRecoverLife  - MiniGameManager.GetPastTime();

            NGUITools.SetActive(timeLabel.gameObject, true);

            isRunningTimer = true;
            while (remainTime > 0 && isRunningTimer)
            {
                // Example: remainTime 125.4 gives a TimeSpan of 2 minutes 5.4 seconds, shown as
                // "02:05". The next tick at 124.4 shows "02:04".
                System.TimeSpan t = System.TimeSpan.FromSeconds(remainTime);
                timeLabel.text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
                // Subtracts one second per one-second wait. The loop ends when remainTime falls to
                // 0 or below, or when isRunningTimer is cleared.
                remainTime -= 1;
                yield return new WaitForSeconds(1);
            }
            NGUITools.SetActive(timeLabel.gameObject, false);
            // After the countdown ends, this adds any recovered life and re-enables the button,
            // which stays off in the Finished state as Init left it.
            SetFriendButton();
            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
                SetShopButtonActive(false);
        }
    }

    /// <summary>
    /// Clears isRunningTimer and stops the stored coroutine, so no countdown keeps running while
    /// the HUD is inactive.
    /// </summary>
    void OnDisable()
    {
        isRunningTimer = false;
        StopCoroutine(lifeTimer);
        Debug.Log("OnDisable RoomUIManager");
    }

    /// <summary>
    /// The index selects the stat: 0 is the basic level, then 1 creativity, 2 physical, 3 politic,
    /// 4 smart and 5 social. Indices past 5 are ignored. Each gauge setter uses the same index for
    /// currentExps and for the requirement tables.
    /// </summary>
    public static void SetCurrentExpGauges(int[] currentExps)
    {
        for (int i = 0; i < currentExps.Length; i ++)
        {

            switch (i)
            {
                case 0:
                    Instance.SetBasicExpGauge(currentExps, i);
                    break;
                case 1:
                    Instance.SetCreativityExpGauge(currentExps, i);
                    break;
                case 2:
                    Instance.SetPhisicalExpGauge(currentExps, i);
                    break;
                case 3:
                    Instance.SetPoliticExpGauge(currentExps, i);
                    break;
                case 4:
                    Instance.SetSmartExpGauge(currentExps, i);
                    break;
                case 5:
                    Instance.SetSocialExpGauge(currentExps, i);
                    break;
                default:
                    break;
            }

        }
    }

    // Expゲージを足す if Scaleの際にゲージをスケールアップ
    public static void AddExpGauges(int[] currentExps, int[] expValues = null, bool scale = false)
    {
        // Redraws a gauge only when scale is true and expValues holds a positive gain at that
        // index, so with the default arguments nothing changes. Stats 1 to 5 also get a 0.2
        // punch-scale animation, but the basic level gauge does not. expValues must be at least as
        // long as currentExps when scale is true.
        for (int i = 0; i < currentExps.Length; i ++)
        {
            switch (i)
            {
                case 0:
                    if (scale && expValues != null && expValues[i] > 0)
                        Instance.SetBasicExpGauge(currentExps, i);
                    break;
                case 1:
                    if (scale && expValues != null && expValues[i] > 0)
                    {
                        Instance.SetCreativityExpGauge(currentExps, i);
                        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Creativity];
                        Instance.GaugeAnim(bar, 0.2f);
                    }
                    break;
                case 2:
                    if (scale && expValues != null && expValues[i] > 0)
                    {
                        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Physical];
                        Instance.SetPhisicalExpGauge(currentExps, i);
                        Instance.GaugeAnim(bar, 0.2f);
                    }        
                    break;
                case 3:
                    if (scale && expValues != null && expValues[i] > 0)
                    {
                        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Politic];
                        Instance.SetPoliticExpGauge(currentExps, i);
                        Instance.GaugeAnim(bar, 0.2f);                
                    }
                    break;
                case 4:
                    if (scale && expValues != null && expValues[i] > 0)
                    {
                        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Smart];
                        Instance.SetSmartExpGauge(currentExps, i);               
                        Instance.GaugeAnim(bar, 0.2f);
                    }
                    break;
                case 5:
                    if (scale && expValues != null && expValues[i] > 0)
                    {
                        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Social];
                        Instance.SetSocialExpGauge(currentExps, i);
                        Instance.GaugeAnim(bar, 0.2f);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the level gauge by the progress between the current state's required exp and the
    /// required exp of its first child state. Example: the state requires 100, the child requires
    /// 300, and exp is 250, so the value is (250-100)/(300-100) = 0.75. With no child states, the
    /// level label becomes MAX and the bar is full.
    /// </summary>
    private void SetBasicExpGauge(int[] currentExps, int expType)
    {
        State state = CharacterManager.Instance.state;
        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Level];

        if (state.childStates.Count > 0)
        {
            // Temporaly
            int childStateId = state.childStates[0];
            State childState = GameDataManager.CharacterData.GetState(childStateId);

            bar.value = (float)(currentExps[expType] - state.requireExps[expType].GetExp()) / (float)(childState.requireExps[expType].GetExp() - state.requireExps[expType].GetExp());
        }
        else
        {
            Instance.uiLabels[(int)UILabels.Level].text = levelMax;
            bar.value = 1f;
        }
    }

    /// <summary>
    /// Uses expType as the skill ID and reads that skill's levelExps thresholds for the current and
    /// next level. Example: threshold 40 at level 2 and 90 at level 3 with exp 65 gives
    /// (65-40)/(90-40) = 0.5. When no next-level key exists, the label shows MAX and the bar is
    /// full. The current level must exist as a key in levelExps.
    /// </summary>
    private void SetCreativityExpGauge(int[] currentExps, int expType)
    {
        Skill skill = GameDataManager.SkillData.GetSkill(expType);
        int currentLevel = SaveDataManager.CharacterData.GetCreativityLevel();
        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Creativity];
        
        if (skill.levelExps.ContainsKey(currentLevel + 1))
        {
            int currentPointPrevLevel = skill.levelExps[currentLevel].GetExp();
            int nextLevel = skill.levelExps[(currentLevel + 1)].GetExp();
            bar.value = (float)(currentExps[expType] - currentPointPrevLevel) / (float)(nextLevel - currentPointPrevLevel);
        }
        else
        {
            Instance.uiLabels[(int)UILabels.Creativity].text = levelMax;
            bar.value = 1f;
        }
    }

    /// <summary>
    /// Same calculation as SetCreativityExpGauge, reading the saved physical level and writing to
    /// the physical bar and label.
    /// </summary>
    private void SetPhisicalExpGauge(int[] currentExps, int expType)
    {
        Skill skill = GameDataManager.SkillData.GetSkill(expType);
        int currentLevel = SaveDataManager.CharacterData.GetPhysicalLevel();
        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Physical];
        
        if (skill.levelExps.ContainsKey(currentLevel + 1))
        {
            int currentPointPrevLevel = skill.levelExps[currentLevel].GetExp();
            int nextLevel = skill.levelExps[(currentLevel + 1)].GetExp();
            bar.value = (float)(currentExps[expType] - currentPointPrevLevel) / (float)(nextLevel - currentPointPrevLevel);
        }
        else
        {
            Instance.uiLabels[(int)UILabels.Physical].text = levelMax;
            bar.value = 1f;
        }
    }

    /// <summary>
    /// Same calculation as SetCreativityExpGauge, for the politic level, bar and label.
    /// </summary>
    private void SetPoliticExpGauge(int[] currentExps, int expType)
    {
        Skill skill = GameDataManager.SkillData.GetSkill(expType);
        int currentLevel = SaveDataManager.CharacterData.GetPoliticLevel();
        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Politic];
        
        if (skill.levelExps.ContainsKey(currentLevel + 1))
        {
            int currentPointPrevLevel = skill.levelExps[currentLevel].GetExp();
            int nextLevel = skill.levelExps[(currentLevel + 1)].GetExp();
            bar.value = (float)(currentExps[expType] - currentPointPrevLevel) / (float)(nextLevel - currentPointPrevLevel);
        }
        else
        {
            Instance.uiLabels[(int)UILabels.Politic].text = levelMax;
            bar.value = 1f;
        }
    }

    /// <summary>
    /// Same calculation as SetCreativityExpGauge, for the smart level, bar and label.
    /// </summary>
    private void SetSmartExpGauge(int[] currentExps, int expType)
    {
        Skill skill = GameDataManager.SkillData.GetSkill(expType);
        int currentLevel = SaveDataManager.CharacterData.GetSmartLevel();
        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Smart];
        
        if (skill.levelExps.ContainsKey(currentLevel + 1))
        {
            int currentPointPrevLevel = skill.levelExps[currentLevel].GetExp();
            int nextLevel = skill.levelExps[(currentLevel + 1)].GetExp();
            bar.value = (float)(currentExps[expType] - currentPointPrevLevel) / (float)(nextLevel - currentPointPrevLevel);
        }
        else
        {
            Instance.uiLabels[(int)UILabels.Smart].text = levelMax;
            bar.value = 1f;
        }
    }

    /// <summary>
    /// Same calculation as SetCreativityExpGauge, for the social level, bar and label.
    /// </summary>
    private void SetSocialExpGauge(int[] currentExps, int expType)
    {
        Skill skill = GameDataManager.SkillData.GetSkill(expType);
        int currentLevel = SaveDataManager.CharacterData.GetSocialLevel();
        UIProgressBar bar = Instance.uiPrressBars[(int)UIProgressBars.Social];
        
        if (skill.levelExps.ContainsKey(currentLevel + 1))
        {
            int currentPointPrevLevel = skill.levelExps[currentLevel].GetExp();
            int nextLevel = skill.levelExps[(currentLevel + 1)].GetExp();
            bar.value = (float)(currentExps[expType] - currentPointPrevLevel) / (float)(nextLevel - currentPointPrevLevel);
        }
        else
        {
            Instance.uiLabels[(int)UILabels.Social].text = levelMax;
            bar.value = 1f;
        }

    }

    /// <summary>
    /// Punch-scales the bar's foreground widget by the given amount on x and y through iTween. The
    /// bar's value is left unchanged.
    /// </summary>
    public void GaugeAnim(UIProgressBar bar, float scale)
    {
        iTween.PunchScale(bar.foregroundWidget.gameObject, iTween.Hash("x", scale, "y", scale));
    }

    /// <summary>
    /// Acts only when the window is not already showing. The window is activated first because
    /// FindObjectOfType skips inactive objects, which lets Instance resolve. The slot ID is set
    /// before Init because Init reads it.
    /// </summary>
    public void ShowOwnItemWindow(int itemSlotID)
    {

        if (!ownItemWindow.activeInHierarchy)
        {
            NGUITools.SetActive(ownItemWindow, true);
            RoomOwnUIManager.Instance.itemSlotId = itemSlotID;
            RoomOwnUIManager.Instance.Init();
        
            UITweener tw = ownItemWindow.GetComponent<UITweener>();
            tw.ResetToBeginning();
            tw.Play(true);

            // Runs after Init has added the entries, so the grid lays them out and the scroll view
            // returns to its start.
            RoomOwnUIManager.Instance.ResetScrollView();
            
        }
    }

    void PostWindowAnim ()
    {
      
        RoomOwnUIManager.Instance.ResetScrollView();
    }

    public void HideOwnItemWindow()
    {
   
        NGUITools.SetActive(ownItemWindow, false);
    }

    /// <summary>
    /// In the Finished state, shows the black screen and the reset button. In any other state, it
    /// only hides the button.
    /// </summary>
    private void SetResetButton()
    {
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
        {
            GameStateManager.Instance.ShowBlackScreen();
            NGUITools.SetActive(resetButton, true);
        }
        else
        {
            NGUITools.SetActive(resetButton, false);
        }
    }

    /// <summary>
    /// Undoes SetResetButton, but only while the game is still in the Finished state.
    /// </summary>
    public void HideResetWindow()
    {
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
        {
            GameStateManager.Instance.HideBlackScreen();
            NGUITools.SetActive(resetButton, false);
        }
    }

    /// <summary>
    /// The badge appears when any of the four new-collection lists (friends, jobs, rubbish and the
    /// NewCollectedSon key) is non-empty.
    /// </summary>
    public void SetNewItemBadge()
    {
        int[] collectedFriends = SaveDataManager.CollectedData.GetCollectedData(SaveDataManager.SaveKeys.eKey.NewCollectedFriend);  
        int[] collectedJobs = SaveDataManager.CollectedData.GetCollectedData(SaveDataManager.SaveKeys.eKey.NewCollectedJob);          
        int[] collectedRubbishs = SaveDataManager.CollectedData.GetCollectedData(SaveDataManager.SaveKeys.eKey.NewCollectedRubbish);          
        int[] collectedPhotos = SaveDataManager.CollectedData.GetCollectedData(SaveDataManager.SaveKeys.eKey.NewCollectedSon);        
        
        if (collectedFriends.Length > 0 || collectedJobs.Length > 0 || collectedRubbishs.Length > 0 || collectedPhotos.Length > 0)
            NGUITools.SetActive(newItemIcon, true);
        else
            NGUITools.SetActive(newItemIcon, false);
        
    }
    
    /// <summary>
    /// Also saves the flag itself. When unmuting, it clears the volume mute before SoundOn so the
    /// BGM can be heard.
    /// </summary>
    public void SoundMute(bool mute)
    {
        SaveDataManager.CommonData.SetSoundMute(mute);
        
        if (mute) {
            SoundManager.Instance.volume.Mute = true;
        }
        else {
            SoundManager.Instance.volume.Mute = false;
            SoundOn();
        }
    }

    private void SoundOn()
    {
        // BGM only starts in the Room or Finished state; other states stay silent after unmuting.
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room || GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
        {
            SoundManager.Instance.PlayBGM((int)GameDataManager.Sound.BGM.Room);
        }
    }

    /// <summary>
    /// Skips null entries, so buttons that were never assigned are left alone.
    /// </summary>
    public static void SetAllMenuButtonActive(bool active)
    {
        foreach (UIButton button in Instance.uiButtons)
        {
            if (button != null)
                button.isEnabled = active;
        }
    }

    /// <summary>
    /// Besides the four buttons, it shows or hides the friend timer label and the friend-coming
    /// icon. All four buttons must be assigned.
    /// </summary>
    public static void SetShopButtonActive(bool active)
    {
        Instance.uiButtons[(int)UIMenuButtons.Shop].isEnabled = active;
        Instance.uiButtons[(int)UIMenuButtons.Coin].isEnabled = active;
        Instance.uiButtons[(int)UIMenuButtons.GenerateRubbish].isEnabled = active;
        Instance.uiButtons[(int)UIMenuButtons.Friend].isEnabled = active;

        
        NGUITools.SetActive(Instance.uiLabels[(int)UILabels.FriendTimer].gameObject, active);
        NGUITools.SetActive(Instance.friendComingIcon, active);
    }
    
    /// <summary>
    /// Shown only when no buyable badge has been recorded, the coins cover the cheapest item, and
    /// nothing is owned yet. Example: with minItemPrice 100, 120 coins and no items, the badge is
    /// shown. With one owned item it is hidden.
    /// </summary>
    public void ShowBuyableItemBadge()
    {
        bool hasBadge = SaveDataManager.ItemData.GetBuyableItemBudge();
        int[] ownItems = SaveDataManager.ItemData.GetOwnItems();
        int currentCoin = SaveDataManager.CharacterData.GetCurrentCoins();

        if (hasBadge == false && currentCoin >= GameDataManager.Instance.minItemPrice && ownItems.Length == 0)
        {
            NGUITools.SetActive(buyableItemIcon, true);
        }
        
        else
        {
            NGUITools.SetActive(buyableItemIcon, false);
        }
    }
    
    /// <summary>
    /// Restarts the window's tween and shows the black screen. It then initializes the confirm
    /// manager with the rubbish-generation item ID, so the message shows that item's name and
    /// price.
    /// </summary>
    public void ShowConfirmWindow()
    {
        UITweener tw = confirmWindow.GetComponent<UITweener>();
        tw.ResetToBeginning();
        tw.Play(true);
        
        
        GameStateManager.Instance.ShowBlackScreen();
        NGUITools.SetActive(confirmWindow, true);
        
        ShopConfirmUIManager uiMng = confirmWindow.GetComponent<ShopConfirmUIManager>();
        
        uiMng.itemID = GameDataManager.Instance.generateAllRubishItemId;
        uiMng.Init();
    }
    
    /// <summary>
    /// CheckLife runs first so that the life count read next already includes any recovered lives.
    /// </summary>
    public void SetFriendButton()
    {
        CheckLife();
        
        int life = SaveDataManager.CommonData.GetCurrentLife();
        int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
        int clearedCount = SaveDataManager.CharacterData.GetClearedCount();
        
        // && binds tighter than ||. The button is disabled when there is no life, or when the
        // state is below FriendComingLv and the game was never cleared, or when a friend is
        // already coming. Example: with 2 lives, a low state and a cleared count of 1, the button
        // is enabled.
        if (life <= 0 || currentStateID < FriendManager.FriendComingLv
            && clearedCount == 0
            || SaveDataManager.CommonData.GetComingFriend() > 0)
        {
            Instance.uiButtons[(int)UIMenuButtons.Friend].isEnabled = false;
            NGUITools.SetActive(friendComingIcon, false);
        }
        else
        {
            NGUITools.SetActive(friendComingIcon, true);
            Instance.uiButtons[(int)UIMenuButtons.Friend].isEnabled = true;
            UILabel label = friendComingIcon.GetComponentInChildren<UILabel>();
            label.text = life.ToString();
        }
    }
    
    /// <summary>
    /// Adds the lives reported by MiniGameManager.CheckAddLife, capped at MaxLifes. It saves the
    /// result and stamps the last life time only when something was added. Example: 2 lives plus 3
    /// with a maximum of 3 saves 3.
    /// </summary>
    private void CheckLife()
    {
        int life = SaveDataManager.CommonData.GetCurrentLife();
        int addLife = MiniGameManager.CheckAddLife();
        
        life += addLife;
        if (life >= MiniGameManager.MaxLifes)
            life = MiniGameManager.MaxLifes;
        
        if (addLife > 0)
        {
            SaveDataManager.CommonData.SetCurrentLife(life);
            SaveDataManager.CommonData.SetLastLifeTime();
        }
    }
    

    /// <summary>
    /// Instantiates the prefab as a child of this HUD object and returns it, so the caller keeps
    /// and manages the bar.
    /// </summary>
    public GameObject AddBadFriendLifeBar()
    {
        GameObject lifeBar = NGUITools.AddChild(this.gameObject, badFriendLifeBar);
        return lifeBar;
    }
}
