/*
 * Rebuilds the room's placed items from saved data when the manager sequence initializes it. Init
 * restores the items and then marks itself finished, which lets ManagerInitializer move on to the
 * next manager. RestoreItems pairs each saved item ID, by index, with an item point from
 * RoomManager. It clears the point's old children, then either instantiates the item there and
 * disables the slot, or leaves the slot free.
 */
using UnityEngine;
using System;

public class ItemManager : Manager
{
    protected static ItemManager instance;

    public static ItemManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (ItemManager)FindObjectOfType(typeof(ItemManager));
                if (instance == null)
                {
                    Debug.LogError("ItemManager Instance Error");
                }
            }
            return instance;
        }
    }

    public const int shopItemNumbers = 27;
    public const int itemNumbers = 3;
	
	public override void Init()
	{
		RestoreItems();

        OnInitFnished();
	}

    public override bool GetInitFinished()
    {
        return this.onInitFinished;
    }

    protected override void OnInitFnished()
    {
        this.onInitFinished = true;

        Debug.Log("Initialized ItemManager");
    }
	
	void RestoreItems()
	{
		int[] items = SaveDataManager.ItemData.GetSettingItems();
		Transform[] itemPoints = RoomManager.GetItemPoints();
		// Index i ties together the saved slot, the item point and the Item's IndexNum; an ID of
		// zero or less means the slot is empty.
		for(int i=0; i<items.Length; i++){
			if(itemPoints.Length > 0){
				//物オブジェクトを削除
	            if (itemPoints[i].transform != null)
	            {
	                foreach (Transform prevObj in itemPoints[i].transform)
	                {
						UnityEngine.Object.Destroy (prevObj.gameObject);
						Resources.UnloadUnusedAssets();
					}
				}


				if(items[i] > 0){
					//生成するオブジェクトを取得
					GameObject itemObj = GameDataManager.ItemData.GetItem(items[i]);
					
					//物オブジェクトを生成
					GameObject obj = Instantiate(itemObj) as GameObject;

					//親　&　位置
					obj.transform.parent = itemPoints [i];
					// Only x and y come from the point; the prefab's own z is kept.
					obj.transform.position = new Vector3 (itemPoints [i].position.x, itemPoints [i].position.y, obj.transform.position.z);

					SpriteLayerManager.SetStaticSprite(obj);
					
					//fetch item
					Item item = obj.GetComponent<Item> ();
					
					//set item fixed
					itemPoints [i].GetComponent<ItemSlot> ().isDisable = true;
					item.IndexNum = i;
					item.Init();
				}else{
					itemPoints [i].GetComponent<ItemSlot> ().isDisable = false;
				}
			}
		}

	}
	
}
