/*
 * Buys the chosen coin pack; the enum index picks both the product and the tracked purchaseCoins
 * entry, so Coin600 is index 0.
 */
using UnityEngine;

public class PurchaseCoinButton : MonoBehaviour {

	public Coins coin = Coins.None;
	
	private void OnClick()
	{
		PurchaseManager.Instance.PurchaseProduct((int)coin);
		TrackEventManager.Instance.ClickBuyCoin(GameDataManager.Instance.purchaseCoins[(int)coin]);
	}

	public enum Coins
	{
		Coin600,
		Coin2000,
		Coin4000,
		Coin10000,
		None
	}
}
