/*
 * On click, toggles the saved sound-mute flag, applies the new state through RoomUIManager, and
 * sets the sprite to the on or off name that matches the saved flag.
 */
using UnityEngine;

public class RoomSoundButton : MonoBehaviour
{

		public string onSpriteName;
		public string offSpriteName;
		private UISprite sprite;
		private bool mute;


		void Start ()
		{
				sprite = GetComponent<UISprite> ();
				SetButton ();
		}

		void OnClick ()
		{
				// The flag is read again from save data rather than taken from the field, then
				// inverted for both calls.
				mute = SaveDataManager.CommonData.GetSoundMute ();
				
				RoomUIManager.Instance.SoundMute (!mute);
				SaveDataManager.CommonData.SetSoundMute (!mute);
				
				SetButton ();
		}

		private void SetButton ()
		{
				mute = SaveDataManager.CommonData.GetSoundMute ();
				Debug.Log ("Sound Mute : " + mute);
				sprite = GetComponent<UISprite> ();
				if (mute)				
						sprite.spriteName = offSpriteName;
				else
						sprite.spriteName = onSpriteName;
		}

}
