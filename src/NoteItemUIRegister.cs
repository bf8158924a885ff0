/*
 * When each widget wakes, it registers its own UILabel, UI2DSprite, UIButton or UISprite into the
 * NoteItemUIManager on its direct parent, in the slot named by the matching enum field. A field
 * left at None skips that kind, and one widget can fill several slots if several fields are set.
 */
using UnityEngine;

public class NoteItemUIRegister : MonoBehaviour {

	public NoteItemUIManager uiManager ;

	public NoteItemUIManager.UILabels uiLabelName = NoteItemUIManager.UILabels.None ;
	public NoteItemUIManager.Sprites itemImage = NoteItemUIManager.Sprites.None ;
	public NoteItemUIManager.UIButtons buttonName = NoteItemUIManager.UIButtons.None;
	public NoteItemUIManager.NormalSprites star = NoteItemUIManager.NormalSprites.None ;


	void Awake(){
		//---------------------------------------------------------------
		// UI Label や　UI image などの管理クラスのインスタンス
		if ( uiLabelName != NoteItemUIManager.UILabels.None ){
			// The manager must sit on the direct parent; a component further up the hierarchy is
			// not found.
			uiManager = this.transform.parent.GetComponent<NoteItemUIManager>();
			UILabel label = this.GetComponent< UILabel > ();
			uiManager.SetUILabel(uiLabelName , label);
		}

		if ( itemImage != NoteItemUIManager.Sprites.None ){
			uiManager = this.transform.parent.GetComponent<NoteItemUIManager>();

			UI2DSprite sprite = this.GetComponent< UI2DSprite >();
			uiManager.SetSpriteImage(itemImage , sprite);
		}

		if ( buttonName != NoteItemUIManager.UIButtons.None ){
			uiManager = this.transform.parent.GetComponent<NoteItemUIManager>();
			
			UIButton button = this.GetComponent<UIButton>();
			uiManager.SetUIButton (buttonName , button );
		}

		if ( star != NoteItemUIManager.NormalSprites.None ){
			uiManager = this.transform.parent.GetComponent<NoteItemUIManager>();

			UISprite sprite = this.GetComponent<UISprite>();
			uiManager.SetNormalSpriteImage (star , sprite );
		}
		
	}
	


}
