/*
 * A room object that, when OnHover runs on the frame the left mouse button goes down, in the Room
 * state and with no bad friend present, empties its spawn slot in save data, pays its coins and
 * exps, records its id as collected and then destroys itself.
 */
using UnityEngine;

/// <summary>
/// 部屋に出るゴミ。タップで回収するとコインと経験値が入り、図鑑に登録されて消える。
/// rubbishIndex は保存データ上の出現地点の番号 (RubbishData.SetRubbishIndex が設定する)。
/// </summary>
public class Rubbish : MonoBehaviour {

	public int rubbishID;
	public int rubbishIndex;
	public int coin;
	public Exp[] exps;

	private void OnHover()
	{
		if (FriendManager.isBadFriend || !Input.GetMouseButtonDown(0) || GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Room) {
			return;
		}
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.CollectRubbish);

		// 保存データから自分の地点を空ける
		int[] rubbishes = SaveDataManager.RubbishData.GetGeneratedRubbishes();
		// rubbishIndex must be a slot of the stored array, which has at least 20 entries; writing
		// 0 marks that slot free.
		rubbishes[rubbishIndex] = 0;
		SaveDataManager.RubbishData.SetGeneratedRubbishes(rubbishes);

		CharacterManager.AddCoins(coin);
		CharacterManager.AddExp(exps);

		// 初めて拾ったゴミなら新規としてバッジを出す
		bool hasItem = SaveDataManager.CollectedData.AddCollectedState(rubbishID, SaveDataManager.SaveKeys.eKey.CollectedRubbish);
		// AddCollectedState returns true only the first time, so the New list and the badge are
		// touched once per id.
		if (hasItem) {
			SaveDataManager.CollectedData.AddCollectedState(rubbishID, SaveDataManager.SaveKeys.eKey.NewCollectedRubbish);
			RoomUIManager.Instance.SetNewItemBadge();
		}

		TrackEventManager.Instance.CollectedRubbish(rubbishID);
		Destroy(gameObject);
	}
}
