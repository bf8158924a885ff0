/*
 * Runs the game's ads from one persistent scene object. Awake keeps only the first object tagged
 * AdManager alive across scene loads, registers and starts the IMobileSdkAdsUnityPlugin
 * interstitial and icon spots with the Android IDs, and sets up the Android-side gfAndroidPlugin
 * through the current activity. Start then creates and loads a bottom banner. Other scripts reach
 * the object through the lazy Instance lookup to show walls, interstitials and icon ads. The
 * interstitial and icon ads are gated on the game state and on save progress.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;

public class AdManager : MonoBehaviour {

	// 参照解像度
	const float defaultScreenWidth = 640f;
	// アイコン広告表示時のマージン（参照解像度）
	const float defaultTopMargin = 130f;
	const float defaultLeftMargin = 400f;
	// アイコンサイズ（参照解像度）
	const float defaultIconSize = 50f;
	// アイコンマージン（間隔）
	const float defaultIconMargin = 8f;

    // AdMobのID
    public string adMobIDiOS;
    public string adMobIDAndroid;
    /// <summary>
    /// Created in Start. RequestBanner reloads into this same view, so it only works after Start
    /// has run.
    /// </summary>
    BannerView bannerView;

    // i-mobile関係
    public string iMobilePublisherId;

    // ネイティブ広告用
    private string iMobileMediaid;

    // インタースティシャル広告用
    private string iMobileInterstitialSpotid;

    // アイコン広告用
    private string iMobileIconSpotid;

    // ネイティブ広告用
    public string iMobileiOSMediaid;

    // インタースティシャル広告用
    public string iMobileiOSInterstitialSpotid;
    public string iMobileiOSTextInterstitialSpotid;

    // アイコン広告用
    public string iMobileiOSIconSpotid;

    // ネイティブ広告用
    public string iMobileAndroidMediaid;

    // インタースティシャル広告用
    public string iMobileAndroidInterstitialSpotid;
    public string iMobileAndroidTextInterstitialSpotid;

    // アイコン広告用
    public string iMobileAndroidIconSpotid;

    // アイコン広告IDs
    public int adIconID;
    public int adIosIdNoteIcon;
    public int adAndroidIdNoteIcon;
    public int adIosIdShopListIcon;
    public int adAndroidIdShopListIcon;

    // GameFeatのアプリID
    public string gameFeatID;

    public bool gameFeatInit = false;

    // ゲームフィードのプラグイン設定
    AndroidJavaClass gfAndroidPlugin;
    AndroidJavaObject gfActivity;
    // UnityPlayerのAndroidJavaClass作成
    private AndroidJavaClass unityPlayer;

    //インスタンス化したオブジェクトの名前
    protected static AdManager instance;

    /// <summary>
    /// オブジェクトのインスタンスを返す (setはしない)
    /// </summary>
    public static AdManager Instance {
        get {
            // Looks up the first AdManager in the scene and caches it. If none exists, it logs an
            // error and returns null, so callers receive null rather than an exception.
            if( instance == null ) {
                instance = ( AdManager )FindObjectOfType( typeof( AdManager ) );
                if( instance == null ) {
                    Debug.LogError( "AdManager Instance Error" );
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Pixels per reference unit. It is computed only when ShowIconAd first builds the icon view.
    /// </summary>
    private float screenScale;

    // i-mobile SDKの初期化
    void Awake()
    {
        // Objects are counted by tag, not by type. When another tagged object already exists, this
        // one destroys itself and returns before registering any ads, so SDK setup runs only on
        // the surviving object.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("AdManager");
        if(objs.Length > 1) {
            Destroy(this.gameObject);
            return;
        }else{
            // Keeps the banner and the plugin handles alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }

        // Android用のIDを使用する
        iMobileMediaid = iMobileAndroidMediaid;
        // The Android IDs are copied into the private spot fields that the registration, start and
        // show calls read.
        iMobileInterstitialSpotid = iMobileAndroidInterstitialSpotid;
        iMobileIconSpotid = iMobileAndroidIconSpotid;

        // i-mobileのスポット登録
        IMobileSdkAdsUnityPlugin.registerFullScreen(iMobilePublisherId, iMobileMediaid, iMobileInterstitialSpotid);
        // Both spots are registered before start is called for them below. The icon spot is
        // registered as inline.
        IMobileSdkAdsUnityPlugin.registerInline(iMobilePublisherId, iMobileMediaid, iMobileIconSpotid);

        // スポット情報の取得開始
        IMobileSdkAdsUnityPlugin.start(iMobileIconSpotid);
        IMobileSdkAdsUnityPlugin.start(iMobileInterstitialSpotid);

        // The current activity is read from UnityPlayer's static currentActivity and passed to
        // each plugin call.
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // UnityPlayerからactivityを取得
        gfActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // ゲームフィートの設定
        gfAndroidPlugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");

        // ゲームフィート初期化
        gfAndroidPlugin.CallStatic("activateGF", new object[] {
            gfActivity,
            false,
            true,
            true});

        // アイコン広告
        gfAndroidPlugin.CallStatic("initIconAd", //呼出す関数
            gfActivity); //アクティビティ（Activity）
    }

    /// <summary>
    /// Start runs after Awake, so the banner is created once the duplicate check has passed. It
    /// uses the standard banner size at the bottom of the screen and loads at once with an empty
    /// request.
    /// </summary>
    void Start()
    {
        // アンドロイド用のバナー広告のIDセットします
        string adUnitId = adMobIDAndroid;

        //AdMob広告（バナー）の初期化
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        //バナー広告のリクエスト作成
        AdRequest request = new AdRequest.Builder().Build();

        //バナー広告の読み込み
        bannerView.LoadAd(request);
    }


    /// <summary>
    /// ウォール広告を表示
    /// </summary>
    public void ShowWall()
    {
        // The Java classes and the activity are looked up again on every call rather than reused
        // from fields.
        AndroidJavaClass wallPlugin = new AndroidJavaClass("com.amoad.amoadsdk.unity.WallPlugin");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        wallPlugin.CallStatic("showWall", activity);

        // ボタンのクリック回数をトラッキングする
        TrackEventManager.Instance.ShowMoreGames();
    }

    // GameFeatのウォール広告を表示する
    public void ShowGFWall()
    {

        AndroidJavaObject gameFeatAppController = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Builds a new controller object on each call and shows it on the current activity. The
        // same ShowMoreGames tracking as ShowWall follows.
        gameFeatAppController.Call("show", activity);
 
        Debug.Log("Show GF Wall");

        // ボタンのクリック回数をトラッキングする
        TrackEventManager.Instance.ShowMoreGames();
    }

    /// <summary>
    /// インタースティシャル広告を表示
    /// </summary>
	public void ShowInterstitial()
	{
        // ゲーム中の広告表示を排除
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            IMobileSdkAdsUnityPlugin.show(iMobileInterstitialSpotid);
        }
    }


    public void ShowIconAd()
    {
        // ゲーム中の広告表示を排除
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {

			// Icon ads also wait for progress: a saved state ID of 3 or higher, or at least one
			// clear.
			if(SaveDataManager.CharacterData.GetCurrentStateID() >= 3 || SaveDataManager.CharacterData.GetClearedCount() > 0)
			{
				// adIconID 0 means the icon view has not been created yet. The first call builds
				// it and stores the ID that show returns. Later calls only make that view visible
				// again.
				if (this.adIconID == 0) 
				{
					// On screens under 200 dpi the width is doubled before scaling. Example: width
					// 1080 at 400 dpi gives a scale of 1080 / 640 = 1.6875. That yields left
					// 400*1.6875/2 = 337.5, cast to 337, and top 109. It also yields icon size 84,
					// margin 13.5 and layout width ceil(168.75 + 40.5) = 210.
					int width = (Screen.dpi < 200) ? Screen.width * 2: Screen.width;
					this.screenScale = width / AdManager.defaultScreenWidth;

					float halfLeftMargin = defaultLeftMargin * screenScale / 2f;
					float halfTopMargin = defaultTopMargin * screenScale / 2f;
					float iconSize = AdManager.defaultIconSize * screenScale;
					float iconMargin = AdManager.defaultIconMargin * screenScale;

					// アイコン２つを並べて表示するのに必要な表示領域の幅
					float iconViewLayoutWidth = Mathf.Ceil(iconSize * 2 + iconMargin * 3);

					IMobileIconParams iconParams = new IMobileIconParams();
					iconParams.iconSize = (int)iconSize;	//アイコン広告の一つ当たりのサイズを指定
					iconParams.iconViewLayoutWidth = (int)iconViewLayoutWidth;	//アイコンビューの表示領域（幅）
					iconParams.iconNumber = 2;	//表示する広告の個数
					iconParams.iconTitleEnable = false;	//タイトルの表示有効・無効（true=表示、false=非表示）

					// アイコン広告を表示する
					// show(spotId:広告の識別ID,
					//      IMobileSdkAdsUnityPlugin.AdType:広告の種類指定,
					//      x:座標位置の指定,
					//      y:座標位置の指定,
					//      parameter:アイコン広告のパラメータ情報)
					//      返り値 表示スポットのID
					this.adIconID = IMobileSdkAdsUnityPlugin.show(iMobileIconSpotid, IMobileSdkAdsUnityPlugin.AdType.ICON, (int)halfLeftMargin, (int)halfTopMargin, iconParams);
				} 
				else 
				{
					IMobileSdkAdsUnityPlugin.setVisibility(this.adIconID, true);
	            }
            }
        }
    }

    public void HideIconAd() {
        // Hides the view that ShowIconAd created without removing it, so ShowIconAd can later
        // bring it back through setVisibility.
        IMobileSdkAdsUnityPlugin.setVisibility(this.adIconID, false);
    }

    public void ShowBottomIcon() {
    }

    public void HideBottomIcon() {
    }

    public void HandleAdLoaded()
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(string message)
    {
        // Logs the failure message passed for a banner load.
        print("HandleFailedToReceiveAd event received with message: " + message);
    }

    public void HandleAdOpened()
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing()
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed()
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication()
    {
        print("HandleAdLeftApplication event received");
    }

    private void RequestBanner()
    {
        Debug.Log("Call RequestBanner");

        //AdMobバナー広告の読み込み
        AdRequest request = new AdRequest.Builder().Build();
        // Loads a fresh empty request into the banner view created in Start.
        bannerView.LoadAd(request);
    }
}
