/*
 * Sends gameplay analytics through FlurryAndroid. Start opens the session, and each public method
 * logs one named event, most with a small string dictionary built from its arguments. Integer IDs
 * and counts are converted to strings before sending. Play Game and Open Help are logged as timed
 * events, and CloseHelp ends the Open Help timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackEventManager : MonoBehaviour {
	/// <summary>
	/// Found on first access; logs an error and returns null when no manager is in the scene.
	/// </summary>
	public static TrackEventManager Instance {
		get {
			if(instance == null){
				instance = (TrackEventManager)FindObjectOfType(typeof(TrackEventManager));
				if(instance == null) {
					Debug.LogError("TrackEventManager Instance Error");
				}
			}
			return instance;
		}
	}
	protected static TrackEventManager instance;
	
	private const string flurryToken = "YOUR_FLURRY_API_KEY";
	
	/// <summary>
	/// Survives scene loads; when more than one TrackEventManager-tagged object exists, this copy
	/// destroys itself.
	/// </summary>
	void Awake()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("TrackEventManager");
		
		if (objs.Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () 
	{
		FlurryAndroid.onStartSession(flurryToken, false, false);
	}

	//遊び開始
	public void PlayGame()
	{
		// The true argument makes Play Game a timed event; no method here ends it.
		FlurryAndroid.logEvent("Play Game",true);
	}
	
	//チュートリアル開始
	public void StartTutorial()
	{
		FlurryAndroid.logEvent ("Tutorial Start",false);
	}
	//チュートリアル段階(step)
	public void TutorialStep(string stepName)
	{
		// The step goes into the event name, so step "2" logs "Tutorial 2" as its own event rather
		// than as a parameter.
		FlurryAndroid.logEvent (string.Format ("Tutorial {0}",stepName),false);
	}

	//チュートリアルスキップ
	public void TutorialSkip()
	{
		FlurryAndroid.logEvent ("Tutorial Skip",false);
	}

	//チュートリアル終了
	public void TutorialCompleted()
	{
		FlurryAndroid.logEvent ("Tutorial Completed",false);
	}
	//ゴミ拾った回数
	public void CollectedRubbish(int rubbishID)
	{
	// Parameter values must be strings, so rubbishID 7 is sent as "7".
	Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add ("rubbishID",System.Convert.ToString(rubbishID));
		FlurryAndroid.logEvent ("Collected Rubbish", parameters, false);
	}

	//お店へ入った回数（店名別）
	public void GoToShop(string shopName)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add ("shopName",shopName);
		FlurryAndroid.logEvent ("Go To Shop", parameters ,false);	
	}

	//お店で買い物した回数（itemID別）
	public void BuyItem(int itemID)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add ("itemID",System.Convert.ToString(itemID));
		FlurryAndroid.logEvent ("Buy Item", parameters, false);
	}
	//アイテムを交換した回数	どこに何をセットしたか
	public void SetItem(int slotID, int itemID)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add ("slotID",System.Convert.ToString(slotID));
		parameters.Add ("itemID",System.Convert.ToString(itemID));
		FlurryAndroid.logEvent ("Set Item",parameters, false);
	}

	//アイテムを獲得した回数	itemID
	public void CollectedItem(int itemID)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add ("itemID",System.Convert.ToString(itemID));
		FlurryAndroid.logEvent ("Collected ItemID",parameters, false);
	}
	//図鑑を開いた回数（図鑑名別）　noteName
	public void ShowNote(string noteName)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("noteName",noteName);
		FlurryAndroid.logEvent ("Show Note",parameters, false);
	}

	//ゴミを表示させた回数（rubbishID別）
	public void ShowRubbishDetails(int rubbishID)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("rubbishID",System.Convert.ToString(rubbishID));
		FlurryAndroid.logEvent ("Show Rubbish Details",parameters, false);
	}

	//コインショップ開いた回数
	public void OpenCoinShop()
	{
		FlurryAndroid.logEvent ("Open CoinShop", false);
	}

	//課金ポイント買う ボタンをクリックした回数　coinNumber別 
	public void ClickBuyCoin(int coins)
	{
		// ClickBuyCoin and BuyCompleteCoin use the same coins key, so attempts and completions
		// line up per amount.
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("coins",System.Convert.ToString(coins));
		FlurryAndroid.logEvent ("Click BuyCoin",parameters, false);
	}
	//課金完了回数	（課金額別）
	public void BuyCompleteCoin(int coins)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("coins",System.Convert.ToString(coins));
		FlurryAndroid.logEvent ("Buy Complete Coin",parameters, false);
	}

	//遊び方開いた回数 
	public void OpenHelp()
	{
		// Logged as a timed event; CloseHelp ends it by the same name, so the two strings must
		// stay identical.
		FlurryAndroid.logEvent ("Open Help", true);
	}

	//遊び方の滞在時間 
	public void CloseHelp()
	{
		FlurryAndroid.endTimedEvent ("Open Help");
	}

	//シェアボタンをクリックした回数 
	public void ClickShare(string snsName)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("snsName",snsName);
		FlurryAndroid.logEvent ("Click Share",parameters, false);
	}
	//シェア成功した回数（SNS別）
	public void ShareComplete(string snsName)
	{
		// ShareManager calls this with "facebook" or "twitter" only when a reward is granted.
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("snsName",snsName);
		FlurryAndroid.logEvent ("Share Complete",parameters, false);
	}

	public void ShowMoreGames()
	{
		FlurryAndroid.logEvent ("Show MoreGames", false);
	}

	//レベルアップした回数（レベル別）
	public void LevelUp(int level, string expType)
	{
		// Type and level go into the name: expType "A" with level 3 logs "Level Up A 3".
		FlurryAndroid.logEvent (string.Format ("Level Up {0} {1}",expType,System.Convert.ToString(level)), false);
	}
	//エンディングバツを押した回数（１も含めて）
	public void ReplayGame(int replayTimes)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("replayCount",System.Convert.ToString(replayTimes));
		FlurryAndroid.logEvent ("Replay Times",parameters, false);
	}

	public void Ending(string jobName)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add("jobName",jobName);
		FlurryAndroid.logEvent ("Ending",parameters, false);
	}

	public void CloseGame()
	{
	}
}
