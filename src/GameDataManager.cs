/*
 * Serialized data assets for states, rubbish, items, skills, friends and cut-ins each hold an ids
 * list and a values list in parallel order. Init copies each pair into an ID-keyed dictionary and
 * initializes every skill. Nested static classes reach the singleton to look entries up, or to
 * load prefabs with Resources.Load from fixed folder paths. Lookups through the dictionaries
 * require Init to have run; the path-only loaders do not.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManager : Manager
{
    /// <summary>
    /// Each asset below pairs ids[i] with its value at the same index i.
    /// </summary>
    [SerializeField]
    private States states;
    [SerializeField]
    private Rubbishes rubbishes;
    [SerializeField]
    private Items items;
    [SerializeField]
    private Skills skills;
    [SerializeField]
    private Friends friends;
    [SerializeField]
    private CutIns cutins;

    
    /// <summary>
    /// Rebuilt from the serialized assets on each Init; the rubbish, item, friend and cut-in
    /// dictionaries store prefab names that are later appended to a Resources folder path.
    /// </summary>
    private Dictionary<int, State> stateDict = new Dictionary<int, State>();
    private Dictionary<int, string> rubbishDict = new Dictionary<int, string>();
    private Dictionary<int, string> itemDict = new Dictionary<int, string>();
	private Dictionary<int, Skill> skillDict = new Dictionary<int, Skill>();
    private Dictionary<int, string> friendDict = new Dictionary<int, string>();
    private Dictionary<int, string> cutinDict = new Dictionary<int, string>();

    public int[] purchaseCoins;

    public int shareReward = 200; // シェアに対する見返りの値
    public int minItemPrice = 50; // 撤去しきれなかった時、アイテムへと変化するゴミの最低値
    public int generateAllRubishPrice = 200; // 全部撤去チケットの値段
    public int generateAllRubishItemId = 999; // 全部撤去チケットのID
    const string GameDataPath = "GameData/";
    const string PrefabPath = "Prefabs/";
    /// <summary>
    /// Shared by CharacterData.GetCutIn, GetStarParticle and CutInData, so all three load from one
    /// folder.
    /// </summary>
    const string CutInPath = "Prefabs/CutIn/";

    protected static GameDataManager instance;
    public static GameDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (GameDataManager)FindObjectOfType(typeof(GameDataManager));
                if (instance == null)
                {
                    Debug.LogError("GameDataManager Instance Error");
                }
            }

            return instance;
        }
    }

    void Awake()
    {
        // Caps rendering at 60 frames per second. The null checks below only log; Init still
        // dereferences every asset except cutins, so a logged null here is followed by an
        // exception there.
        Application.targetFrameRate = 60;

        if (states == null) 
        {
            Debug.LogError("ステートデータがありません。");
        }

        if (rubbishes == null) 
        {
            Debug.LogError("撤去物データがありません。");
        }

        if (items == null)
        {
            Debug.LogError("アイテムデータがありません。");
        }

        if (skills == null)
        {
            Debug.LogError("スキルデータがありません。");
        }

        if (friends == null)
        {
            Debug.LogError("フレンドデータがありません。");
        }
    }

    //Initialize
    public override void Init()
    {
        // Clearing first lets Init run again without Dictionary.Add throwing on keys already
        // present.
        stateDict.Clear();
        rubbishDict.Clear();
        itemDict.Clear();
        skillDict.Clear();
        friendDict.Clear();
        cutinDict.Clear();
		
        // The loop count comes from ids, so the values list must be at least as long. A repeated
        // ID throws on Add. Example: ids [10, 20] with states [A, B] gives 10→A and 20→B.
        for (int i = 0; i < states.ids.Count; i++)
        {
            stateDict.Add(states.ids[i], states.states[i]);
        }
		
        for (int i = 0; i < rubbishes.ids.Count; i++)
        {
            rubbishDict.Add(rubbishes.ids[i], rubbishes.rubbishes[i]);
        }
		
        for (int i = 0; i < items.ids.Count; i++)
        {
       	 	itemDict.Add(items.ids[i], items.items[i]);
        }
		
        for (int i = 0; i < skills.ids.Count; i++)
        {
            skillDict.Add(skills.ids[i], skills.skills[i]);
			// Each skill's Init runs once per GameDataManager.Init, right after it is registered.
			skills.skills[i].Init();
        }

        for (int i = 0; i < friends.ids.Count; i++)
        {
            friendDict.Add(friends.ids[i], friends.friends[i]);
        }

        // Cut-ins are optional: a null asset just leaves cutinDict empty, and Awake does not check
        // it.
        if (cutins != null)
        {
            for (int i = 0; i < cutins.ids.Count; i++)
            {
                cutinDict.Add(cutins.ids[i], cutins.cutins[i]);
            }
        }
        OnInitFnished();
    }

    //InitCheck
    public override bool GetInitFinished()
    {
        return onInitFinished;
    }
	
    //Notice for Initialized
    protected override void OnInitFnished()
    {
        onInitFinished = true;
        Debug.Log("Initialized GameDataManager");
    }

    #region CharacterData
    public class CharacterData
    {

        public static State GetState(int stateID)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown stateID.
            return Instance.stateDict[stateID];
        }

        public static List<int> GetAllStateIds()
        {
            // Returns the asset's own list object, so a caller that edits it changes the data used
            // by later lookups.
            return Instance.states.ids;
        }


        public static int GetNormalStateNum()
        {
            int num = 0;

            foreach (State s in Instance.states.states)
            {
                // Exact type comparison, so subclasses of BasicState are not counted.
                if (s.GetType() == typeof(BasicState))
                {
                    num++;
                }
            }

            return num;
        }



        const string SisterPath = "Prefabs/Characters/Sister/";
        const string JobPath = "Prefabs/Characters/Job/";



        public static GameObject GetCharacter(string charPrefName)
        {
            // Resources.Load gives null for a missing path, and as gives null for a non-GameObject
            // asset; every loader here returns null in either case.
            return Resources.Load(SisterPath + charPrefName) as GameObject;
        }

        public static GameObject GetCutIn(string cutinPrefName)
        {
            return Resources.Load(CutInPath + cutinPrefName) as GameObject;
        }

        public static GameObject GetJob(string jobPrefName)
        {
            return Resources.Load(JobPath + jobPrefName) as GameObject;
        }

        /// <summary>
        /// The default name loads the Star prefab from the cut-in folder, not from a character
        /// folder.
        /// </summary>
        public static GameObject GetStarParticle(string prefName = "Star")
        {
            return Resources.Load(CutInPath + prefName) as GameObject;
        }
    }
    #endregion

    #region RubbishData
    public class RubbishData
    {
        const string RubbishPath = "Prefabs/Rubbishes/";
		
        public static GameObject GetRubbish(int rubbishID)
        {
            // The dictionary maps ID to a prefab name, which joins the folder path; for example,
            // an entry 3 → Can would load Prefabs/Rubbishes/Can.
            return Resources.Load(RubbishPath + Instance.rubbishDict[rubbishID]) as GameObject;
        }
		
        public static List<int> GetAllRubishIds()
        {
            return Instance.rubbishes.ids;
        }
    }
    #endregion

    #region ItemData
    public class ItemData
    {
        const string ItemPath = "Prefabs/Items/";

        public static GameObject GetItem(int itemID)
        {
            return Resources.Load(ItemPath + Instance.itemDict[itemID]) as GameObject;
        }
    }
    #endregion

    #region SkillData
    public class SkillData
    {
        public static Skill GetSkill(int skillID)
        {
            return Instance.skillDict[skillID];
        }

        public static List<Skill> GetSkills()
        {
            return Instance.skills.skills;
        }
    }
    #endregion

    #region FriendData
    public class FriendData
    {
        const string FriendPath = "Prefabs/Characters/Friends/";
		
        public static GameObject GetFriend(int friendID)
        {
            return Resources.Load(FriendPath + Instance.friendDict[friendID]) as GameObject;
        }
		
        public static List<int> GetAllFriendIds()
        {
            return Instance.friends.ids;
        }
    }
    #endregion

    #region Note
    public class Note
    {
        const string NotePath = "Prefabs/Note/";

        /// <summary>
        /// Loads by asset name directly, with no ID dictionary, so it works before Init.
        /// </summary>
        public static GameObject GetItem(string assetName)
        {
            return Resources.Load(NotePath + assetName) as GameObject;
        }
    }
    #endregion

    #region PointIcon
    public class PointIcon
    {
        const string IconPath = "Prefabs/PointIcons/";

        public static GameObject GetPointIcon(string assetName)
        {
            return Resources.Load(IconPath + assetName) as GameObject;
        }
    }
	#endregion

	#region BonusIcon
	public class BonusIcon
	{
		const string BonusIconPath = "Prefabs/BonusIcons/";

        public static GameObject GetIcon(string assetName)
		{
			return Resources.Load(BonusIconPath + assetName) as GameObject;
		}
	}
	#endregion

	#region Tutorial
	public class Tutorial
	{
		const string TutorialPath = "Prefabs/Tutorials/";
		
		public static GameObject GetFingerIcon(string assetName)
		{
			return Resources.Load(TutorialPath + assetName) as GameObject;
		}
	}
	#endregion

    #region CutIn
    public class CutInData
    {
        public static GameObject GetCutIn(int cutinID)
        {
            return Resources.Load(CutInPath + Instance.cutinDict[cutinID]) as GameObject;
        }
    }
    #endregion
    #region Sound
    /// <summary>
    /// Enum members take the values 0, 1, 2… in declaration order, so reordering changes any
    /// integer stored or compared.
    /// </summary>
    public class Sound
    {
        public enum BGM
        {
            Room,
            Shop,
            Ending,
            Door,
        }

        public enum Music
        {
            LevelUp,
            DoorSuccess,
            DoorFailed,
        }

        public enum SE
        {
			CollectRubbish,
			CollectItem,
			AttackBadFriend,
			CollectCoin,
			ButtonClick,
			ButtonBack,
			Page,
			BuyItem,
			TouchSon,
            ExitDoor,
            BikeLv1,
        }
    }
    #endregion
}
