/*
 * Collects a bonus coin once, on hover in the room state. It hides its own and its children's
 * renderers, spawns a spark effect, adds the saved bonus coins and clears them, and plays one coin
 * sound per coin. Both objects are destroyed after five seconds.
 */
using UnityEngine;
using System.Collections;

public class BonusCoin : MonoBehaviour {

	[SerializeField]
	private GameObject sparkCoin;

	private bool isHover = false;

	public void OnHover()
	{
		// isHover latches after the first collect, so later hovers during the five-second destroy
		// delay add nothing.
		if (isHover) {
			return;
		}
		if (FriendManager.isBadFriend || GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Room) {
			return;
		}

		isHover = true;
		//コイン光普通，金色コイン消
		gameObject.renderer.enabled = false;
		foreach (Transform children in gameObject.transform) {
			children.gameObject.renderer.enabled = false;
		}

		Vector3 objPos = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z + 100);

		GameObject newObj = Instantiate(sparkCoin,objPos,sparkCoin.transform.localRotation) as GameObject;

		//ボーナスコイン取得処理
		int earnCoins = SaveDataManager.CommonData.GetBonusCoins();

		CharacterManager.AddCoins(earnCoins);

		SaveDataManager.CommonData.SetBonusCoins(0);

		//コインのサウンド
		StartCoroutine(CoinPickSound(earnCoins));

		Destroy(newObj,5f);
		Destroy(gameObject,5f);

	}
	IEnumerator CoinPickSound(int bonusCoin)
	{
		// Example: 3 coins play three sounds 0.1 s apart. The coroutine stops when this object is
		// destroyed at five seconds, so only about the first 50 sounds play.
		for(int i=0; i<bonusCoin; i++){
			SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.CollectCoin);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
