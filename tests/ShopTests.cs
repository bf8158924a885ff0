/*
 * Seeds the save through the static data classes, boots the game, and clicks or taps UI objects by
 * name. It then asserts on the Screen text dump, the game state and the saved values. Lines
 * filters that dump by prefix, and Second turns seconds into DateTime ticks for the item
 * collection timing checks.
 */
using System;
using System.Linq;
using SaveDataManager;
using UnityEngine;
using Xunit;
using GS = GameStateManager.CurrentGameStates;

/// <summary>Shop list, item shop and purchase, placing items, item exp and the generate-all ticket.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// DateTime ticks are 100 ns each, so one second is 10,000,000 ticks.
    /// </summary>
    const long Second = 10000000;

    [Fact]
    public void ShopListShowsCoinsItsTutorialOnceAndLeadsOn()
    {
        CharacterData.AddCoins(100);
        ItemData.SetBuyableItemShowUp(true);
        Boot();
        Click("Shop");
        Assert.Equal(GS.ShopList, GameStateManager.CurrentGameState);
        Assert.Contains("label ShopListCoins: 100", Screen);
        Assert.Contains("选择道具菜单！", Screen);
        Click("MessageWindow/Close");
        // Coins added while the shop list is open show on the room label after going back: 100 + 5
        // = 105.
        CharacterData.AddCoins(5);
        Click("ShopListBack");
        Assert.Equal(GS.Room, GameStateManager.CurrentGameState);
        Assert.Contains("label Coins: 105", Screen);
        Click("Shop");
        Assert.DoesNotContain("选择道具菜单！", Screen);
        Click("ItemShop");
        Assert.Equal(GS.ItemShop, GameStateManager.CurrentGameState);
        Click("ItemShopBack");
        Click("ShopListCoin");
        Assert.Equal(GS.CoinShop, GameStateManager.CurrentGameState);
        Assert.Contains("label CoinWindowCoins: 105", Screen);
    }

    [Fact]
    public void ItemShopListsItemsByPriceAndBuysOne()
    {
        CharacterData.AddCoins(100);
        ItemData.SetBuyableItemShowUp(true);
        ItemData.SetBuyableItemShopList(true);
        Boot();
        Click("Shop");
        Click("ItemShop");
        Assert.Contains("把道具放置在房间里", Screen);
        Assert.Equal(1, Playing("bgm_shop"));
        Click("MessageWindow/Close");
        // Substring(13) strips the 13-character prefix "label Price: ", leaving the prices, which
        // must come in ascending order.
        Assert.Equal(new[] { "50", "60", "80", "100", "120" }, Lines("label Price: ").Select(l => l.Substring(13)));
        Assert.Contains("label ItemDetails: [e54793]10[-][000000]每分钟[-][b1549b]『个性』", Screen);
        Assert.Equal("innerbody_purple", Find("WindowBody").GetComponent<UISprite>().spriteName);

        Click("Confirm");
        Assert.Contains("label Message: 画架 / 50硬币购买？", Screen);
        Player.Click(Find("ItemShopWindow/ConfirmWindow/Yes"));
        Player.Frame();
        Assert.Equal(1, Playing("BuyItem"));
        Assert.Equal(50, CharacterData.GetCurrentCoins());
        Assert.Equal(new[] { 1 }, ItemData.GetOwnItems());
        Assert.Contains("label Message: 购入了", Screen);
        Assert.Contains("label ItemShopCoins: 50", Screen);
        // "button Confirm" is 14 characters long, so each remainder is " (disabled)" or empty.
        // Only the first row is disabled, which is the item just bought for 50 of the 100 coins.
        Assert.Equal(new[] { " (disabled)", "", "", "", "" }, Lines("button Confirm").Select(l => l.Substring(14)));
    }

    [Fact]
    public void PlacingSetsAndRemovesAnItem()
    {
        ItemData.SetCollectableItemExp(true);
        Boot();
        Tap("Slot0");
        Assert.Contains("label NoItems", Screen);
        Click("OwnItemWindow/Close");
        ItemData.AddOwnItem(1);
        Tap("Slot0");
        Assert.DoesNotContain("label NoItems", Screen);
        Assert.Contains("label ItemDetails: 10每分钟「个性」有10点可以回收。", Screen);

        Player.Drag(Find("Switch"), new Vector2(1, 0));
        Player.Run(1f);
        Assert.Equal(new[] { 1, 0, 0 }, ItemData.GetSettingItems());
        // Placing the item stamps its slot's last collect time with the current ticks, allowing up
        // to ten seconds of drift.
        Assert.InRange(DateTime.Now.Ticks - ItemData.GetLastCollectItemTime()[0], 0, 10 * Second);
        Assert.Equal("Slot0", Find("Easel").transform.parent.name);

        Click("OwnItemWindow/Close");
        Tap("Easel");
        // Dragging the switch the other way takes the item out of the slot and destroys its room
        // object.
        Player.Drag(Find("Switch"), new Vector2(-1, 0));
        Player.Run(1f);
        Assert.Equal(new[] { 0, 0, 0 }, ItemData.GetSettingItems());
        Assert.Null(Program.Find("Easel"));
    }

    [Fact]
    public void FirstPlacedItemShowsItsIconAndATapCollectsTheExp()
    {
        ItemData.AddOwnItem(1);
        ItemData.SetSettableShopItem(true);
        Boot();
        Tap("Slot0");
        Player.Drag(Find("Switch"), new Vector2(1, 0));
        Player.Run(1f);
        // Under this setup the first placement stores -1 instead of a time, and the red point icon
        // marks the exp as ready to collect at once.
        Assert.Equal(-1, ItemData.GetLastCollectItemTime()[0]);
        Assert.Contains("道具累积10分钟才有经验。", Screen);
        Assert.Equal("point_icon_red(Clone)", Find("Easel").GetComponentInChildren<PointIcon>().name);

        Click("MessageWindow/Close");
        Tap("Easel");
        // The tap moves the item's 10 exp into index 1 of the exp array, restarts the slot's timer
        // at the current time and removes the icon.
        Assert.Equal(10, CharacterData.GetCurrentExps()[1]);
        Assert.InRange(DateTime.Now.Ticks - ItemData.GetLastCollectItemTime()[0], 0, 10 * Second);
        Assert.Null(Find("Easel").GetComponentInChildren<PointIcon>());
        Assert.Contains("知道吗？有", Screen);
        Assert.NotNull(Program.Find("finger_icon"));
        Assert.Null(Program.Find("finger_icon#2"));
        Player.Run(5f);
        Assert.Contains("道具的经验值有很多种。", Screen);
    }

    [Fact]
    public void TicketBringsTheRubbishBackToFull()
    {
        CharacterData.AddCoins(250);
        ItemData.SetBuyableItemShowUp(true);
        RubbishData.SetGeneratedRubbishes(new[] { 1, 0, 0, 0, 0 });
        RubbishData.SetLastGenerateRubbishTime();
        Boot();
        Tap("Floor");
        Assert.Contains("label Message: 全部撤去券 / 200硬币购买？", Screen);
        Click("RoomUI/ConfirmWindow/Yes");
        Assert.Contains("label Message: 不良品出现了。", Screen);
        // The ticket costs 200, so 250 coins leave 50, and all five slots end up filled, both in
        // the save and as Rubbish objects.
        Assert.Equal(50, CharacterData.GetCurrentCoins());
        Assert.Equal(5, RubbishData.GetCurrentRubbishesCount());
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType(typeof(Rubbish)).Length);
        Click("RoomUI/FinishedWindow/OK");

        Tap("Floor");
        Assert.DoesNotContain("全部撤去券", Screen);
        Click("GenerateRubbish");
        // The confirm window dims the room with the black screen, and No removes both.
        Assert.True(Find("BlackScreen").activeInHierarchy);
        Click("RoomUI/ConfirmWindow/No");
        Assert.Null(Program.Find("RoomUI/ConfirmWindow"));
        Assert.Null(Program.Find("BlackScreen"));
    }

    [Fact]
    public void CoinsAreCheckedWhenThePurchaseFinishes()
    {
        CharacterData.AddCoins(40);
        Boot();
        Click("Shop");
        Click("ItemShop");
        Click("Confirm");
        Click("ItemShopWindow/ConfirmWindow/Yes");
        // 40 coins is below the price of 50, so the purchase fails: nothing is spent or added, and
        // the row's Confirm button stays enabled.
        Assert.Contains("label Message: 不良币不足。", Screen);
        Assert.Equal(40, CharacterData.GetCurrentCoins());
        Assert.Empty(ItemData.GetOwnItems());
        Assert.Equal("button Confirm", Lines("button Confirm")[0]);
        Click("ItemShopWindow/FinishedWindow/OK");

        Click("Confirm");
        // Coins added between opening the confirm window and pressing Yes still count, because the
        // balance is checked when Yes finishes the purchase: 40 + 10 - 50 = 0.
        CharacterData.AddCoins(10);
        Click("ItemShopWindow/ConfirmWindow/Yes");
        Assert.Equal(0, CharacterData.GetCurrentCoins());
        Assert.Equal(new[] { 1 }, ItemData.GetOwnItems());
    }

    [Fact]
    public void SwitchesAreDisabledForItemsInOtherSlots()
    {
        foreach (int id in new[] { 1, 2, 3 }) ItemData.AddOwnItem(id);
        // Items 1 and 2 sit in slots 0 and 2, slot 1 is empty, and item 3 is not placed.
        ItemData.SetSettingItems(new[] { 1, 0, 2 });
        ItemData.SetLastCollectItemTime(new[] { true, true, true });
        ItemData.SetSettableShopItem(true);
        ItemData.SetCollectableItemExp(true);
        Boot();
        Tap("Slot1");
        Assert.Equal(new[] { "label ItemName: 茶具", "label ItemName: 哑铃", "label ItemName: 画架" }, Lines("label ItemName: "));
        // From the empty slot only the unplaced item's switch works. The two placed items are
        // disabled and show the already-placed note.
        Assert.Equal(new[] { "button Switch", "button Switch (disabled)", "button Switch (disabled)" }, Lines("button Switch"));
        Assert.Equal(2, Lines("label ItemDetails: 已放在别的位置了。").Length);
        Click("OwnItemWindow/Close");
        Tap("Easel");
        // Opened from the easel's own slot, the easel's row is switchable again, while the item in
        // the other slot stays disabled.
        Assert.Equal(new[] { "button Switch", "button Switch (disabled)", "button Switch" }, Lines("button Switch"));
    }

    [Fact]
    public void AnItemsIntervalIsSecondsFromTheSavedTicks()
    {
        ItemData.AddOwnItem(1);
        ItemData.AddOwnItem(2);
        ItemData.SetSettingItems(new[] { 1, 2, 0 });
        ItemData.SetLastCollectItemTime(new[] { true, false, false }, DateTime.Now.Ticks - 590 * Second);
        ItemData.SetLastCollectItemTime(new[] { false, true, false }, DateTime.Now.Ticks - 610 * Second);
        ItemData.SetSettableShopItem(true);
        Boot();
        Player.Run(6f);
        // The saved times are 590 and 610 seconds back. After 6 more seconds the easel is at 596
        // and still gets no icon, while the dumbbell shows the orange one.
        Assert.Null(Find("Easel").GetComponentInChildren<PointIcon>());
        Assert.Equal("point_icon_orange(Clone)", Find("Dumbbell").GetComponentInChildren<PointIcon>().name);
    }

    /// <summary>
    /// Returns every line of the current screen dump that starts with the given prefix, in screen
    /// order.
    /// </summary>
    static string[] Lines(string start)
    {
        return Screen.Split('\n').Where(l => l.StartsWith(start)).ToArray();
    }
}
