/*
 * Spawns a collectable point icon above a placed item once enough time has passed since this
 * slot's last collection, and routes clicks on the item. Init starts the GenerateExp coroutine,
 * which picks the icon prefab from the item's exp types and then polls every five seconds. Each
 * poll calls GenerateItemExp, which compares the current time with the slot's saved collection
 * time. isExpActive is the shared switch: while it is true no new icon is spawned, and a click
 * goes to the icon instead of opening the item window.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Item.
/// </summary>
public class Item : MonoBehaviour {
	/// <summary>
	/// The identifier.
	/// </summary>
	public int itemID;
	/// <summary>
	/// The point icon.
	/// </summary>
	private GameObject pointIcon;
	/// <summary>
	/// The icon.
	/// </summary>
	private GameObject icon;
	/// <summary>
	/// The exp.
	/// </summary>
	public Exp[] exps;
	/// <summary>
	/// The name of the item.
	/// </summary>
	public string itemName;
	/// <summary>
	/// The details.
	/// </summary>
	public string details;
	public int price;
	public int generateItemExpIntervalTime;
	public int IndexNum;
	public bool isExpActive;

	#region Wait
	IEnumerator GenerateExp(){
		foreach(var exp in exps){
			// Types are compared exactly, so a subclass of one of these exp types matches nothing.
			// When several exps are present, the last matching one decides pointIcon.
			if(exp.GetType() == typeof(CreativityExp)){
				pointIcon = GameDataManager.PointIcon.GetPointIcon("point_icon_red");
			}else if(exp.GetType() == typeof(PhysicalExp)){
				pointIcon = GameDataManager.PointIcon.GetPointIcon("point_icon_orange");
			}else if(exp.GetType() == typeof(PoliticExp)){
				pointIcon = GameDataManager.PointIcon.GetPointIcon("point_icon_brown");
			}else if(exp.GetType() == typeof(SmartExp)){
				pointIcon = GameDataManager.PointIcon.GetPointIcon("point_icon_blue");
			}else if(exp.GetType() == typeof(SocialExp)){
				pointIcon = GameDataManager.PointIcon.GetPointIcon("point_icon_green");
			}
		}
		while(true){
			if(!FriendManager.isBadFriend && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room){
				GenerateItemExp();
			}
			yield return new WaitForSeconds(5);
		}
	}

    #endregion

    public void Init()
    {
        if (isExpActive == false)
        {
            StartCoroutine(GenerateExp());
        }
    }

    #region from
	void GenerateItemExp(){
		long[] lastTime = SaveDataManager.ItemData.GetLastCollectItemTime();
		for(int i= 0;i< ItemManager.itemNumbers;i++){
			if(i == IndexNum){
				long theNewTime = System.DateTime.Now.Ticks;
				// Elapsed ticks divided by TicksPerSecond give whole seconds, and the test is
				// strict: with an interval of 600, 601 seconds spawns an icon but 600 does not.
				if((theNewTime - lastTime[i]) / System.TimeSpan.TicksPerSecond > generateItemExpIntervalTime&& isExpActive == false){
					icon = Instantiate(pointIcon) as GameObject;
					icon.transform.parent = transform;
					icon.SetActive(true);
					iTween.ScaleTo(icon,iTween.Hash("x",1.0f,"y",1.0f,"time",0.5f));
					icon.GetComponent<TweenPosition>().from = new Vector3(0, GetComponent<SpriteRenderer>().bounds.size.y + 0.25f, 0);
					icon.GetComponent<TweenPosition>().to = new Vector3(0,GetComponent<SpriteRenderer>().bounds.size.y, 0);
                    icon.GetComponent<PointIcon>().Init();
                    // The flag is not cleared in this file, so this item spawns no further icon
                    // until something else resets it.
                    isExpActive = true;
				}
			}
		}
	}

	void Update(){
	}

    protected void OnHover()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
            {
                if (isExpActive == false)
                {
                    // Assumes the item sits directly under an object carrying ItemSlot.
                    int slotId = transform.parent.GetComponent<ItemSlot>().itemSlotId;
                    RoomUIManager.Instance.ShowOwnItemWindow(slotId);
                    SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ButtonClick);
                }
                else
                {
                    icon.GetComponent<PointIcon>().OnHover();
                }
            }
        }
    }
    #endregion
}
