/*
 * Floating experience icon placed under an Item or CharacterFriend. Init copies the parent's exps
 * and picks the target progress bar and label text from them. Hovering in Room flies and shrinks
 * the icon toward that bar, and iTween's completion calls CollectExps. CollectExps grants the exps
 * and either saves the item's collection flag or sends the friend out, then removes the icon.
 */
using UnityEngine;

public class PointIcon : MonoBehaviour {

	private Transform collectUI = null;
	private Vector2 collectPostion;

	[SerializeField] TextMesh expText;

	private bool isHover;

	private Item item;
	private CharacterFriend friend;

	private Exp[] exps;

	public void Init()
	{
		item = transform.parent.GetComponent<Item>();
		friend = transform.parent.GetComponent<CharacterFriend>();

		// An Item parent takes precedence over a CharacterFriend on the same object.
		if (item != null)
		{
			exps = item.exps;
		}
		else if (friend != null)
		{
			exps = friend.Exps.ToArray();
		}

		// Each matching exp overwrites collectUI and the text, so with several exps the last one
		// in the array decides the target bar and the shown value.
		foreach (Exp exp in exps)
		{
			if(exp.GetType() == typeof(BasicExp))
			{
				collectUI = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Level].transform;
				expText.text = System.Convert.ToString(exp.GetExp());
			}
			else if(exp.GetType() == typeof(CreativityExp))
			{
				collectUI = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Creativity].transform;
				expText.text = System.Convert.ToString(exp.GetExp());
			}
			else if(exp.GetType() == typeof(PhysicalExp))
			{
				collectUI = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Physical].transform;
				expText.text = System.Convert.ToString(exp.GetExp());
			}
			else if(exp.GetType() == typeof(PoliticExp))
			{
				collectUI = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Politic].transform;
				expText.text = System.Convert.ToString(exp.GetExp());
			}
			else if(exp.GetType() == typeof(SmartExp))
			{
				collectUI = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Smart].transform;
				expText.text = System.Convert.ToString(exp.GetExp());
			}
			else if(exp.GetType() == typeof(SocialExp))
			{
				collectUI = RoomUIManager.Instance.uiPrressBars[(int)RoomUIManager.UIProgressBars.Social].transform;
				expText.text = System.Convert.ToString(exp.GetExp());
			}
		}
	}

	void OnEnable()
	{
		if (GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Room)
		{
			gameObject.SetActive(false);
			return;
		}
	}

	public void OnHover()
	{
		// isHover makes any further hover before collection do nothing, so the flight and sound
		// start only once.
		if (!isHover && !FriendManager.isBadFriend && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			isHover = true;
			GameObject UIObj = GameObject.FindWithTag("UICamera");
		    // The bar's UI-camera position is turned into screen pixels and back into main-camera
		    // world space, so the icon lands just below the bar as seen on screen, offset 0.25 on
		    // y.
		    Vector2 screenPoint = UIObj.camera.WorldToScreenPoint(collectUI.position);
			collectPostion = Camera.main.ScreenToWorldPoint(screenPoint);
		
			iTween.MoveTo (gameObject, iTween.Hash("x", collectPostion.x, "y", collectPostion.y - 0.25f, "time", 1f, 
					                              "oncomplete", "CollectExps", "onCompleteParams", true,
					                              "onCompleteTarget", gameObject));
			// Shrinks to 30 percent over the same second as the move.
			iTween.ScaleTo(gameObject, iTween.Hash ("x", 0.3f, "y", 0.3f, "time", 1f));

			SoundManager.Instance.PlaySE ((int)GameDataManager.Sound.SE.CollectItem);
		}
	}

	public void CollectExps(bool collect = true)
	{
		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			if (item != null)
			{
				// Only the entry at the item's IndexNum is true, and the array is saved once that
				// index is reached. An IndexNum outside 0 to itemNumbers-1 skips the item path
				// entirely.
				bool[] lastCollectTimes = new bool[ItemManager.itemNumbers];
				for (int i = 0; i < ItemManager.itemNumbers; i ++)
				{
					if (i == item.IndexNum)
					{
						lastCollectTimes[i] = true;
						SaveDataManager.ItemData.SetLastCollectItemTime(lastCollectTimes);
						
						// With collect false the item is still marked and removed, but no exp is
						// added.
						if (collect)
						{
							CharacterManager.AddExp(exps);
						}
						
						TrackEventManager.Instance.CollectedItem(item.itemID);

						isHover = false;
						item.isExpActive = false;
						
						RoomUIManager.SetAllMenuButtonActive(true);
						RoomUIManager.Instance.SetFriendButton();
						
						if (!SaveDataManager.ItemData.GetCollectCompleteItemExp())
						{
							TutorialWindowUIManager.Instance.ShowCollectCompleteItemExp();
						}

						Destroy(gameObject);
						return;
					}
				}
			}

			if (friend != null)
			{
				CharacterManager.AddExp(exps);
				gameObject.SetActive(false);
				
				isHover = false;
				friend.GetOut();
			}
		}
	}
}
