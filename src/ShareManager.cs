/*
 * Shares a full-screen screenshot with a fixed message to Facebook, Twitter or the share sheet,
 * and pays a one-time coin reward per network. Each share coroutine waits for end of frame,
 * encodes the screen to PNG, writes it under persistentDataPath and hands it on. Results arrive
 * through the Prime31 events subscribed in OnEnable, or through the Twitter coroutine itself, and
 * reach the string handlers. These show a message and call the bool handlers, which grant the
 * reward once using saved flags.
 */
using UnityEngine;
using System.Collections;
using System;

using System.IO;

public class ShareManager : MonoBehaviour {

	/// <summary>
	/// Finds the scene's ShareManager on first access; logs an error and returns null if there is
	/// none.
	/// </summary>
	public static ShareManager Instance {
		get {
			if(instance == null){
				instance = (ShareManager)FindObjectOfType(typeof(ShareManager));
				if(instance == null) {
					Debug.LogError("ShareManager Instance Error");
				}
			}
			return instance;
		}
	}
	protected static ShareManager instance;


	public CoinUIManager coinUIMng;
	public const string shareMessage = "妹がドヤンキーになっちゃったけど、僕は元気です【こんな妹に誰がした】放置育成ゲーム #KonnaImouto\n[iOS]http://ios.app.example\n[Android]http://android.app.example";
	public const string appPageLink = null;
	public string playstoreLink;

	public string twitterKey = "YOUR_TWITTER_CONSUMER_KEY";
	public string twitterSecret = "YOUR_TWITTER_CONSUMER_SECRET";


	// Use this for initialization
	void Start () {
		Prime31.FacebookCombo.init();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShareToFacebook()
	{
		StartCoroutine(shareSettingToFB());
	}
	public void ShareToTwetter()
	{
		StartCoroutine(shareSettingToTwitter());
	}
	
	/// <summary>
	/// The four handlers are attached only while enabled, and OnDisable removes the same four, so
	/// the static events keep no reference to a disabled manager.
	/// </summary>
	void OnEnable()
	{
		Prime31.FacebookManager.facebookComposerCompletedEvent +=facebookComposerCompletedEvent;
		Prime31.TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
		Prime31.TwitterManager.requestDidFinishEvent += twitterRequestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent += twitterRequestDidFailEvent;
		
	}
	
	
	void OnDisable()
	{
		// Remove all the event handlers
		Prime31.FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;
		
		// Remove all the event handlers
		Prime31.TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
		Prime31.TwitterManager.requestDidFinishEvent -= twitterRequestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent -= twitterRequestDidFailEvent;
		
	}

	/// <summary>
	/// Grants shareReward only on success while the saved Facebook flag is unset, then sets the
	/// flag, so later shares add nothing; the coin UI is refreshed afterwards.
	/// </summary>
	void facebookComposerCompletedEvent( bool didSucceed ){
		if(didSucceed){
			if(!SaveDataManager.CommonData.GetShareFB()){
				SaveDataManager.CharacterData.AddCoins(GameDataManager.Instance.shareReward);
				SaveDataManager.CommonData.SetShareFB(true);
				TrackEventManager.Instance.ShareComplete("facebook");
				coinUIMng.Init();
			}
		}
	}
	/// <summary>
	/// Same one-time rule as Facebook, keyed on the separate Twitter flag.
	/// </summary>
	void tweetSheetCompletedEvent( bool didSucceed ){
		if(didSucceed){
			if(!SaveDataManager.CommonData.GetShareTwetter()){
				SaveDataManager.CharacterData.AddCoins(GameDataManager.Instance.shareReward);
				SaveDataManager.CommonData.SetShareTwetter(true);
				TrackEventManager.Instance.ShareComplete("twitter");
				coinUIMng.Init();
			}
		}
	}

	/// <summary>
	/// Overload passed to postImage as its callback. A non-null error shows the failure message and
	/// reports false; otherwise it shows the completion message and reports true.
	/// </summary>
	void facebookComposerCompletedEvent( string error, object result ) {
		if( error != null ) {
			string message = "シェアに失敗しました。";
			GameStateManager.Instance.ShowMessageWindow(message,false);
			facebookComposerCompletedEvent(false);
			Debug.Log( "facebookComposerCompletedEvent: " + error );
		} else {
			string message = "シェアが完了しました。";
			GameStateManager.Instance.ShowMessageWindow(message,false);
			facebookComposerCompletedEvent(true);
		}
	}
	
	
	/// <summary>
	/// Shared Twitter result path for both request events and the intent coroutine; a null error
	/// means success.
	/// </summary>
	void twitterPostCompletedEvent( string error ) {
		if( error != null ){
			string message = "シェアに失敗しました。";
			GameStateManager.Instance.ShowMessageWindow(message,false);
			tweetSheetCompletedEvent(false);
		} else {
			string message = "シェアが完了しました。";
			GameStateManager.Instance.ShowMessageWindow(message,false);
			tweetSheetCompletedEvent(true);
		}
	}
	
	void twitterRequestDidFailEvent( string error ) {
		twitterPostCompletedEvent( error );
		Debug.Log( "requestDidFailEvent: " + error );
	}
	
	void twitterRequestDidFinishEvent( object result ) {
		if( result != null ) {
			twitterPostCompletedEvent( null );
			Debug.Log( "requestDidFinishEvent" );
		}
	}

	IEnumerator shareSettingToFB()
	{
		// ReadPixels needs the frame fully rendered, so the capture waits for end of frame.
		yield return new WaitForEndOfFrame();

		// The texture is destroyed once encoded because only the PNG bytes are used afterwards.
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		// The timestamp stops at the hour, so all captures within one hour reuse and overwrite the
		// same file.
		string screenshotFilename = string.Format ("ImoutoScreenshot{0}.png", DateTime.Now.ToString ("yyyyMMddHH"));
		string path = Path.Combine( Application.persistentDataPath, screenshotFilename);
		File.WriteAllBytes( path, bytes );
		
		//シェア処理
		Prime31.Facebook.instance.postImage(bytes, shareMessage, facebookComposerCompletedEvent);
	}

	IEnumerator shareSettingToTwitter()
	{
		yield return new WaitForEndOfFrame();

		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		string screenshotFilename = string.Format ("ImoutoScreenshot{0}.png", DateTime.Now.ToString ("yyyyMMddHH"));
		string path = Path.Combine( Application.persistentDataPath, screenshotFilename);
		File.WriteAllBytes( path, bytes );
		Debug.Log("File image path: "+path);
		//シェア処理
		TwitterIntent.Send(shareMessage,playstoreLink,path);
		//3秒間完了操作
		yield return new WaitForSeconds(3.0f);
		// TwitterIntent.Send gives no result here, so success is reported after a three-second
		// wait, which grants the Twitter reward if it is unclaimed.
		twitterPostCompletedEvent (null);
	}

	public void OpenShareSheet()
	{
		StartCoroutine(openShareSheet());
	}

	/// <summary>
	/// Captures the screen the same way, but passes the file to the share sheet with no link and
	/// reports no completion, so no reward is paid.
	/// </summary>
	IEnumerator openShareSheet()
	{
		yield return new WaitForEndOfFrame();
		
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		string screenshotFilename = string.Format ("ImoutoScreenshot{0}.png", DateTime.Now.ToString ("yyyyMMddHH"));
		string path = Path.Combine( Application.persistentDataPath, screenshotFilename);
		File.WriteAllBytes( path, bytes );
		
		//シェア処理
		SocialConnector.Share(shareMessage, null, path);
	}

	/// <summary>
	/// Reads a whole file into memory; closing the reader closes the stream too.
	/// </summary>
	byte [] LoadBytes(string path)
	{
		FileStream fileStream = new FileStream(path,FileMode.Open);
		BinaryReader binaryReader = new BinaryReader(fileStream);
		byte [] bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
		
		binaryReader.Close();
		return bytes;
	}

	/// <summary>
	/// Encodes the current state's character sprite to the same hour-stamped path that screenshots
	/// use, and returns null.
	/// </summary>
	private string GetCurrentLvImage()
	{

		// 画像データを取得
		int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
		State currentState = GameDataManager.CharacterData.GetState(currentStateID);
		string charObj = currentState.charObject;
		GameObject charObjRes = GameDataManager.Note.GetItem(charObj);
		Sprite charSprite = charObjRes.GetComponent<SpriteRenderer>().sprite;
		Texture2D tex = textureFromSprite(charSprite);
		byte[] bytes = tex.EncodeToPNG();
		string screenshotFilename = string.Format("ImoutoScreenshot{0}.png",DateTime.Now.ToString("yyyyMMddHH"));
		string path = Path.Combine(Application.persistentDataPath, screenshotFilename);
		File.WriteAllBytes(path, bytes);
		return null;
	}

	/// <summary>
	/// Only width is compared. Example: a 64-wide sprite on a 512-wide atlas is copied into a new
	/// 64-wide texture, while a sprite as wide as its texture returns that texture itself.
	/// </summary>
	private Texture2D textureFromSprite(Sprite sprite)
	{
		if(sprite.rect.width != sprite.texture.width)
		{
			Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
			Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x, 
			                                             (int)sprite.textureRect.y, 
			                                             (int)sprite.textureRect.width, 
			                                             (int)sprite.textureRect.height);
			newText.SetPixels(newColors);
			newText.Apply();
			return newText;
		} else
			return sprite.texture;
	}

}
