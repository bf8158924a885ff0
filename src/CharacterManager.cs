/*
 * Builds and drives the player character from saved progress. Init creates the character from a
 * prefab chosen by the saved state ID, attaches the state's character prefab and restores its
 * exps. AddExp saves gained experience and turns it into a state level up, skill level ups or the
 * job ending. A state level up runs the LevelUp coroutine, which saves the new state, destroys the
 * character and calls Init again. The job ending goes through CheckJob and Independent, and OnExit
 * later passes the static levelUpStateID to the ending. The fields state, the skill levels,
 * sonExps and sonCurrentExps are shared between these steps, so Init must run before AddExp.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharacterManager : Manager {

    /// <summary>
    /// Order matters: CheckJob and CheckLevelUp use an enum value's position as the index into the
    /// saved exps and requireExps, and None ends the walk.
    /// </summary>
    public enum expType
    {
        BasicExp,
        CreativityExp,
        PhysicalExp,
        PoliticExp,
        SmartExp,
        SocialExp,
        None
    }

    /// <summary>
    /// Prefabs indexed by saved state ID in the Son getter.
    /// </summary>
    public List<GameObject> son;
    private GameObject characterSon;
	/// <summary>
	/// Exp components of the current Character. Index i lines up with expType order and with slot i
	/// of the saved exps.
	/// </summary>
	private List<Exp> sonExps;
    private int[] sonCurrentExps;

    public State state;
    private int currentStateID;

    //スキルレベル（現在）
    private int creativityLevel;
    private int physicalLevel;
    private int politicLevel;
    private int smartLevel;
    private int socialLevel;

    /// <summary>
    /// The numeric values 0 to 4 are the indexes CheckSkillLevelUp flags and LevelUpSkill switches
    /// on.
    /// </summary>
    enum skillType { Creativity, Physical, Politic, Smart, Social }

    // 既にコレクション済みのstateIDs
    private int[] correctedState;

    /// <summary>
    /// Static so OnExit can read the job state that CheckJob chose inside AddExp.
    /// </summary>
    private static int levelUpStateID;

    protected static CharacterManager instance;
    public static CharacterManager Instance
    {
        get
        {
            // Lazy cached lookup. If no CharacterManager exists, it logs an error and returns
            // null.
            if (instance == null)
            {
                instance = (CharacterManager)FindObjectOfType(typeof(CharacterManager));

                if (instance == null)
                {
                    Debug.LogError("CharacterManager Instance Error");
                }
            }

            return instance;
        }
    }

	public GameObject Son
	{
        get {
            // The instance is built once and cached. LevelUp destroys it and nulls the field, so
            // the next access rebuilds it from the new saved state.
            if (this.characterSon == null)
            {
                currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();

                var sonNum = 0;
                // IDs 1 to 8 pick son[id - 1], and any ID above 8 falls back to son[0]. Example:
                // state 3 uses son[2]; state 12 uses son[0].
                if (currentStateID <= 8)
                {
                    sonNum = currentStateID - 1;
                }

                this.characterSon = Instantiate(son[sonNum]) as GameObject;

                if (this.characterSon == null)
                {
                    Debug.LogError("CharacterSister is Null");
                }
            }

            // Logs on every access, not only when the object is created.
            Debug.Log("characterSister : " + characterSon);
            return characterSon;
        }
	}

    // 初期化
    public override void Init ()
    {
        currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();

        // 現在のStateをコレクションする
        correctedState = SaveDataManager.CollectedData.GetCollectedData(SaveDataManager.SaveKeys.eKey.CollectedSon);
        // An empty collection means nothing has been recorded yet, so the starting state is stored
        // as collected.
        if (correctedState.Length == 0)
        {
            SaveDataManager.CollectedData.AddCollectedState(currentStateID, SaveDataManager.SaveKeys.eKey.CollectedSon);
        }

        creativityLevel = SaveDataManager.CharacterData.GetCreativityLevel();
        physicalLevel = SaveDataManager.CharacterData.GetPhysicalLevel();
        politicLevel = SaveDataManager.CharacterData.GetPoliticLevel();
        smartLevel = SaveDataManager.CharacterData.GetSmartLevel();
        socialLevel = SaveDataManager.CharacterData.GetSocialLevel();

        // state must be loaded here before CheckLevelUp, CheckJob, CutIn and LevelUp read it.
        state = GameDataManager.CharacterData.GetState(currentStateID);
        if(!this.Son.activeInHierarchy) {
            this.Son.SetActive(true);
        }

        Character characterSisterScript = this.Son.GetComponent<Character>();  
        
        // character画像を読み込む
        GameObject sisterImage = GameObject.FindWithTag("SisterImage");
        // Any existing SisterImage object is destroyed and unused assets are released before the
        // character prefab is added.
        if(sisterImage != null) {
            Destroy(sisterImage);
            Resources.UnloadUnusedAssets();
            
        }

        //社会人に成る前かを判定するState
        int normalStateNum = GameDataManager.CharacterData.GetNormalStateNum();
        // States up to normalStateNum are played in the room. Beyond that limit the game becomes
        // Finished, unless the ending is already running.
        if (currentStateID <= normalStateNum)
        {
            GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Room;
        }

        if (GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Ending)
        {
            //社会人にならない場合
            if (currentStateID > normalStateNum)
            {
                GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Finished;
            }
        }

        // Update character
        if (GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Finished
		    && GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Ending)
        {
            // On every Init a fresh prefab instance is parented under Son at its origin. Its
            // SkeletonAnimation and Animator are then handed to the Character script.
            GameObject charObject;
            if (currentStateID > normalStateNum)
            {
                charObject = GameDataManager.CharacterData.GetJob(state.charObject);
            }
            else
            {
                charObject = GameDataManager.CharacterData.GetCharacter(state.charObject);
            }

            GameObject charSisterInstance = Instantiate(charObject) as GameObject;
            charSisterInstance.transform.parent = Son.transform;
            charSisterInstance.transform.localPosition = Vector3.zero;

            SpriteLayerManager.SetMovingSprite(Son);

            // キャラクターをスクリプトにセット
            characterSisterScript.skeletonAnimation = charSisterInstance.GetComponent<SkeletonAnimation>();
            characterSisterScript.animator = charSisterInstance.GetComponent<Animator>();
        }

        // Set exp
		sonExps = characterSisterScript.Exps;
        sonCurrentExps = SaveDataManager.CharacterData.GetCurrentExps();
        // With no saved exps, a zero array sized to the exp count is saved. Otherwise each saved
        // value is copied into its Exp component, so the save must hold at least sonExps.Count
        // entries.
        if (sonCurrentExps.Length == 0)
        {
            int[] defaultExps = new int[sonExps.Count];
            SaveDataManager.CharacterData.SetCurrentExps(defaultExps);
        }
        else
        {
            for (int i = 0; i < sonExps.Count; i++)
            {
                sonExps[i].SetExp(sonCurrentExps[i]);
            }
        }

        // Gameplay中であればマップ上を動くようにする
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
			characterSisterScript.MoveAround();
        }

        // Marks initialization as done, which GetInitFinished reports.
        OnInitFnished();
    }

    public override bool GetInitFinished()
    {
        return onInitFinished;
    }

    //獲得した経験値をキャラクターの経験値に加える
    public static bool AddExp(Exp[] exps)
    {
        // Needs Init to have run so that sonExps exists. Types with no matching Exp stay 0, and a
        // later Exp of the same type overwrites an earlier one.
        int[] currentExps = new int[CharacterManager.Instance.sonExps.Count];
        int clearedCount = SaveDataManager.CharacterData.GetClearedCount();

        foreach (Exp exp in exps)
        {
            //BasicExpが0番目
            //CreativityExp 1
            //PhysicalExp 2
            //PoliticExp 3
            //SmartExp 4
            //SocialExp 5
            if (exp.GetType() == typeof(BasicExp))
            {
                currentExps[0] = exp.GetExp();

                // After any clear, Basic exp is doubled; a gain of 30 becomes 60.
                if (clearedCount > 0)
                {
                    currentExps[0] *= 2;
                }
            }
            else if (exp.GetType() == typeof(CreativityExp))
            {
                currentExps[1] = exp.GetExp();
            }
            else if (exp.GetType() == typeof(PhysicalExp))
            {
                currentExps[2] = exp.GetExp();
            }
            else if (exp.GetType() == typeof(PoliticExp))
            {
                currentExps[3] = exp.GetExp();
            }
            else if (exp.GetType() == typeof(SmartExp))
            {
                currentExps[4] = exp.GetExp();
            }
            else if (exp.GetType() == typeof(SocialExp))
            {
                currentExps[5] = exp.GetExp();
            }
        }

        SaveDataManager.CharacterData.AddExps(currentExps);

        // Totals are re-read from the save after adding. The gauges receive both the new totals
        // and this gain.
        Instance.sonCurrentExps = SaveDataManager.CharacterData.GetCurrentExps();

        RoomUIManager.AddExpGauges(Instance.sonCurrentExps, currentExps, true);

        // Level UP
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            // Level checks run only in the Room state. Elsewhere the gain is saved and applied,
            // but nothing levels up.
            levelUpStateID = 0;
            levelUpStateID = Instance.CheckLevelUp();

            // Skill flags are computed before the state check but are acted on only when no state
            // level up happens.
            bool[] tmpSkillLevelUp = Instance.CheckSkillLevelUp();

            // Level Up!
            if ( levelUpStateID > 0 )
            {
                GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.LevelUp;

                State levelUpState = GameDataManager.CharacterData.GetState(levelUpStateID);

                // 就活成功の場合、エンディング
                if (levelUpState.GetType() == typeof(EndingState))
                {
                    // For an ending state, levelUpStateID is replaced by the best job that
                    // CheckJob finds, or 0 if none qualifies. OnExit later passes that value to
                    // the ending.
                    levelUpStateID = Instance.CheckJob();
                    Instance.Independent();
                    return true;
                }

                Instance.StartCoroutine(Instance.LevelUp(levelUpStateID));
                // Returns false only here. Both early returns skip the in-memory Exp additions
                // below; on this path LevelUp rebuilds the character through Init, which reloads
                // exps from the save.
                return false;
            }
            //スキルのレベルアップ
            else
            {
                for(int i=0;i<tmpSkillLevelUp.Length;i++){
                    if(tmpSkillLevelUp[i]){
                        Instance.StartCoroutine(Instance.LevelUpSkill(i));
                    }
                }
            }
        }

        // add character exp
        for (int i = 0; i < Instance.sonExps.Count; i++)
        {
            // Reached only when no state level up started. Applies the gain to the live Exp
            // components so they keep pace with the saved totals.
            Instance.sonExps[i].AddExp(currentExps[i]);
        }

        return true;
    }

    //コインを加算する
    public static void AddCoins(int coins)
    {
        SaveDataManager.CharacterData.AddCoins(coins);
        // The coin label is refreshed from the saved total rather than from the amount passed in.
        RoomUIManager.Instance.SetCoin(CharacterManager.GetCoins());
    }

    //コインを取得する
    public static int GetCoins()
    {
        return SaveDataManager.CharacterData.GetCurrentCoins();
    }

    private int CheckJob()
    {
        int[] userCurrentExps = SaveDataManager.CharacterData.GetCurrentExps();
        List<int> childStates = state.childStates;
         
        // Sorts state.childStates in place in descending order, so the highest child ID is tried
        // first and the list stays reordered afterwards. Example: children 12, 15, 13 are tried as
        // 15, 13, 12.
        childStates.Sort();
        childStates.Reverse();

		foreach(int childState in childStates)
        {
            int i = 0;
            State nextState = GameDataManager.CharacterData.GetState(childState);
            Boolean[] checkExps = new Boolean[nextState.requireExps.Count];
            // Walks the six exp types by position. i indexes both the saved exps and requireExps.
            foreach (expType type in Enum.GetValues(typeof(expType)))
            {
                if (type == expType.None)
                {
                    break;
                }

                // 各expをチェック
                if (i < nextState.requireExps.Count && userCurrentExps[i] >= nextState.requireExps[i].GetExp())
                {
                    checkExps[i] = true;
                }

                i++;
            }

            // A child qualifies only when every required exp is met. A child with no required exps
            // produces an empty array and qualifies at once. Returns 0 when no child qualifies.
            if ( Array.IndexOf(checkExps, false) < 0 )
            {
                return childState;
            }
        }

        return 0;
    }

    private int CheckLevelUp()
    {
        int[] userCurrentExps = SaveDataManager.CharacterData.GetCurrentExps();

        foreach (int childState in state.childStates)
        {
            int i = 0;
            State nextState = GameDataManager.CharacterData.GetState(childState);
            // Only position 0, Basic, is compared. Children are tried in list order, and the first
            // whose Basic requirement is met is tracked and returned. Children with no required
            // exps are never chosen.
            foreach (expType type in Enum.GetValues(typeof(expType)))
            {
                // Basicをチェック
                if (type == expType.BasicExp && i < nextState.requireExps.Count)
                {
                    // Current Exps of me is larger than exps of child state
                    if (userCurrentExps[i] >= nextState.requireExps[i].GetExp())
                    {
                        TrackEventManager.Instance.LevelUp(childState, "Basic");
                        return childState;
                    }
                }
                i++;
            }
        }

        return 0;
    }

    /// <summary>
    /// スキルにLv UPがあれば、そのスキルの番号をセットする
    /// 0番目 creativity
    /// 1番目 physical
    /// 2番目 politic
    /// 3番目 smart
    /// 4番目 social
    /// </summary>
    /// <returns></returns>
    private bool[] CheckSkillLevelUp()
    {
        // Flag i refers to the i-th skill in the skill list, and LevelUpSkill reads it as a
        // skillType, so the list must run Creativity, Physical, Politic, Smart, Social.
        bool[] tmpSkillLevelUp = new bool[GameDataManager.SkillData.GetSkills().Count];
        int[] skillExps = SaveDataManager.CharacterData.GetCurrentExps();

        int i = 0;
        foreach (Skill skill in GameDataManager.SkillData.GetSkills())
        {
            if (skill.GetType() == typeof(CreativitySkill))
            {
                // Skill i is compared with exp slot i+1 because slot 0 holds Basic exp. A level up
                // also needs an entry for the next level, so it stops at the last listed level.
                // Example: creativityLevel 2, slot 1 = 150 and levelExps[3] = 120 sets flag 0.
                if (skill.levelExps.ContainsKey(this.creativityLevel + 1) &&
                    skillExps[i+1] >= skill.levelExps[this.creativityLevel+ 1].GetExp())
                {
                    TrackEventManager.Instance.LevelUp(this.creativityLevel + 1, "Creativity");
                    //creativityレベルアップの処理
                    tmpSkillLevelUp[i] = true;
                }
            }
            else if (skill.GetType() == typeof(PhysicalSkill))
            {
                if (skill.levelExps.ContainsKey(this.physicalLevel + 1) && 
                    skillExps[i+1] >= skill.levelExps[this.physicalLevel + 1].GetExp())
                {
                    TrackEventManager.Instance.LevelUp(this.physicalLevel + 1, "Physical");
                    //physical能力がレベルアップの処理
                    tmpSkillLevelUp[i] = true;
                }
            }
            else if (skill.GetType() == typeof(PoliticSkill))
            {
                if (skill.levelExps.ContainsKey(this.politicLevel + 1) &&
                    skillExps[i+1] >= skill.levelExps[this.politicLevel + 1].GetExp())
                {
                    TrackEventManager.Instance.LevelUp(this.politicLevel + 1, "Politic");
                    //politic能力がレベルアップの処理
                    tmpSkillLevelUp[i] = true;
                }
            }
            else if (skill.GetType() == typeof(SmartSkill))
            {
                if (skill.levelExps.ContainsKey(this.smartLevel + 1) && 
                    skillExps[i+1] >= skill.levelExps[this.smartLevel + 1].GetExp())
                {
                    TrackEventManager.Instance.LevelUp(this.smartLevel + 1, "Smart");
                    //smart能力がレベルアップの処理
                    tmpSkillLevelUp[i] = true;
                }
            }
            else if (skill.GetType() == typeof(SocialSkill))
            {
                if (skill.levelExps.ContainsKey(this.socialLevel + 1) && 
                    skillExps[i+1] >= skill.levelExps[this.socialLevel + 1].GetExp())
                {
                    TrackEventManager.Instance.LevelUp(this.socialLevel + 1, "Social");
                    //social能力がレベルアップの処理
                    tmpSkillLevelUp[i] = true;
                }
            }
            i++;
        }
        return tmpSkillLevelUp;
    }

	private IEnumerator LevelUp(int levelUpStateID)
	{
		GameObject cutIn = CutIn();

		// The skit name is read from the current state before Init below replaces it.
		string skitName = Instance.state.cutIn;

		yield return new WaitForSeconds(5f);

		yield return StartCoroutine(SkitManager.Instance.PlaySkit (skitName)); 

		Destroy (cutIn);
		
		GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Room;
		
		// キャラはマップ上で動くようにする
		this.Son.GetComponent<Character>().MoveAround();

		// The new ID is saved before Son is destroyed, so the Son getter and Init below pick up
		// the new prefab and state.
		SaveDataManager.CharacterData.SetCurrentStateID(levelUpStateID);

		// When AddCollectedState returns true, the state is also recorded as newly collected and
		// the room UI shows a badge.
		bool hasItem = SaveDataManager.CollectedData.AddCollectedState(levelUpStateID, SaveDataManager.SaveKeys.eKey.CollectedSon);
        if (hasItem == true)
        {
            SaveDataManager.CollectedData.AddCollectedState(levelUpStateID, SaveDataManager.SaveKeys.eKey.NewCollectedSon);
            RoomUIManager.Instance.SetNewItemBadge();
        }

	    //キャラクターのオブジェクトを削除
		if(this.characterSon != null) {
			Destroy(this.characterSon);
			this.characterSon = null;
		}

        // Re-Init
        Init ();
        // Init resets the game state from the new ID, so the BGM below restarts only for Room or
        // Finished.
        InitRoom(levelUpStateID);

        // Finished状態、もしくはGameplay状態ならBGMを変更
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room
            || GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Finished)
        {
            SoundManager.Instance.PlayBGM((int)GameDataManager.Sound.BGM.Room);
        }


        RoomUIManager.SetAllMenuButtonActive(true);
        RoomUIManager.Instance.SetFriendButton();

        TutorialWindowUIManager.Instance.ShowFirstLvUpCompleted();
	}

	public GameObject CutIn(){
		AdManager.Instance.HideIconAd();
		GameObject uiRoot = GameObject.FindWithTag("UIRoot");
	    GameObject cutInPrefab = GameDataManager.CharacterData.GetCutIn(CharacterManager.Instance.state.cutIn);
		// The cut-in is added under the UIRoot object and returned so LevelUp can destroy it after
		// the skit. The star effect is its child, placed 400 units above its origin, so it is
		// removed along with the cut-in.
		GameObject cutIn = NGUITools.AddChild(uiRoot, cutInPrefab);
		
		GameObject starPrefab = GameDataManager.CharacterData.GetStarParticle("Star");
		GameObject star = NGUITools.AddChild(cutIn, starPrefab);
		star.transform.localPosition = new Vector3(0, 400, 0);

		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlayMusic((int)GameDataManager.Sound.Music.LevelUp); //0:cutin

		return cutIn;
	}

	public void InitRoom(int levelUpStateID)
	{
		RoomManager.SetRoom(levelUpStateID);
		RoomUIManager.Instance.Init();
	}

	/// <summary>
	/// スキルのレベルアップ　引数 skillTypeNum はスキルの番号
	/// 0番目 creativity
	/// 1番目 physical
	/// 2番目 politic
	/// 3番目 smart
	/// 4番目 social
	/// </summary>
	private IEnumerator LevelUpSkill(int skillTypeNum)
	{
        // Increments the in-memory level, saves it and refreshes the room UI. All of this runs
        // before the single yield, so it finishes within the StartCoroutine call. Numbers outside
        // 0 to 4 change nothing.
        switch (skillTypeNum) {　//スキルの種類に合わせたレベルが上がる処理
        case (int)skillType.Creativity: //creativity
            this.creativityLevel += 1;
            SaveDataManager.CharacterData.SetCreativityLevel (this.creativityLevel);
            RoomUIManager.Instance.Init();
            break;

		case (int)skillType.Physical: //physical
            this.physicalLevel += 1;
            SaveDataManager.CharacterData.SetPhysicalLevel (this.physicalLevel);
             RoomUIManager.Instance.Init();
			break;

		case (int)skillType.Politic: //politic
            this.politicLevel += 1;
            SaveDataManager.CharacterData.SetPoliticLevel (this.politicLevel);
             RoomUIManager.Instance.Init();
			break;

		case (int)skillType.Smart: //smart

            this.smartLevel += 1;
            SaveDataManager.CharacterData.SetSmartLevel (this.smartLevel);
             RoomUIManager.Instance.Init();
			break;

		case (int)skillType.Social: //social
			this.socialLevel += 1;
			SaveDataManager.CharacterData.SetSocialLevel (this.socialLevel);
             RoomUIManager.Instance.Init();
			break;
		
	    }

		yield return null;
	}
	
	 
	/// <summary>
	/// 就職が決まったらリビングから外に出る演出を再生する
	/// </summary>
	private void Independent()
	{
		// Ending is set first, so later AddExp calls skip level checks and Init keeps the game out
		// of the room.
		GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Ending;

        // メニューボタンを無効にする
        RoomUIManager.SetAllMenuButtonActive(false);

        // Makes the character walk out of the room.
        this.Son.GetComponent<Character>().GetOut(); //外に出たらエンディング演出に向かう
    }

	/// <summary>
	/// Raises the exit event.
	/// </summary>
	public void OnExit (){
		// Expects the static levelUpStateID to still hold the job state chosen in AddExp; 0 is
		// passed if no job qualified.
		StartCoroutine(EndingManager.Instance.Ending(levelUpStateID));　//エンディング演出が始まる
	}

    protected override void OnInitFnished()
    {
        // The flag lives in the base class and is read through GetInitFinished.
        onInitFinished = true;
        Debug.Log("Initialized CharacterManager");
    }

}
