/*
 * Fills one note entry from game data. Init looks up the note asset by assetName, copies its ID,
 * name, details, coin, rarity and sprite into widgets, and compares the ID against two saved ID
 * lists: collected and still-new. The widget arrays are indexed by the enums and filled by
 * NoteItemUIRegister children through the Set* methods, so those slots must be filled before Init
 * reads them. Uncollected entries are covered with a sticker and locked. In thumbnail mode a click
 * loads this entry into the shared details window.
 */
using UnityEngine;
using System.Collections;

#region UI NoteItem Kind 
/*
 * ノートにアイテム情報　追加時に登録する
 * "Note/@ItemAssetName@/"
 * アイテム情報
 * アイテム画像
 * 詳細
 * コイン
 * 星（レアリティ）
 * その他飾りつけ
 */
#endregion 

public class NoteItemUIManager : GameUIManager {

	/// <summary>
	/// Taken from the NoteItem data in Init and searched for in the saved ID arrays.
	/// </summary>
	public int itemID;
	/// <summary>
	/// Key for the saved list of collected item IDs; IDs missing from it put the entry into its
	/// locked state.
	/// </summary>
	public SaveDataManager.SaveKeys.eKey saveKey;
	/// <summary>
	/// Key for the saved list of IDs still flagged as new; an ID is removed once the entry is
	/// viewed or clicked.
	/// </summary>
	public SaveDataManager.SaveKeys.eKey newCollectedSaveKey ;

	public string assetName ;
	private NoteItem itemData ;

	public GameObject newLabel;
	public Vector2 labelOffset ;
	private GameObject newLabelObj;

	public GameObject unKnownSticker ;

	public UIButton storyPlayButton ;
	public UIButton shareButton ;

	/// <summary>
	/// Set when the item is uncollected; OnClick does nothing while it is true.
	/// </summary>
	public bool buttonDisable;

	/// <summary>
	/// Selects the sizing preset SetItemImage applies after making the sprite pixel-perfect; None
	/// skips resizing.
	/// </summary>
	public Resize resizeImage = Resize.None ;
	public ItemType itemType = ItemType.None ;

	public enum Resize
	{
		S,
		M, // Resize M 
		L,
		None = 3 ,
	}


	public enum ItemType
	{
		Icon , //一覧アイコン
		Details , // 詳細
		None ,
	}
	/// <summary>
	/// When true, clicks open the details window; when false, disabling an icon entry clears its
	/// new flag.
	/// </summary>
	public bool thumNailsMode;

	public enum UILabels 
	{
		ItemName=0,
		ItemDetails=1 ,
		Coin=2 ,
		/// <summary>
		/// None doubles as the number of real labels and sizes uiLabels to 3 slots; the other enums
		/// below follow the same pattern.
		/// </summary>
		None =3 ,
	}
	
	/// <summary>
	/// A slot stays null if no child registers for it, which is why the setters check for null
	/// before writing.
	/// </summary>
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	public enum Sprites 
	{
		ItemImage=0,
		None=1,
	}
	
    public UI2DSprite[] itemImages = new UI2DSprite[(int)Sprites.None];
	
	public enum UIButtons
	{
		Confirm=0 ,
		None=1 ,
	}
	
	public UIButton[] uiButtons = new UIButton[(int)UIButtons.None];

	public enum NormalSprites
	{
		Star1=0 ,
		Star2=1 ,
		Star3=2 ,
		Star4=3 ,
		Star5=4 ,
		None=5 ,
	}

	public UISprite[] stars = new UISprite[(int)NormalSprites.None];

	#region Initial
	public override void Init(){

		// 現在の選択ノートの名称を使用して情報を取得する。
		GameObject itemObj = GameDataManager.Note.GetItem(assetName);
		itemData = itemObj.GetComponent<NoteItem>();
		itemID = itemData.itemID;
		SpriteRenderer itemImage = itemObj.GetComponent<SpriteRenderer>() ;

		// 購入状態かどうかで変化
		int[] collectedItemData = SaveDataManager.CollectedData.GetCollectedData(saveKey);

		int[] newCollectedData = SaveDataManager.CollectedData.GetCollectedData (newCollectedSaveKey);

		SetItemName ( itemData.itemName );
		SetItemDetails ( itemData.details );

		// Only the details view shows coin and stars; icon entries show the new badge instead.
		if ( itemType == ItemType.Details){
			SetItemCoin ( itemData.coin );
			SetRare ( itemData.rare );
		}else{
			SetNewItem ( newCollectedData );
		}
		
		// Runs as a coroutine, so the image is only set at the end of the frame, after Init has
		// returned.
		StartCoroutine(SetItemImage ( itemImage.sprite ));

		// アイテムが購入状態にない場合
		SetItemDesable ( collectedItemData);

	
		
		OnInitFnished();
		
	}

	public override bool GetInitFinished(){
		return onInitFinished ;
	}
	
	protected override void OnInitFnished(){
		
		onInitFinished = true ;
		Debug.Log ("Initialized NoteItemUIManager") ;
	}
	#endregion

	#region set method, order to order XD
	public void SetUILabel(UILabels ui , UILabel label ){
		uiLabels [(int)ui] = label;
	}


	public void SetSpriteImage(Sprites sp , UI2DSprite sprite ){
		itemImages [(int)sp] = sprite;
	}

	public void SetNormalSpriteImage(NormalSprites sp , UISprite sprite){
		stars [(int)sp] = sprite;
	}

	public void SetUIButton(UIButtons btn , UIButton button ){
		uiButtons [(int)btn] = button;
	}

	private void SetItemName( string itemName ){
		
		// A null or empty name leaves the label's existing text unchanged.
		if ( !string.IsNullOrEmpty ( itemName ) && uiLabels[(int)UILabels.ItemName] != null) {
			uiLabels[(int)UILabels.ItemName].text = itemName ;	
		}

	}

	private void SetItemDetails( string itemDetails){
		
		if ( !string.IsNullOrEmpty ( itemDetails ) && uiLabels[(int)UILabels.ItemDetails] != null) {
			uiLabels[(int)UILabels.ItemDetails].text = itemDetails ;	
		}

	}



	private void SetItemCoin (int coin){
		
		// A coin value of 0 or less leaves the coin label unchanged.
		if ( coin > 0 && uiLabels[(int)UILabels.Coin] != null) {
			uiLabels[(int)UILabels.Coin].text = coin.ToString () ;	
		}
	}

	private void SetRare(int rare){
		
		
		// Colors the first rare stars orange and the rest light gray; for example, rare 3 gives
		// stars 1 to 3 orange and stars 4 and 5 gray. Values above 5 hit default and change
		// nothing. Only Star1 is checked for null, so the other four must be registered whenever
		// Star1 is.
		if ( rare > 0 && stars[(int)(NormalSprites.Star1)] != null) {
			
			UISprite star1 = stars [(int)NormalSprites.Star1];
			UISprite star2 = stars [(int)NormalSprites.Star2];
			UISprite star3 = stars [(int)NormalSprites.Star3];
			UISprite star4 = stars [(int)NormalSprites.Star4];
			UISprite star5 = stars [(int)NormalSprites.Star5];

			switch( rare){
			case 1:
				// set star 1
				star1.color = Extensions.orenge(new Color());
				star2.color = Extensions.lightGray(new Color());
				star3.color = Extensions.lightGray(new Color());
				star4.color = Extensions.lightGray(new Color());
				star5.color = Extensions.lightGray(new Color());

				break;
			case 2:
				// set star 2

				star1.color = Extensions.orenge(new Color());
				star2.color = Extensions.orenge(new Color());
				star3.color = Extensions.lightGray(new Color());
				star4.color = Extensions.lightGray(new Color());
				star5.color = Extensions.lightGray(new Color());
				
				break;
				
			case 3:
				// set star 3
				star1.color = Extensions.orenge(new Color());
				star2.color = Extensions.orenge(new Color());
				star3.color = Extensions.orenge(new Color());
				star4.color = Extensions.lightGray(new Color());
				star5.color = Extensions.lightGray(new Color());
				
				break;
			case 4:
				// set star 4
				star1.color = Extensions.orenge(new Color());
				star2.color = Extensions.orenge(new Color());
				star3.color = Extensions.orenge(new Color());
				star4.color = Extensions.orenge(new Color());
				star5.color = Extensions.lightGray(new Color());
				
				break;
				
			case 5:
				// set star 5
				star1.color = Extensions.orenge(new Color());
				star2.color = Extensions.orenge(new Color());
				star3.color = Extensions.orenge(new Color());
				star4.color = Extensions.orenge(new Color());
				star5.color = Extensions.orenge(new Color());
				
				break;
				
			default:
				break;
			}

		
				
		}
	}

	private IEnumerator SetItemImage ( Sprite sprite ){

		yield return new WaitForEndOfFrame ();

		UI2DSprite uiSprite = itemImages [(int)Sprites.ItemImage];

		uiSprite.sprite2D = sprite;
		uiSprite.MakePixelPerfect ();

		// L and M always resize. S resizes only when the pixel-perfect sprite reaches the preset
		// height or width, so smaller images keep their native size.
		if (resizeImage == Resize.L) {
			UIResizeImageL.SetImageSize();
			UIResizeImage.GetResizeImageSize (uiSprite);

		} else if (resizeImage == Resize.M) {

			UIResizeImageM.SetImageSize();
			UIResizeImage.GetResizeImageSize (uiSprite);
			
		} else if (resizeImage == Resize.S) {
			
			UIResizeImageS.SetImageSize();
			
			if ( uiSprite.height >= UIResizeImage.height || uiSprite.width >= UIResizeImage.width ) {
				
				UIResizeImage.GetResizeImageSize ( uiSprite );
			
			}
		}
		

	}

	void SetItemDesable( int [] collectedItem){
		// set ? bt disable

		int index = System.Array.IndexOf (collectedItem , itemID );

		// item not found index
		if (index < 0) {

			UI2DSprite itemImage = itemImages[ (int)(Sprites.ItemImage) ];

			// The sticker is placed at the image's local position and the image itself is hidden,
			// so the sticker takes its place.
			GameObject questionSticker = NGUITools.AddChild(this.gameObject , unKnownSticker);

			questionSticker.transform.localPosition = itemImage.transform.localPosition;

			NGUITools.SetActive (itemImage.gameObject , false);
			if ( storyPlayButton != null ){ 
				storyPlayButton.isEnabled = false ;
			}
			if (shareButton != null) {
				shareButton.isEnabled = false;
			}

			// Removing the UIButton component stops the entry from acting as a button;
			// buttonDisable also makes OnClick ignore it.
			Destroy (GetComponent<UIButton>());
			buttonDisable = true ;

			if ( uiLabels [(int)UILabels.ItemName] != null ){
				uiLabels[(int)UILabels.ItemName].text = "???";
			}
			if ( uiLabels [(int)UILabels.ItemDetails] != null ){
				// When creativity is above 0, the label lists five required stat levels in the
				// order smart, creativity, physical, politic, social; otherwise it shows a
				// placeholder.
				if ( itemData.creativity > 0){
					uiLabels[(int)UILabels.ItemDetails].text = string.Format ("这个职业的必要的能力水平\n智力 \u3000 \u3000 :   Lv{0}\n个性 \u3000 \u3000 \u3000:   Lv{1}\n体力 \u3000  :   Lv{2}\n端庄 \u3000:   Lv{3}\n社交 \u3000:   Lv{4}\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r", itemData.smart , itemData.creativity , itemData.physical , itemData.politic , itemData.social);
					
				}else{
					uiLabels[(int)UILabels.ItemDetails].text = "??????";
					
				}
			}
			

		} // end if item not found

	} // end of method SetItemDesable
	
	public void PlayStory(){ //ストーリー再生
		if ( assetName != null){
			// The skit coroutine is started on this object, so it stops if this object is
			// deactivated.
			StartCoroutine ( SkitManager.Instance.PlaySkit ( assetName ) ) ;
		}
	}
	#endregion

	private void SetNewItem( int [] newCollectedItem ){

		// The badge is created only when itemID is in the new list, and placed at labelOffset.
		int index = System.Array.IndexOf (newCollectedItem , itemID );

		if (index >= 0) {

			newLabelObj = NGUITools.AddChild (this.gameObject, newLabel);

			newLabelObj.transform.localPosition = new Vector2 (labelOffset.x, labelOffset.y);
		}
	}

	void OnDisable(){

		// Destroy icon sprite image
		if (itemType == ItemType.Icon) {
			Destroy (this.gameObject);
			System.Array.Clear ( itemImages , 0 , itemImages.Length );
			Resources.UnloadUnusedAssets ();
		} 

		// for save new flag
		if ( itemType == ItemType.Icon){
			// Outside thumbnail mode, showing an icon counts as seeing it, so disabling it removes
			// the new flag from save data and destroys the badge.
			if (!thumNailsMode) {
				
				SaveDataManager.CollectedData.RemoveCollectedState (itemID, newCollectedSaveKey);

				Destroy (newLabelObj);
			}
		}

	} // end of method OnDisable
	


	void OnClick(){
		
		if ( !buttonDisable ){
			
			if (thumNailsMode) {

				GameStateManager.Instance.ShowBlackScreen ();

				// The details window is shared through NoteCollectionUIManager.Instance; its tween
				// is reset and replayed before the window is activated.
				GameObject go = NoteCollectionUIManager.Instance.rubbishDetailsWindow;
				
				UITweener ui = go.GetComponent<UITweener>(); 
				NoteItemUIManager script = go.GetComponent<NoteItemUIManager>();
				
				ui.ResetToBeginning ();
				ui.Play ( true );

				NGUITools.SetActive (go, true);
											
				script.itemID = itemID ;
				script.assetName = assetName ;
				// Init rebuilds the window from the copied assetName, which also reloads itemID
				// from data.
				script.Init ();

				// Opening the details marks the item as seen: its new flag is removed, the view is
				// tracked and the badge is destroyed.
				SaveDataManager.CollectedData.RemoveCollectedState (itemID, newCollectedSaveKey);

				TrackEventManager.Instance.ShowRubbishDetails (itemID);

				Destroy (newLabelObj);
			}	


		}
		
	}

	public void Share(){
		
		ShareManager.Instance.OpenShareSheet();
		
	}
	
}
