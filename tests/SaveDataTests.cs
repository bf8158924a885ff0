/*
 * Checks the static save-data accessors without loading a scene. It covers new-save defaults, int
 * array round trips, element-wise exp addition, add-once collected ids and one distinct string per
 * save key. The accessors share static state, so parallelization is off for the assembly and each
 * test starts from Player.Reset.
 */
using System.Linq;
using SaveDataManager;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
    public SaveDataTests()
    {
        // xUnit creates a new instance for each test, so this reset runs before every test and the
        // default checks don't see another test's writes.
        Player.Reset();
    }

    [Fact]
    public void DefaultsOfANewSave()
    {
        Assert.Equal(1, CharacterData.GetCurrentStateID());
        Assert.Equal(1, CharacterData.GetCreativityLevel());
        Assert.Equal(1, CharacterData.GetSocialLevel());
        Assert.Equal(new int[20], RubbishData.GetGeneratedRubbishes());
        Assert.Equal(new int[3], ItemData.GetSettingItems());
        Assert.Equal(3, ItemData.GetLastCollectItemTime().Length);
        Assert.Empty(CharacterData.GetCurrentExps());
        Assert.Equal(0, CharacterData.GetCurrentCoins());
    }

    [Fact]
    public void IntArraysAreKeptAndRubbishSlotsCounted()
    {
        int[] slots = new int[20];
        slots[3] = 2;
        slots[19] = 5;
        RubbishData.SetGeneratedRubbishes(slots);
        Assert.Equal(slots, RubbishData.GetGeneratedRubbishes());
        Assert.Equal(2, RubbishData.GetCurrentRubbishesCount());
    }

    [Fact]
    public void AddExpsAddsElementWiseAndGrowsAShorterArray()
    {
        CharacterData.SetCurrentExps(new[] { 1, 2 });
        CharacterData.AddExps(new[] { 10, 0, 5, 0, 0, 7 });
        // The stored {1, 2} is shorter than the added array, so it grows to six entries: 1+10 and
        // 2+0, then 5, 0, 0 and 7 as added.
        Assert.Equal(new[] { 11, 2, 5, 0, 0, 7 }, CharacterData.GetCurrentExps());
    }

    [Fact]
    public void CollectedIdsAreAddedOnceAndRemoved()
    {
        Assert.True(CollectedData.AddCollectedState(4, SaveKeys.eKey.CollectedRubbish));
        Assert.False(CollectedData.AddCollectedState(4, SaveKeys.eKey.CollectedRubbish));
        Assert.True(CollectedData.AddCollectedState(2, SaveKeys.eKey.CollectedRubbish));
        CollectedData.RemoveCollectedState(4, SaveKeys.eKey.CollectedRubbish);
        Assert.Equal(new[] { 2 }, CollectedData.GetCollectedData(SaveKeys.eKey.CollectedRubbish));
        Assert.Empty(CollectedData.GetCollectedData(SaveKeys.eKey.CollectedSon));
    }

    [Fact]
    public void EveryKeyHasItsOwnString()
    {
        // Leaving out a possible "Max" entry, Key must hold exactly one string for each enum value
        // below Max.
        Assert.Equal((int)SaveKeys.eKey.Max, SaveKeys.Key.Count(k => k != "Max"));
        Assert.Equal(SaveKeys.Key.Length, SaveKeys.Key.Distinct().Count());
    }
}
