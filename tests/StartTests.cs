/*
 * Covers start-up from the Title scene. The opening skit plays once on first boot and is skipped
 * afterwards. The room is built from the save, keeping generated rubbish and placed items across a
 * reload.
 */
using SaveDataManager;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstBootPlaysTheOpeningOnceThenGoesToTheRoom()
    {
        Player.Load("Title");
        Player.Run(0.5f);
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.False(SkitData.GetOpeningSkitFinished());
        Player.Run(3.5f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(SkitData.GetOpeningSkitFinished());

        // With the opening marked finished, a second Title load reaches Game within 0.8 seconds
        // instead of 4.
        Player.Load("Title");
        Player.Run(0.8f);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void RoomIsSetUpFromTheSave()
    {
        Boot(false);
        Assert.Contains("首先是回收不良道具", Screen);
        Click("MessageWindow/Close");
        string screen = Screen;
        Assert.Contains("label Level: 1", screen);
        Assert.Contains("label Coins: 0", screen);
        Assert.Contains("label Social: Lv 1", screen);
        Assert.Contains("button Shop\n", screen);
        Assert.Equal(5, RubbishData.GetCurrentRubbishesCount());
        Assert.True(Find("Sister1(Clone)") != null);

        int[] slots = RubbishData.GetGeneratedRubbishes();
        ItemData.AddOwnItem(1);
        ItemData.SetSettingItems(new[] { 1, 0, 0 });
        Player.Load("Title");
        Player.Run(2f);
        // The reload reuses the saved rubbish slots instead of generating new ones, and spawns the
        // placed easel at Slot0's x position.
        Assert.Equal(slots, RubbishData.GetGeneratedRubbishes());
        Assert.Equal(5, Object.FindObjectsOfType(typeof(Rubbish)).Length);
        Assert.Equal(Find("Slot0").transform.position.x, Find("Easel(Clone)").transform.position.x);
    }
}
