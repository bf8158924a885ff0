/*
 * When the game state is Room, Init reads the visiting friend ID from save data and classifies it
 * against MiniGameManager's friendIDs table. It then starts the matching coroutine, which places
 * copies of that friend's prefab at the room's friend points and, when collection reports true,
 * plays its skit first. The bad path then shows a message and the good path a tutorial. friendObj
 * keeps the last copy spawned, and ShowMessage reads it after OnExit to show one random line for
 * two seconds. After that it saves the exit time and turns menus and input back on. isBadFriend is
 * a static flag that GenerateBadFriend and GenerateOther set and ShowMessage clears.
 */
using UnityEngine;
using System.Collections;

public class FriendManager : Manager 
{
	public int badFriendAppearTime = 86400; //１日
	public int goodFriendAppearTime = 3600; //１時間	
	public const int FriendComingLv = 3;
	public static bool isBadFriend;

	int messageID;
	GameObject friendObj;
	
	//Singleton
    protected static FriendManager instance;
    /// <summary>
    /// Lazy lookup: the first access searches the scene, and if no FriendManager exists it logs an
    /// error and returns null, so callers then fail on use.
    /// </summary>
    public static FriendManager Instance
    {
        get
        {
            if( instance == null )
            {
                instance = (FriendManager)FindObjectOfType( typeof( FriendManager ) );
                if( instance == null )
                {
                    Debug.LogError( "FriendManager Instance Error" );
                }	
            }
			
            return instance;
		}
	}

	//Initialize
	public override void Init()
	{
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            // CheckFriend reads save data again on each call, so all three calls agree only while
            // the stored friend ID stays unchanged; a result of 0 spawns nothing.
            Debug.Log("CheckFriend : " + CheckFriend());
			if (CheckFriend() == 2) 
				StartCoroutine (GenerateBadFriend());
			else if (CheckFriend() == 1)
				StartCoroutine(GenerateGoodFriend());
        }
		// Reported finished at once, without waiting for the started coroutine, so spawning, skit
		// and message can still be running after init counts as done.
		OnInitFnished ();
 	}
	
	//InitCheck
	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}	
	
	//Notice for Initialized
	protected override void OnInitFnished()
	{
		onInitFinished = true;
		Debug.Log("Initialized FriendManager");
	}
	
	//access to save data
	int CheckFriend()
	{
		int friendID = SaveDataManager.CommonData.GetComingFriend ();
		// Result 2 when the ID equals entry 0, 1 or 7 of friendIDs; result 1 when it is above
		// entry 1 and not entry 7. For example, with entry 1 = 5 and entry 7 = 9, ID 6 gives 1, ID
		// 9 gives 2 and ID 4 gives 0.
		if (friendID == MiniGameManager.Instance.friendIDs [0] || friendID == MiniGameManager.Instance.friendIDs [1] || friendID == MiniGameManager.Instance.friendIDs [7])
			return 2;
		if (friendID > MiniGameManager.Instance.friendIDs [1] && friendID != MiniGameManager.Instance.friendIDs [7])
			return 1;
		return 0;
	}
	
	//Generate methods
	IEnumerator GenerateBadFriend()
	{
		isBadFriend = true;

        int friendID = SaveDataManager.CommonData.GetComingFriend();

		GenerateFriend(friendID);

		// When this returns true, the skit is awaited first; only then is the friend marked new
		// and the badge set.
		bool hasItem = SaveDataManager.CollectedData.AddCollectedState(friendID, SaveDataManager.SaveKeys.eKey.CollectedFriend);
		if (hasItem)
		{
			yield return StartCoroutine(PlayStory(friendID));
			SaveDataManager.CollectedData.AddCollectedState(friendID, SaveDataManager.SaveKeys.eKey.NewCollectedFriend);	
			RoomUIManager.Instance.SetNewItemBadge();
		}

		// Shown only after any skit above has finished, because that coroutine is awaited with
		// yield return.
		string messageText = "哎呀坏朋友来的话\n疯狂的打击他！\r\r\r\r\r\r";
		GameStateManager.Instance.ShowMessageWindow(messageText, false);

		yield return null;
	}
	
	IEnumerator GenerateGoodFriend()
	{
        int friendID = SaveDataManager.CommonData.GetComingFriend();

		GenerateFriend(friendID);

		bool hasItem = SaveDataManager.CollectedData.AddCollectedState(friendID, SaveDataManager.SaveKeys.eKey.CollectedFriend);
		if (hasItem)
		{
			yield return StartCoroutine(PlayStory(friendID));
			SaveDataManager.CollectedData.AddCollectedState(friendID, SaveDataManager.SaveKeys.eKey.NewCollectedFriend);	
			RoomUIManager.Instance.SetNewItemBadge();
		}

		TutorialWindowUIManager.Instance.ShowFirstFriendVisited();
		yield return null;
	}

	/// <summary>
	/// Each point's children are destroyed, except those tagged HitEffect, before a fresh copy is
	/// placed there; Destroy is deferred to the end of the frame, so iterating the children is not
	/// disturbed. friendObj ends as the copy at the last point, or keeps its old value if there are
	/// no points. The loaded prefab is returned, not an instance.
	/// </summary>
	GameObject GenerateFriend(int friendID)
	{
		Transform[] friendPoints = RoomManager.GetFriendPoints();
		GameObject friend = GameDataManager.FriendData.GetFriend(friendID);

        // 取り出したフレンドをポイントの数だけ生成
        foreach (Transform point in friendPoints)
        {
            foreach (Transform child in point)
            {
                if (child.tag != "HitEffect")
                {
                    Destroy(child.gameObject);
                }
            }
            friendObj = Instantiate(friend) as GameObject;
			friendObj.transform.parent = point;
			// Takes x and y from the point but keeps the copy's own z, so draw depth comes from
			// the prefab.
			friendObj.transform.position = new Vector3(point.position.x, point.position.y, friendObj.transform.position.z);
			SpriteLayerManager.SetMovingSprite(friendObj);
		}
		return friend;
	}

    /// <summary>
    /// Spawns the given ID directly, without save data, collection state or skit.
    /// </summary>
    public void GenerateOther(int charNum)
    {
        GenerateFriend(charNum);
        isBadFriend = true;

    }

    /// <summary>
    /// マウスオーバー時の各処理 
    /// </summary>
    public void OnExit()
    {
		StartCoroutine(ShowMessage());
    }

    /// <summary>
    /// 画面のタップでメッセージウィンドウを表示
    /// </summary>
    IEnumerator ShowMessage()
    {
        // キャラクターに予めセットしてあるMessageを取得
        CharacterFriend friend = friendObj.GetComponent<CharacterFriend>();
		string[] messagesText = friend.messagesText;
		string charName = friend.charName;
		
		// The int overload of Random.Range excludes the upper bound, so three messages give 0, 1
		// or 2; messagesText must not be empty.
		messageID = Random.Range(0, messagesText.Length);
		
		NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
		CharMessageUIManager.Instance.messageText = messagesText[messageID];
		CharMessageUIManager.Instance.nameText = charName;
        CharMessageUIManager.Instance.Init();

        // Message stays up for two seconds of scaled time before cleanup runs.
        yield return new WaitForSeconds(2.0f);

        // キャラクターのメッセージを非表示にする
        CharMessageUIManager.Instance.SetDisable();
        isBadFriend = false;

        // 最終入室時間を保存
        SaveDataManager.CommonData.SetLastExitTime();

        RoomUIManager.SetAllMenuButtonActive(true);

        RoomUIManager.Instance.SetFriendButton();

        InputManager.inputEnable = true;
    }

    /// <summary>
    /// The prefab is loaded again only for its name, which is the key passed to the skit player.
    /// </summary>
    IEnumerator PlayStory(int friendID)
	{
		GameObject friend = GameDataManager.FriendData.GetFriend(friendID);
		Debug.Log("PlayFriend Story : " + friend.name);
		yield return StartCoroutine (SkitManager.Instance.PlaySkit(friend.name));
	}
} 
