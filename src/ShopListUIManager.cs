/*
 * Drives the shop list screen. Init shows the saved coin count, sets the game state to ShopList,
 * shows or hides ads and may show a one-time tutorial popup. Instance is found lazily with
 * FindObjectOfType; when no such object exists it logs an error and stays null.
 */
using UnityEngine;

public class ShopListUIManager : GameUIManager {
	/// <summary>
	/// The UI labels.
	/// ここを書き換えるときはShopListUIRegister.csも触る
	/// </summary>
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	public enum UILabels {
		Coin,
		None
	}

	protected static ShopListUIManager instance;

	public static ShopListUIManager Instance {

		get {
			if (instance ==null) {

				instance = (ShopListUIManager) FindObjectOfType (typeof ( ShopListUIManager ) );

				if (instance == null) {

					Debug.LogError ("ShopListUIManager Instance Error" );
				} 
			} 
			return instance;
		}
	}

	public override void Init ()
	{
		#region Show Device Coin
		int currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
		SetCoin(currentCoins);
		#endregion
		GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.ShopList;
		OnInitFnished ();
	}

	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished ()
	{
		onInitFinished = true;
		//広告表示
		AdManager.Instance.ShowBottomIcon();
		AdManager.Instance.HideIconAd();

		//移動チュートリアル
		TutorialWindowUIManager.Instance.ShowBuyableItemShopListPopUp();
		Debug.Log("Initialized ShopListUIManager");
	}

	void Start(){
		Init();
		SoundManager.Instance.PlayBGM((int)GameDataManager.Sound.BGM.Shop);
	}

	/// <summary>
	/// OnEnable runs before Start on first activation. The finished-flag check therefore leaves the
	/// first Init to Start and reruns Init only on later enables.
	/// </summary>
	void OnEnable(){
		if(GetInitFinished()){
			Init();
		}
	}

	/// <summary>
	/// Sets the U ILabel.
	/// </summary>
	/// <param name="ui">Ui.</param>
	/// <param name="label">Label.</param>
	public static void SetUILabel(UILabels ui,UILabel label){
		Instance.uiLabels[(int)ui] = label;
	}

	/// <summary>
	/// Sets the coin.
	/// </summary>
	/// <param name="coin">Coin.</param>
	public void SetCoin(int coin){
		// Writes through Instance, so the label of the found scene instance changes even when this
		// is called on another object.
		Instance.uiLabels[(int)UILabels.Coin].text = coin.ToString();
	}
}
