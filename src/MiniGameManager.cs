/*
 * Runs the door mini game. Init handles the life count, GameStart picks a random friend,
 * GenerateFriend walks that friend to the door, and TimeUpCount drains a time bar. TimeUpCount
 * ends the round when the bar runs out or tapDoor is set. It sorts the outcome into
 * comingFriendState, then calls GameEnd to spend a life and CutIn to show the result overlay.
 * isGame blocks a second round while one is running, and lives come back over time measured from
 * the saved last life time.
 */
using UnityEngine;
using System;
using System.Collections;

public class MiniGameManager : Manager
{
    private const float waitForGenerateFriendTime = 1f;
    public const int BonusCoins = 10;
    public const int MaxLifes = 3;

    public enum ComingFriendID
    {
        BadFriend1,
        BadFriend2,
        LadyLike,
        Creative,
        Physical,
        Smart,
        Social,
        BoyFriend,

        Max
    }
    enum ComingFriendStates
    {
        None,
        BadFriendLeaving,
        BadFriendComing,
        GoodFriendLeaving,
        GoodFriendComing
    }

    /// <summary>
    /// Maps each ComingFriendID slot to a friend ID. Slots 0–1 are the bad friends, 2–6 the good
    /// ones and 7 is BoyFriend, which matches the ranges GameStart draws from.
    /// </summary>
    public int[] friendIDs = new int[(int)ComingFriendID.Max];
    /// <summary>
    /// Both per-level arrays are indexed by the character's state ID minus one, so they need one
    /// entry per state ID starting at 1.
    /// </summary>
    [SerializeField] float[] timeUpCountPerFrameByLevel;
    float timeUpCountPerFrame;
    [SerializeField] float[] friendMoveSpeedByLevel;
    float friendMoveSpeed;
    [SerializeField] Transform[] friendPoints = new Transform[1];
    ComingFriendStates comingFriendState;
    bool isGame = false;
    int currentFriendID;
    GameObject currentFriendObj;
    /// <summary>
    /// Public flag that TimeUpCount polls every frame; when it is true, the round ends with the
    /// door opening. This class never clears it.
    /// </summary>
    public bool tapDoor = false;
    [SerializeField]
    Animator door;

    public int TimeForRecoverLife = 3600;

    protected static MiniGameManager instance;

    public static MiniGameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (MiniGameManager)FindObjectOfType(typeof(MiniGameManager));
                if (instance == null)
                {
                    Debug.LogError("MiniGameManager Instance Error");
                }
            }
            return instance;
        }
    }

    public override void Init()
    {
        //calc & set life
        int currentLife = SaveDataManager.CommonData.GetCurrentLife();
        // Regained lives are added and capped at MaxLifes. The saved time is reset only when at
        // least one life was added, so otherwise the elapsed time keeps building toward the next
        // life.
        int addLife = CheckAddLife();
        currentLife += addLife;
        if (currentLife >= MaxLifes)
        {
            currentLife = MaxLifes;
        }
        SaveDataManager.CommonData.SetCurrentLife(currentLife);
        if (addLife > 0)
            SaveDataManager.CommonData.SetLastLifeTime();

        //hide door open buton
        MiniGameUIManager.HideDoorOpenButton();

        //get level
        int stateID = SaveDataManager.CharacterData.GetCurrentStateID();
        // These must be set before GameStart, because GenerateFriend and TimeUpCount read them.
        friendMoveSpeed = friendMoveSpeedByLevel[stateID - 1];
        timeUpCountPerFrame = timeUpCountPerFrameByLevel[stateID - 1];

        OnInitFnished();
    }

    public override bool GetInitFinished()
    {
        return this.onInitFinished;
    }

    protected override void OnInitFnished()
    {
        this.onInitFinished = true;

        Debug.Log("Initialized MiniGameManager");
    }

    void Start()
    {
        if (Application.loadedLevelName == SceneManager.Scene[2])
        {
            Init();
        }
    }

    public void GameStart()
    {
        // Cleared on every call so that the previous round's outcome can't reach this round's
        // cut-in.
        comingFriendState = ComingFriendStates.None;
        if (!isGame)
        {
            MiniGameUIManager.HideGameStartButton();
            MiniGameUIManager.ShowDoorOpenButton();

            // randFriendNo is 0–99, since integer Random.Range excludes its upper bound. At state
            // ID 3, a value above 20 (79 in 100) brings BoyFriend; otherwise a good friend comes
            // from slots 2–6. At other states, a value above 50 (49 in 100) brings a bad friend
            // from slots 0–1; otherwise a good one comes.
            int randFriendNo = UnityEngine.Random.Range(0, 100);
            int stateID = SaveDataManager.CharacterData.GetCurrentStateID();
            if (stateID == 3)
            {
                if (randFriendNo > 20)
                {
                    currentFriendID = friendIDs[(int)ComingFriendID.BoyFriend];
                }
                else
                {
                    currentFriendID = friendIDs[UnityEngine.Random.Range(2, 7)];
                }
            }
            else
            {
                if (randFriendNo > 50)
                {
                    currentFriendID = friendIDs[UnityEngine.Random.Range(0, 2)];
                }
                else
                {
                    currentFriendID = friendIDs[UnityEngine.Random.Range(2, 7)];
                }
            }

            StartCoroutine(GenerateFriend(currentFriendID));
            StartCoroutine(TimeUpCount());
            isGame = true;
        }
    }

    /// <summary>
    /// Returns seconds since the saved last life time, using DateTime ticks (10,000,000 per
    /// second). The tick difference is divided as a long before it becomes a float, so fractions of
    /// a second are dropped.
    /// </summary>
    public static float GetPastTime()
    {
        long currentTime = DateTime.Now.Ticks; //減らして経過時間（秒）を計算
        long lastTime = SaveDataManager.CommonData.GetLastLifeTime();
        float pastTime = (currentTime - lastTime) / TimeSpan.TicksPerSecond; //tick が秒数
        return pastTime;
    }

    public static int CheckAddLife()
    {
        float pastTime = GetPastTime();

        // Returns the largest n up to MaxLifes for which pastTime is at least n ×
        // TimeForRecoverLife. Example with 3600 and 8000 seconds past: 10800 fails, 7200 passes,
        // so it returns 2.
        if (pastTime >= Instance.TimeForRecoverLife)
        {
            for (int i = 0; i < MaxLifes; i++)
            {
                if (pastTime >= Instance.TimeForRecoverLife * (MaxLifes - i))
                {
                    return (MaxLifes - i);
                }
            }
            return 0;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Spending a life also restarts the recovery clock from now, and the life count never goes
    /// below 0.
    /// </summary>
    public void GameEnd()
    {
        isGame = false;

        // eat heart
        SaveDataManager.CommonData.SetLastLifeTime();

        //set current life
        int currentLife = SaveDataManager.CommonData.GetCurrentLife();
        if(currentLife - 1 <= 0){
            SaveDataManager.CommonData.SetCurrentLife (0);
        }else{
            SaveDataManager.CommonData.SetCurrentLife (currentLife - 1);
        }

        //debug
        currentLife = SaveDataManager.CommonData.GetCurrentLife ();
        Debug.Log("currentLife : " + currentLife);
    }

    /// <summary>
    /// Every friend point gets its own clone, but currentFriendObj ends up as the last clone made,
    /// and only that one is moved and later hidden.
    /// </summary>
    IEnumerator GenerateFriend(int friendID)
    {
        
        GameObject friend = GameDataManager.FriendData.GetFriend(friendID);
        
        foreach(Transform friendPoint in friendPoints){
            foreach (Transform prevFriend in friendPoint.transform)
            {
                Destroy(prevFriend.gameObject);
            }
            
            //友達インスタンス生成
            currentFriendObj = Instantiate(friend) as GameObject;
            CharacterFriend sc = currentFriendObj.GetComponent<CharacterFriend>();
            
            currentFriendObj.transform.parent = friendPoint.transform;
            currentFriendObj.transform.position = new Vector3(sc.miniGamePositions[0].x, sc.miniGamePositions[0].y, friendPoint.transform.position.z);
        }
        
        CharacterFriend characterFriend = currentFriendObj.GetComponent<CharacterFriend>();
        Destroy(currentFriendObj.GetComponent<Animator>());

        yield return new WaitForSeconds(waitForGenerateFriendTime);

        // After the one-second wait, the friend follows all of its miniGamePositions at a linear
        // pace over friendMoveSpeed seconds, so a larger value gives a slower walk.
        iTween.MoveTo(currentFriendObj, iTween.Hash("path", characterFriend.miniGamePositions, "time", friendMoveSpeed, "easeType", iTween.EaseType.linear));

    }

    public IEnumerator TimeUpCount()
    {
        // The bar drains by a fixed amount per frame, so the round's length depends on frame rate.
        // For example, 0.005 per frame at 60 fps empties a full bar in 200 frames, about 3.3
        // seconds.
        while (MiniGameUIManager.Instance.timeBar.fillAmount > 0 && tapDoor == false)
        {
            MiniGameUIManager.Instance.timeBar.fillAmount -= timeUpCountPerFrame;
            yield return new WaitForEndOfFrame();
        }

        // A door tap sets the outcome by who is outside: bad friends and BoyFriend count as a bad
        // arrival, anyone else as a good one.
        if(tapDoor == true)
        {
            if (currentFriendID == friendIDs[(int)ComingFriendID.BadFriend1] || currentFriendID == friendIDs[(int)ComingFriendID.BadFriend2] || currentFriendID == friendIDs[(int)ComingFriendID.BoyFriend])
            {
                comingFriendState = ComingFriendStates.BadFriendComing;
            }
            else
            {
                comingFriendState = ComingFriendStates.GoodFriendComing;
            }

            door.SetTrigger("Open");
            currentFriendObj.SetActive(false);
            // Waits for the Animator to leave DoorIdle after the trigger, then waits until
            // DoorOpen reaches 99% of its normalized time.
            while (door.GetCurrentAnimatorStateInfo(0).IsName("DoorIdle"))
            {
                yield return null;
            }
            while (door.GetCurrentAnimatorStateInfo(0).IsName("DoorOpen"))
            {
                if (door.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
                {
                    break;
                }
                yield return null;
            }
            currentFriendObj.SetActive(false);
        }
        
        

        // A timeout counts only when fillAmount is exactly 0. A bad visitor sent away saves
        // BonusCoins; a good friend leaving saves nothing.
        if (MiniGameUIManager.Instance.timeBar.fillAmount == 0)
        {
            MiniGameUIManager.HideDoorOpenButton();

            if (currentFriendID == friendIDs[(int)ComingFriendID.BadFriend1] || currentFriendID == friendIDs[(int)ComingFriendID.BadFriend2] || currentFriendID == friendIDs[(int)ComingFriendID.BoyFriend])
            {
                comingFriendState = ComingFriendStates.BadFriendLeaving;
                SaveDataManager.CommonData.SetBonusCoins(BonusCoins);
            }
            else
            {
                comingFriendState = ComingFriendStates.GoodFriendLeaving;
            }
        }

        // Every round ends the same way: one life is spent and the result cut-in is shown.
        GameEnd();

        CutIn();
    }

    /// <summary>
    /// Builds the result overlay under the UIRoot-tagged object. It holds the cut-in prefab for
    /// comingFriendState, a scaled friend clone on the NGUI layer, the outcome message and a
    /// success or failure track. Only the two leaving outcomes play BackWalk.
    /// </summary>
    GameObject CutIn()
    {
        GameObject uiRoot = GameObject.FindWithTag ("UIRoot");

        //cutin object
        GameObject cutInObj = GetCutIn(comingFriendState);
        GameObject cutInInstance = NGUITools.AddChild(uiRoot, cutInObj);
        //音楽
        SoundManager.Instance.StopBGM();


        //characterClone

        GameObject friendObj = GameDataManager.FriendData.GetFriend (currentFriendID);
        GameObject friendClone = NGUITools.AddChild (cutInInstance, friendObj);
        friendClone.transform.localPosition = new Vector3 (0,-150,0);
        friendClone.transform.localScale = new Vector3 (70,70,1);
        friendClone.layer = LayerMask.NameToLayer ("NGUI");

        cutInInstance.transform.localScale = cutInObj.transform.localScale;
        SkeletonAnimation animation = friendClone.GetComponent<SkeletonAnimation> ();
        UILabel comingFriend = cutInInstance.transform.FindChild ("Message").GetComponent<UILabel> ();

        if (comingFriendState == ComingFriendStates.BadFriendLeaving)
        {
            animation.state.SetAnimation (0, "BackWalk", true);
            comingFriend.text = "坏朋友回去了！\r\r\r\r\r\r";
            SoundManager.Instance.PlayMusic((int)GameDataManager.Sound.Music.DoorSuccess);
        }
        else if (comingFriendState == ComingFriendStates.GoodFriendLeaving)
        {
            animation.state.SetAnimation (0, "BackWalk", true);
            comingFriend.text = "好朋友回去了…\r\r\r\r\r\r\r\r\r\r";
            SoundManager.Instance.PlayMusic((int)GameDataManager.Sound.Music.DoorFailed);
        }
        else if (comingFriendState == ComingFriendStates.BadFriendComing)
        {
            comingFriend.text = "坏朋友来玩了…\r\r\r\r\r\r\r\r\r\r\r\r";
            SoundManager.Instance.PlayMusic((int)GameDataManager.Sound.Music.DoorFailed);
        }
        else if (comingFriendState == ComingFriendStates.GoodFriendComing)
        {
            comingFriend.text = "好朋友来玩了\r\r\r\r\r\r\r\r\r";
            SoundManager.Instance.PlayMusic((int)GameDataManager.Sound.Music.DoorSuccess);
        }
        

        return cutInInstance;
    }

    /// <summary>
    /// Picks the cut-in prefab by the state's enum value. Both arrival outcomes also save the
    /// friend as the coming friend, which RoomManager.GenerateBonus later resets to 0.
    /// </summary>
    GameObject GetCutIn(ComingFriendStates comingState)
    {
        if (comingState == ComingFriendStates.GoodFriendComing)
        {
            SaveDataManager.CommonData.SetComingFriend (currentFriendID);

            return GameDataManager.CutInData.GetCutIn((int)comingState);
        }
        else if (comingState == ComingFriendStates.BadFriendComing)
        {
            SaveDataManager.CommonData.SetComingFriend (currentFriendID);

            return GameDataManager.CutInData.GetCutIn((int)comingState);
        }
        else if (comingState == ComingFriendStates.BadFriendLeaving)
        {
            return GameDataManager.CutInData.GetCutIn((int)comingState);
        }
        else if (comingState == ComingFriendStates.GoodFriendLeaving)
        {
            return GameDataManager.CutInData.GetCutIn((int)comingState);
        }

        return null;
    }

}
