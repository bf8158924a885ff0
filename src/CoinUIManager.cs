/*
 * Drives the coin shop window. Init locks input, requests product data and shows the saved coin
 * total. In FreeCoinShop it refreshes the share buttons; any other state is switched to CoinShop.
 * OnDisable and HideWindow release input again, and the static isActive flag records whether the
 * shop is open.
 */
using UnityEngine;
using UICommon;
using CustomExtentions;

public class CoinUIManager : GameUIManager {

	public static bool isActive = false;

	#region Variables

	public GameObject scrollView;
	public UILabel coinLabel;
	protected static CoinUIManager instance;

	public ActivateShareButton[] shareButtons;

	public static CoinUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (CoinUIManager)FindObjectOfType(typeof(CoinUIManager));
				if (instance == null)
				{
					Debug.LogError("CoinUIManager Instance Error");
				}
			}
			return instance;
		}
	}
	#endregion

	#region Func

	//init resource and screen.
	public override void Init ()
	{
		isActive = true;
		InputManager.inputEnable = false;

		PurchaseManager.Instance.RequestProductData();

		int coin = SaveDataManager.CharacterData.GetCurrentCoins();
		SetCoin(coin);

		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.FreeCoinShop)
		{
			foreach (var shareButton in shareButtons)
			{
				shareButton.Init();
			}
		}

		// FreeCoinShop is left unchanged; any other state, including Room, is replaced by
		// CoinShop.
		if (GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.FreeCoinShop)
		{
			GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.CoinShop;
		}

		OnInitFnished();
	}

	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished ()
	{
		onInitFinished = true;

		AdManager.Instance.HideIconAd();
		AdManager.Instance.HideBottomIcon();
		TrackEventManager.Instance.OpenCoinShop();
		Debug.Log ("Initialized CoinUIManager");
	}


	void Start()
	{
		Init ();
		SoundManager.Instance.PlayBGM ((int)GameDataManager.Sound.BGM.Shop);
	}

	/// <summary>
	/// On first activation OnEnable runs before Start, while init has not finished, so Start does
	/// the first Init and this only re-initialises on later enables.
	/// </summary>
	void OnEnable ()
	{
		if (GetInitFinished ()) 
		{
			Init ();
		}
	}

	void OnDisable ()
	{
		isActive = false;
		InputManager.inputEnable = true;

		// Menu buttons and the friend button are restored only if the state is Room at the moment
		// of disabling.
		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			RoomUIManager.SetAllMenuButtonActive (true);
			RoomUIManager.Instance.SetFriendButton ();
		}
	}

	public void ResetScrollView ()
	{
		scrollView.GetComponent<UIScrollView> ().ResetPosition ();
	}

	public void HideWindow ()
	{
		// ShopList needs no extra step; Room also hides the black screen before input is
		// re-enabled and the window deactivated.
		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.ShopList)
		{
			// nothing
		}
		else if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			GameStateManager.Instance.HideBlackScreen();
		}

		InputManager.inputEnable = true;
		NGUITools.SetActive(gameObject, false);
	}

	public void SetCoin(int coin)
	{
		coinLabel.text = coin.ToString();
	}


	#endregion

}
