/*
 * Plays the last stage and the ending from a save written through CharacterData before Boot, so
 * the game starts from those values. A single rubbish tap then moves the game into the Ending
 * state, where the job whose skills are all met is chosen and its messages play. The tests check
 * the Finished state, the cleared count, the job collection and the doubled basic exp after a
 * clear. They also check which PlayerPrefs keys a Reset deletes and which it keeps.
 */
using System.Linq;
using SaveDataManager;
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
    /// <summary>Boots at the last stage with the given exps (Basic, Creativity, Physical, Politic, Smart, Social).</summary>
    static void BootAtStage8(params int[] exps)
    {
        CharacterData.SetCurrentStateID(8);
        CharacterData.SetCurrentExps(exps);
        CharacterData.SetFriendGameUnlocked(true);
        Boot();
    }

    /// <summary>Taps a rubbish: every kind gives at least 2 basic exp.</summary>
    static void TapRubbish(float seconds)
    {
        // Any rubbish in the scene will do, since every kind is worth enough basic exp to end the
        // stage from the exps given.
        Player.Tap(((Rubbish)Object.FindObjectOfType(typeof(Rubbish))).gameObject);
        Player.Run(seconds);
    }

    /// <summary>Runs until the job's first message shows: she walks at 1 unit/s from inside her border to the door
    /// at (3.2, 0), at most 5 s; up to 8 s are allowed.</summary>
    static void RunUntilJobMessage(int job)
    {
        string line = GameDataManager.CharacterData.GetState(job).messagesText[0];
        // Stops as soon as the line shows; if it never does within the 80 steps, the assert after
        // the loop fails.
        for (int i = 0; i < 80 && !Screen.Contains(line); i++)
            Player.Run(0.1f);
        Assert.Contains(line, Screen);
    }

    [Fact]
    public void AJobEndsTheGameAndResetReplaysItWithTheCollectionsKept()
    {
        // 798 basic exp is close enough that the at least 2 from one tap ends the stage at once.
        BootAtStage8(798, 0, 0, 0, 0, 0);
        TapRubbish(0.2f);
        Assert.Equal(GameStateManager.CurrentGameStates.Ending, GameStateManager.CurrentGameState);
        Assert.Contains("button Shop (disabled)", Screen);
        RunUntilJobMessage(100);

        // Thirty seconds covers the rest of the ending, after which the state ID becomes the job's
        // ID, 100.
        Player.Run(30f);
        Assert.Equal(GameStateManager.CurrentGameStates.Finished, GameStateManager.CurrentGameState);
        Assert.Equal(100, CharacterData.GetCurrentStateID());
        Assert.Equal(1, CharacterData.GetClearedCount());
        // Right after the ending, the job sits in NewCollectedJob; after Reset it is found under
        // CollectedJob instead.
        Assert.Equal(new[] { 100 }, CollectedData.GetCollectedData(SaveKeys.eKey.NewCollectedJob));
        Assert.Contains("label ClearCountLabel: 1", Screen);
        Assert.Contains("button Shop (disabled)", Screen);
        int coins = CharacterData.GetCurrentCoins();

        // Reset reloads the Game scene at stage 1 in the Room, keeps the coins, and shows the x2
        // label because one clear is recorded.
        Click("Reset", 4f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(GameStateManager.CurrentGameStates.Room, GameStateManager.CurrentGameState);
        Assert.Equal(1, CharacterData.GetCurrentStateID());
        Assert.Equal(coins, CharacterData.GetCurrentCoins());
        Assert.Equal(new[] { 100 }, CollectedData.GetCollectedData(SaveKeys.eKey.CollectedJob));
        Assert.Contains("label X2: x2", Screen);
    }

    [Fact]
    public void AfterAClearBasicExpCountsDoubleAndRubbishComesFromTheLastStage()
    {
        // Recording one clear before Boot is enough to turn on the after-clear rules without
        // playing an ending.
        CharacterData.AddClearedCount();
        Boot();
        Assert.Contains("label X2: x2", Screen);
        Assert.Contains("label ClearCountLabel: 1", Screen);
        Assert.Contains("button Friend\n", Screen);
        Assert.NotEqual(0, AdManager.Instance.adIconID);
        // After a clear, the rubbish count follows stage 8's rubbishNumbers, whatever stage the
        // save is at.
        Assert.Equal(GameDataManager.CharacterData.GetState(8).rubbishNumbers, RubbishData.GetCurrentRubbishesCount());

        Rubbish rubbish = (Rubbish)Object.FindObjectOfType(typeof(Rubbish));
        int basic = rubbish.exps[0].GetExp();
        TapRubbish(0.2f);
        // The fresh save starts basic exp at 0, so a rubbish worth 3 basic exp must leave exactly
        // 6.
        Assert.Equal(2 * basic, CharacterData.GetCurrentExps()[0]);
    }

    [Fact]
    public void CheckJobTakesTheHighestJobWhoseEverySkillIsMet()
    {
        // Smart and social at level 6: 1000 lacks politic, 900 and 800 physical, 700 creativity, 600 politic.
        BootAtStage8(798, 0, 0, 0, 150, 150);
        // No time is run after the tap; the wait for the job's message does the running.
        TapRubbish(0f);
        RunUntilJobMessage(500);
    }

    [Fact]
    public void ReplayKeepsCollectionsCoinsItemsAndSettingsAndDeletesTheRest()
    {
        // A state ID of 100, the job the first test ends on, together with a recorded clear, boots
        // to a screen where Reset can be clicked.
        CharacterData.SetCurrentStateID(100);
        CharacterData.AddClearedCount();
        Boot();
        // Every save key below eKey.Max is given a value if it has none, so each key exists before
        // Reset and HasKey afterwards shows exactly which ones were removed.
        string[] keys = SaveKeys.Key.Take((int)SaveKeys.eKey.Max).ToArray();
        foreach (string key in keys)
            if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetInt(key, 1);

        Assert.True(Player.Click(Find("Reset")));
        string[] deleted = { "CurrentStateID", "CurrentExps", "CreativityLevel", "PhysicalLevel", "PoliticLevel",
            "SmartLevel", "SocialLevel", "BonusCoins", "ComingFriend", "CurrentLife", "LastLifeTime", "LastExitTime",
            "LastCollectItemTime", "GeneratedRubbishes", "LastGenerateRubbishTime" };
        foreach (string key in keys)
            Assert.True(deleted.Contains(key) != PlayerPrefs.HasKey(key), key);
    }
}
