/*
 * Builds the room and publishes its anchor points. Init destroys any object tagged Room,
 * instantiates the room prefab and plays the animator state for the character's level. It then
 * copies the children of the Rubbishes, Items, Friends and Exits groups into arrays that other
 * managers read through the static getters. Last, it places bonus coin icons when coins are saved.
 * When the app resumes from pause, the item, room UI and rubbish managers are initialized again.
 */
using UnityEngine;

public class RoomManager : Manager
{
    protected static RoomManager instance;

    [SerializeField] GameObject room;
    /// <summary>
    /// These sizes apply only to newly added components, because serialized scene values override
    /// them. Init fills each array by child order, so every array must be at least as long as its
    /// group.
    /// </summary>
    [SerializeField] Transform[] rubbishPoints = new Transform[20];
    [SerializeField] Transform[] itemPoints = new Transform[ItemManager.itemNumbers];
    [SerializeField] Transform[] friendPoints = new Transform[1];
    [SerializeField] Transform[] exitPoints = new Transform[1];
    Animator roomAnimator;
    GameObject roomObj;

    public static RoomManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (RoomManager)FindObjectOfType(typeof(RoomManager));
                if (instance == null)
                {
                    Debug.LogError("RoomManager Instance Error");
                }
            }
            return instance;
        }
    }

    public override void Init()
    {
        //get current state
        int stateID = SaveDataManager.CharacterData.GetCurrentStateID();
        
        //get destroy room objects
        GameObject destroyRoomObj = GameObject.FindWithTag("Room"); 

        //destroy last room objects
        if(destroyRoomObj != null)
        {
            // Destroy is deferred to the end of the frame, so the old room still exists while the
            // new one is built.
            Destroy(destroyRoomObj);
        }
        
        //set new room objects
        roomObj = Instantiate(room) as GameObject;

        //set room image
        SetRoom(stateID);

        //set points
        foreach (Transform child in roomObj.transform)
        {
            if (child.name == "Rubbishes")
            {
                int i = 0;
                foreach (Transform point in child.transform)
                {
                    rubbishPoints[i] = point;
                    i++;
                }
            }

            if (child.name == "Items")
            {
                int i = 0;
                foreach (Transform point in child.transform)
                {
                    itemPoints[i] = point;
                    i++;
                }
            }

            if (child.name == "Friends")
            {
                int i = 0;
                foreach (Transform point in child.transform)
                {
                    friendPoints[i] = point;
                    i++;
                }
            }

            if (child.name == "Exits")
            {
                int i = 0;
                foreach (Transform point in child.transform)
                {
                    exitPoints[i] = point;
                    i++;
                }
            }
        }

        // Runs after the points are filled, because GenerateBonus reads the Friends points.
        GenerateBonus();

        OnInitFnished();
    }

    public override bool GetInitFinished()
    {
        return this.onInitFinished;
    }

    protected override void OnInitFnished()
    {
        this.onInitFinished = true;

        Debug.Log("Initialized RoomManager");
    }

    /// <summary>
    /// The getters return the live arrays, not copies, so callers see later refills by Init.
    /// </summary>
    public static Transform[] GetRubbishPoints()
    {
        return Instance.rubbishPoints;
    }

    public static Transform[] GetItemPoints()
    {
        return Instance.itemPoints;
    }

    public static Transform[] GetFriendPoints()
    {
        return Instance.friendPoints;
    }

    public static Transform[] GetExitPoints()
    {
        return Instance.exitPoints;
    }

    //GameDataManagerからRoomImagesを取得
    //RoomImagesからアニメーションを取得
    public static void SetRoom(int stateID)
    {
        GameObject rm = Instance.roomObj.GetComponent<RoomImages>().GetRoomImages();
        int maxLevel = GameDataManager.CharacterData.GetNormalStateNum ();
        Instance.roomAnimator = rm.GetComponent<Animator>();

        if (stateID < 1)
        {
            stateID = 1;
        }
        else if(stateID > maxLevel)
        {
            stateID = maxLevel;
        }

        Instance.roomAnimator.Play(stateID.ToString());
    }

    public static void DoorOpen()
    {
        GameObject rm = Instance.roomObj.GetComponent<RoomImages>().GetRoomImages();
        Instance.roomAnimator = rm.GetComponent<Animator>();

        // Plays RoomDoor on animator layer 1, which leaves the level state on layer 0 in place.
        Instance.roomAnimator.Play("RoomDoor", 1);
    }
    
    /// <summary>
    /// When saved bonus coins are above zero, each friend point is cleared and given a bonus coin
    /// icon one unit above it. The coming friend is reset to 0 here, but the saved bonus coin count
    /// is left unchanged.
    /// </summary>
    public void GenerateBonus()
    {
        int bonusCoins = SaveDataManager.CommonData.GetBonusCoins();
        
        if (bonusCoins > 0)
        {
            Transform[] bonusPoints = GetFriendPoints();
            GameObject bonudIcon = GameDataManager.BonusIcon.GetIcon("BonusCoin");

            foreach (Transform bonusPoint in bonusPoints)
            {
                foreach (Transform prevBonus in bonusPoint.transform)
                {
                    Destroy(prevBonus.gameObject);
                }
                
                GameObject bonusObj = Instantiate(bonudIcon) as GameObject;
                bonusObj.transform.parent = bonusPoint.transform;
                bonusObj.transform.position = new Vector3(bonusPoint.position.x, bonusPoint.position.y + 1, bonusPoint.position.z);
                SpriteLayerManager.SetStaticSprite(bonusObj);
                SpriteLayerManager.ChangeStaticLayers();
            }

            SaveDataManager.CommonData.SetComingFriend(0);
        }
    }

    // game　⇒　他のアプリ　⇒　戻ってくるとき
    void OnApplicationPause(bool pauseStatus){
        if(pauseStatus == false){
			//reset instance
			ItemManager.Instance.Init();
			RoomUIManager.Instance.Init();
            RubbishManager.Instance.Init();
            Debug.Log("OnApplicationPause : " + pauseStatus);
        }
	}
}
