/*
 * Shows the game's one-time tutorial popups and the pointing finger icons that go with them. Most
 * Show methods read a saved flag and check owned items or coins, then fill MessageUIManager and
 * activate the shared message window. They store the flag so the popup does not return, and report
 * the step to TrackEventManager. Finger icons are instantiated from a template and kept in
 * fingerIcons until ShowFingerIconOnItemSlot(true) or DestroyMoreSettableFingerIcon removes them.
 * ShowCollectCompleteItemExp starts a chain: five seconds later its icons are removed and
 * AnimTutorialExpGauge runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TutorialWindowUIManager : GameUIManager {
    public List<Transform> fingerIcons;

    protected static TutorialWindowUIManager instance;

    public static TutorialWindowUIManager Instance {

        get {
            if (instance == null) {

                instance = (TutorialWindowUIManager)FindObjectOfType(typeof(TutorialWindowUIManager));

                if (instance == null) {

                    Debug.LogError("TutorialWindowUIManager Instance Error");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Input stays disabled after Init; nothing in this class turns it back on.
    /// </summary>
    public override void Init() {
		InputManager.inputEnable = false;
		OnInitFnished ();
    }

    public override bool GetInitFinished() {
        return onInitFinished;
    }

    protected override void OnInitFnished() {
        onInitFinished = true;
        Debug.Log("Initialized TutorialWindowUIManager");
    }
	/// <summary>
	/// Only the overall finished flag is stored; the per-step flags read by the Show methods are
	/// left as they are.
	/// </summary>
	public void TutorialSkip(){
		//チュートリアルトラッキング
		TrackEventManager.Instance.TutorialSkip();
		SaveDataManager.CommonData.SetTutorialFinished(true);
	}

	/// <summary>
	/// StartTutorial is reported on every call, even after the popup has already been shown once.
	/// </summary>
	public void ShowCollectableRubbish(){
		//一回しか出さない
		bool tutorialFinished = SaveDataManager.RubbishData.GetCollectableRubbishShowUp();
		//トラッキング
		TrackEventManager.Instance.StartTutorial();
		//チュートリアル表示
		if(!tutorialFinished){
			string message = "欢迎回来!\n首先是回收不良道具。\r\r\r\r\r\r\r\r\r\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			// The text and button flag are assigned before MessageUIManager.Init is called, and
			// every popup below repeats this order.
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//回収完了
			SaveDataManager.RubbishData.SetCollectableRubbishShowUp(true);
            //トラッキング
            TrackEventManager.Instance.TutorialStep("CollectableRubbish");
		}
	}

	/// <summary>
	/// Unlike the item popups, this depends only on its own saved flag.
	/// </summary>
	public void ShowFirstLvUpCompleted(){
		bool check = SaveDataManager.CharacterData.GetFirstLvUpCompleted();
		//チュートリアル表示
		if(!check){
			string message = "进行回收和升级的话，可以累积金钱！\n不要无视我哟~\r\r\r\r\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//前回の続き
			SaveDataManager.CharacterData.SetFirstLvUpCompleted(true);
            //トラッキング
            TrackEventManager.Instance.TutorialStep("FirstLvUpCompleted");
        }
	}

	public void ShowBuyableItemPopUp(){
		//一回しか出さない
		bool check = SaveDataManager.ItemData.GetBuyableItemShowUp();
		//バイヤブルアイテム
		int[] buyableItems = SaveDataManager.ItemData.GetOwnItems();
		// The popup needs all three conditions: not shown before, coins at least minItemPrice, and
		// no owned items. With minItemPrice 100 and 150 coins it shows. With 99 coins the flag
		// stays unset and the check repeats on the next call.
		int coin = SaveDataManager.CharacterData.GetCurrentCoins();
		//チュートリアル表示
		if(!check && coin >= GameDataManager.Instance.minItemPrice && buyableItems.Length == 0){
			string message = "你的不良币已经足够了！！\n去买一些道具吧！\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//前回の続き
			SaveDataManager.ItemData.SetBuyableItemShowUp(true);
            //トラッキング
            TrackEventManager.Instance.TutorialStep("BuyableItemPopUp");
        }
	}

	public void ShowBuyableItemShopListPopUp(){
		//一回しか出さない
		bool check = SaveDataManager.ItemData.GetBuyableItemShopList();
		// Because of the early return, the !check term in the test below is always true.
		if(check)
		{
			return;
		}
		//バイヤブルアイテム
		int[] buyableItems = SaveDataManager.ItemData.GetOwnItems();
		int coin = SaveDataManager.CharacterData.GetCurrentCoins();
		//チュートリアル表示
		if(!check && coin >= GameDataManager.Instance.minItemPrice && buyableItems.Length == 0){
			//バナーは非表示
			AdManager.Instance.HideIconAd();
			string message = "选择道具菜单！\r\r\r\r\r\r\r\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//前回の続き
			SaveDataManager.ItemData.SetBuyableItemShopList(true);
            //トラッキング
            TrackEventManager.Instance.TutorialStep("BuyableItemShopList");
        }
	}

	/// <summary>
	/// Same conditions as ShowBuyableItemShopListPopUp, but no tutorial step is reported.
	/// </summary>
	public void ShowBuyableItemShopItemPopUp(){
		//一回しか出さない
		bool check = SaveDataManager.ItemData.GetBuyableItemShopItem();
		if(check)
		{
			return;
		}
		//バイヤブルアイテム
		int[] buyableItems = SaveDataManager.ItemData.GetOwnItems();
		int coin = SaveDataManager.CharacterData.GetCurrentCoins();
		//チュートリアル表示
		if(!check && coin >= GameDataManager.Instance.minItemPrice && buyableItems.Length == 0){
			string message = "把道具放置在房间里\n妹妹的能力会提高哦！\r\r\r\r\r\r\r\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//前回の続き
			SaveDataManager.ItemData.SetBuyableItemShopItem(true);
		}
	}
	/// <summary>
	/// When the popup is due, finger icons are created over the item points. In every other case
	/// the call removes any tracked finger icons instead.
	/// </summary>
	public void ShowSettableItemPopUp(){
		//一回しか出さない
		bool check = SaveDataManager.ItemData.GetSettableShopItem();
		//セッタブルアイテム
		int[] settableItems = SaveDataManager.ItemData.GetOwnItems();
		//チュートリアル表示
		if(!check && settableItems.Length > 0){
			string message = "最多放置3个道具\n点击「＋」选择使用一个道具！\r\r\r\r\r\r\r\r\r\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//指アイコンを表示
			ShowFingerIconOnItemSlot(false);
			//前回の続き
			SaveDataManager.ItemData.SetSettableShopItem(true);
            //トラッキング
            TrackEventManager.Instance.TutorialStep("SettableItemPopUp");
        }
		else{
			//指アイコン非表示
			ShowFingerIconOnItemSlot(true);
		}
	}

	/// <summary>
	/// Passing true destroys every tracked finger icon; passing false creates one per item point.
	/// </summary>
	public void ShowFingerIconOnItemSlot(bool showup){
		//指アイコンアニメーション
		GameObject itemFingerIcon = GameDataManager.Tutorial.GetFingerIcon("finger_icon");
		Transform[] itemArray = RoomManager.GetItemPoints();
		for(int i = 0;i<itemArray.Length;i++){
			// The first two item points are skipped: with five points, indices 2, 3 and 4 are
			// handled. In destroy mode the whole list is cleared once for each such index.
			if( i < 2){continue;}
			if(itemArray.Length > 0){
				if(showup){
					foreach(var finger in fingerIcons){
						if(finger != null){
							Destroy(finger.gameObject);
						}
					}
					fingerIcons.Clear();
					Resources.UnloadUnusedAssets();
				}
				else{
					GameObject fingerIconObject = Instantiate(itemFingerIcon) as GameObject;
					fingerIconObject.SetActive(true);
					iTween.ScaleTo(fingerIconObject,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f));
					// The icon tweens from 1.0 to 0.5 units above the point, offset 0.25 units to
					// its right.
					fingerIconObject.GetComponent<TweenPosition>().from = new Vector3(itemArray[i].transform.position.x+0.25f, itemArray[i].transform.position.y+1.0f, 0);
					fingerIconObject.GetComponent<TweenPosition>().to = new Vector3(itemArray[i].transform.position.x+0.25f, itemArray[i].transform.position.y+0.5f, 0);
					fingerIcons.Add(fingerIconObject.transform);
				}
			}

		}

	}

	/// <summary>
	/// Shows only while this step is unshown and items are owned. The own-item window is closed
	/// before the message opens.
	/// </summary>
	public void ShowCollectableItemExp(){
		bool check = SaveDataManager.ItemData.GetCollectableItemExp();
		//セッタブルアイテム
		int[] settableItems = SaveDataManager.ItemData.GetOwnItems();
		//チュートリアル表示
		if(!check && settableItems.Length > 0){
			//他のUIを表示されないように
			RoomUIManager.Instance.HideOwnItemWindow();
			string message = "道具累积10分钟才有经验。\n现在已经有经验了，回收吧！\r\r\r\r\r\r\r\r\r\r\r\r";
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//前回の続き
			SaveDataManager.ItemData.SetCollectableItemExp(true);
            //トラッキング
            TrackEventManager.Instance.TutorialStep("CollectableItemExp");
        }
	}

	public void ShowCollectCompleteItemExp(){
		bool itemExpCheck = SaveDataManager.ItemData.GetCollectCompleteItemExp();
		//セッタブルアイテム
		int[] settableItems = SaveDataManager.ItemData.GetOwnItems();
		//指アイコンアニメーション
		GameObject itemFingerIcon = GameDataManager.Tutorial.GetFingerIcon("finger_icon");
		Transform[] itemArray = RoomManager.GetItemPoints();
		// The condition has no dependence on i; the flag is set inside the loop, so the message
		// and icon appear only for the first point.
		for(int i = 0;i<itemArray.Length;i++){
			if(itemArray.Length > 0 && !itemExpCheck && settableItems.Length > 0){
				string message = "知道吗？有\n３个商品的话超级棒的呢。\r\r\r\r\r";
				NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
				MessageUIManager.Instance.messageText = message;
				MessageUIManager.Instance.btnDisable = false;
				MessageUIManager.Instance.Init();
				GameObject fingerIconObject = Instantiate(itemFingerIcon) as GameObject;
                fingerIconObject.SetActive(true);
                iTween.ScaleTo(fingerIconObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f));
				fingerIconObject.GetComponent<TweenPosition>().from = new Vector3(itemArray[i].transform.position.x+0.25f, itemArray[i].transform.position.y+1.0f, 0);
				fingerIconObject.GetComponent<TweenPosition>().to = new Vector3(itemArray[i].transform.position.x+0.25f, itemArray[i].transform.position.y+0.5f, 0);
                fingerIcons.Add(fingerIconObject.transform);
				//チュートリアルを完了したサイン
				SaveDataManager.ItemData.SetCollectCompleteItemExp(true);
				itemExpCheck = true;
				StartCoroutine(DestroyMoreSettableFingerIcon(true));
                //トラッキング
                TrackEventManager.Instance.TutorialStep("CollectCompleteItemExp");
            }



		}
	}

	IEnumerator AnimTutorialExpGauge(){
		#region ゲージチュートリアル
		string messagesText = "道具的经验值有很多种。\n在商店里查看道具就能明白了！\r\r\r\r\r\r";
		NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
		MessageUIManager.Instance.messageText = messagesText;
		MessageUIManager.Instance.btnDisable = false;
		MessageUIManager.Instance.Init();
		GameObject fingerIcon = GameDataManager.Tutorial.GetFingerIcon("finger_icon");
		GameObject fingerIconObject = Instantiate(fingerIcon) as GameObject;
		fingerIconObject.SetActive(true);
		iTween.ScaleTo(fingerIconObject,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f));
		//ゲージの位置を取得
		UIProgressBar fingerPosition = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Creativity];
		GameObject uiCamera = GameObject.FindWithTag("UICamera");
		// The bar's world position is taken to screen space through the UI camera, then back to
		// world space through the main camera. The Vector2 conversion drops depth, so the screen
		// point is passed on with z = 0.
		Vector2 screenPos = uiCamera.camera.WorldToScreenPoint(fingerPosition.gameObject.transform.position);
		Vector2 collectPostion = Camera.main.ScreenToWorldPoint(screenPos);

		// Rotating 180 degrees about x flips the finger vertically. It then tweens from 0.5 to 1.0
		// units below the bar.
		fingerIconObject.transform.rotation = Quaternion.Euler(new Vector3(180.0f,0.0f,0.0f));
		fingerIconObject.GetComponent<TweenPosition>().from = new Vector3(collectPostion.x, collectPostion.y -0.5f, 0f);
		fingerIconObject.GetComponent<TweenPosition>().to = new Vector3(collectPostion.x, collectPostion.y -1.0f, 0f);
		fingerIcons.Add(fingerIconObject.transform);
		//ゲージが伸びるアニメーション
		for(int i=0;i<3;i ++){
			// Makes three passes over every bar. The Level bar is not animated but still costs a
			// 0.5 second wait, so with N bars the loop takes 1.5 × N seconds; 6 bars give 9
			// seconds.
			foreach (var gauge in RoomUIManager.Instance.uiPrressBars)
			{
				if(gauge != RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Level]){
					RoomUIManager.Instance.GaugeAnim(gauge,0.5f);
				}
				yield return new WaitForSeconds(0.5f);
			}
		}

		// Passing false ends the chain: the finger is removed after five more seconds and nothing
		// further starts.
		StartCoroutine(DestroyMoreSettableFingerIcon(false));
		#endregion
	}

	IEnumerator DestroyMoreSettableFingerIcon(bool isNext){
		////5秒後に消す、ゲージのチュートリアル移行
		yield return new WaitForSeconds(5);
		// Entries already destroyed elsewhere compare equal to null in Unity and are skipped.
		foreach(var fingerObj in fingerIcons){
			if(fingerObj != null){
				Destroy(fingerObj.gameObject);
			}
		}
		fingerIcons.Clear();
		Resources.UnloadUnusedAssets();
		if(isNext){
			StartCoroutine(AnimTutorialExpGauge());
		}
	}

	public void ShowFriendUnlocked(){
		bool friendCheck = SaveDataManager.CharacterData.GetFriendGameUnlocked();
		if(!friendCheck){
			//他のUIを表示されないように
			RoomUIManager.Instance.HideOwnItemWindow();
			string message = "你有朋友来了！\n试试点点看《朋友》菜单！\r\r\r\r\r\r";
			//前回の続き
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
            //トラッキング
            TrackEventManager.Instance.TutorialStep("FriendGameUnlocked");
            SaveDataManager.CharacterData.SetFriendGameUnlocked(true);
		}
	}

	/// <summary>
	/// Besides marking the tutorial complete, this sets the same CollectableItemExp flag that
	/// ShowCollectableItemExp checks, so that popup no longer appears afterwards.
	/// </summary>
	public void ShowFirstFriendVisited(){
		bool firstFriendVisited = SaveDataManager.CharacterData.GetFirstFriendVisited();
		if(!firstFriendVisited){
			//他のUIを表示されないように
			RoomUIManager.Instance.HideOwnItemWindow();
			string message = "朋友来玩了！\n点击回收经验吧！！\r\r\r\r\r\r\r\r\r\r";
			//前回の続き
			NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject,true);
			MessageUIManager.Instance.messageText = message;
			MessageUIManager.Instance.btnDisable = false;
			MessageUIManager.Instance.Init();
			//ここでアイテム回収を解除する
			SaveDataManager.ItemData.SetCollectableItemExp(true);
			//チュートリアル完了
			TrackEventManager.Instance.TutorialStep("ShowFirstFriendVisited");
			TrackEventManager.Instance.TutorialCompleted();
			SaveDataManager.CharacterData.SetFirstFriendVisited(true);
			SaveDataManager.CommonData.SetTutorialFinished(true);
		}
	}
}
