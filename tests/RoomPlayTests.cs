/*
 * Checks play in the room: tapping rubbish for coins and exp, stage level-ups with their cut-in
 * and skit, skill levels fed by a placed item, the sister's talk and wandering, bonus coins, and
 * timed rubbish generation. Save data is set before Boot, and the results are read back from
 * CharacterData, RubbishData and CollectedData, from the Screen text and from the sounds played.
 */
using System;
using System.Linq;
using SaveDataManager;
using UnityEngine;
using Xunit;

/// <summary>Room play: rubbish, stage and skill level-ups, the sister, bonus coins.</summary>
public class RoomPlayTests : GameTest
{
    /// <summary>
    /// Reads a progress bar's 0 to 1 value.
    /// </summary>
    static float Bar(string name) { return Find(name).GetComponent<UIProgressBar>().value; }

    static Rubbish[] Rubbishes() { return UnityEngine.Object.FindObjectsOfType(typeof(Rubbish)).Cast<Rubbish>().ToArray(); }

    /// <summary>An easel in slot 0 whose exp icon is due, with the item tutorials already seen.</summary>
    static void PlaceEasel()
    {
        // Owns item 1, places it in slot 0, marks its exp as due and sets the tutorial flags, so
        // the first tap on the easel collects its exp.
        ItemData.AddOwnItem(1);
        ItemData.SetSettingItems(new[] { 1, 0, 0 });
        ItemData.SetLastCollectItemTime(new[] { true, false, false }, 1);
        ItemData.SetSettableShopItem(true);
        ItemData.SetCollectableItemExp(true);
        ItemData.SetCollectCompleteItemExp(true);
    }

    [Fact]
    public void TappingRubbishGivesCoinsAndExp()
    {
        Boot();
        Rubbish a = Rubbishes()[0], b = Rubbishes()[1];
        // The totals are read before tapping because collected rubbish objects go away.
        int coins = a.coin + b.coin, exp = a.exps[0].GetExp() + b.exps[0].GetExp();
        Player.Tap(a.gameObject);
        Player.Frame();
        Assert.Equal(1, Playing("CollectRubbish"));
        Player.Tap(b.gameObject);
        Player.Run(1f);

        Assert.Contains("label Coins: " + coins + "\n", Screen);
        Assert.Equal(exp, CharacterData.GetCurrentExps()[0]);
        // At stage 1 the level bar fills over 10 exp, so it reads exp / 10.
        Assert.Equal(exp / 10f, Bar("LevelBar"), 3);
        Assert.Equal(3, RubbishData.GetCurrentRubbishesCount());
        // The emptied slot is set to 0 and the rubbish ID is recorded as newly collected, which
        // lights NoteNew.
        Assert.Equal(0, RubbishData.GetGeneratedRubbishes()[a.rubbishIndex]);
        Assert.Contains(a.rubbishID, CollectedData.GetCollectedData(SaveKeys.eKey.NewCollectedRubbish));
        Assert.Contains("label NoteNew", Screen);
        Assert.Equal(3, Rubbishes().Length);
    }

    [Fact]
    public void CollectingToStage2PlaysTheCutInAndSkitThenRebuildsTheRoom()
    {
        Boot();
        foreach (Rubbish r in Rubbishes())
        {
            Player.Tap(r.gameObject);
            Player.Run(0.1f);
        }
        // Collecting every rubbish of stage 1 reaches the level-up. The state ID stays 1 while the
        // cut-in plays.
        Assert.Equal(GameStateManager.CurrentGameStates.LevelUp, GameStateManager.CurrentGameState);
        Assert.True(Find("UI Root/LevelUp1(Clone)/Star(Clone)") != null);
        Assert.Equal(1, Playing("music_levelup"));
        Assert.Equal(1, CharacterData.GetCurrentStateID());

        // Six seconds cover the cut-in and skit. The room is then rebuilt for stage 2 with the
        // Sister2 character, room image state 2 and the room music.
        Player.Run(6f);
        Assert.Equal(GameStateManager.CurrentGameStates.Room, GameStateManager.CurrentGameState);
        Assert.Equal(2, CharacterData.GetCurrentStateID());
        Assert.Contains(2, CollectedData.GetCollectedData(SaveKeys.eKey.NewCollectedSon));
        Assert.Null(Program.Find("LevelUp1(Clone)"));
        Assert.Null(Program.Find("Sister1(Clone)"));
        Assert.IsType<CharacterSisterLv2>(Find("Sister2(Clone)").GetComponent<Character>());
        Assert.Equal("2", Find("RoomImage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name);
        Assert.Equal(1, Playing("bgm_room"));
        Assert.Contains("label Level: 2\n", Screen);
        Assert.True(CharacterData.GetFirstLvUpCompleted());
        Click("MessageWindow/Close");
        Assert.Contains("button Shop\n", Screen);
    }

    [Fact]
    public void SkillExpReachingItsNextLevelRaisesTheSkill()
    {
        PlaceEasel();
        // Creativity exp is index 1. The easel adds 10, making 15, which passes the 10 needed for
        // level 2. The bar then shows (15 - 10) / 20 = 0.25 of the way to level 3.
        CharacterData.SetCurrentExps(new[] { 0, 5, 0, 0, 0, 0 });
        Boot();
        Tap("Easel");
        Player.Run(0.5f);
        Assert.Equal(2, CharacterData.GetCreativityLevel());
        Assert.Contains("label Creativity: Lv 2\n", Screen);
        Assert.Equal((15 - 10) / 20f, Bar("CreativityBar"), 3);
    }

    [Fact]
    public void TheSisterTalksThenOnlyMakesASoundWithinTenSeconds()
    {
        Boot();
        Player.Tap(Find("Sister1"));
        Player.Frame();
        // The first tap plays exactly one of voice0 to voice2.
        Assert.Equal(1, Enumerable.Range(0, 3).Sum(i => Playing("voice" + i)));
        Player.Run(1.5f);
        string line = Find("CharMessage").GetComponent<UILabel>().text;
        // messagesText entries are comma separated, and the shown line is the second field.
        Assert.Contains(CharacterManager.Instance.state.messagesText, m => m.Split(',')[1] == line);
        Assert.Contains("label CharName: " + Language.Get("ImoutoName") + "\n", Screen);

        Player.Run(2f);
        Assert.Null(Program.Find("CharMessage"));
        // The talk closed after 3.5 s, but this tap is still within 10 s of the first, so it only
        // plays TouchSon and shows no message.
        Player.Tap(Find("Sister1"));
        Player.Frame();
        Assert.Equal(1, Playing("TouchSon"));
        Assert.Equal(0, Enumerable.Range(0, 3).Sum(i => Playing("voice" + i)));
        Assert.Null(Program.Find("CharMessage"));
    }

    [Fact]
    public void TheSisterWandersInsideHerBorderAndSitsOrStandsNowAndThen()
    {
        // Her cycle: 5-14 s (walking, after the first), a 2-9 s sit or stand, then a walk at 0.3-0.6 units/s
        // in x. So any 40 s hold a stop and a whole walk of 5 s or more: over 0.75 of x span even if turned.
        Boot();
        GameObject sister = Find("Sister1");
        Vector4 border = sister.GetComponent<CharacterSister>().borderPosition;
        var anims = new System.Collections.Generic.HashSet<string>();
        float minX = 9, maxX = -9;
        // 2400 frames at 60 per second make the 40 s the header comment reasons about.
        for (int f = 0; f < 60 * 40; f++)
        {
            Player.Frame();
            Vector3 p = sister.transform.position;
            // the room's Border triggers turn her before she reaches her own clamp; z follows y a frame behind
            Assert.InRange(p.x, border.y + 0.05f, border.x - 0.05f);
            Assert.InRange(p.y, border.w + 0.05f, border.z - 0.05f);
            // z tracks y × 100 within 2 because it is updated one frame behind.
            Assert.InRange(p.z - p.y * 100, -2, 2);
            minX = Math.Min(minX, p.x);
            maxX = Math.Max(maxX, p.x);
            anims.Add(sister.GetComponentInChildren<SkeletonAnimation>().state.ToString());
        }
        Assert.True(maxX - minX > 0.5f);
        Assert.Contains(anims, a => a.StartsWith("Walk"));
        Assert.Contains(anims, a => a == "Sitdown" || a == "StandFrontLeft");
    }

    [Fact]
    public void ABonusCoinPaysTheStoredCoinsOnce()
    {
        CommonData.SetBonusCoins(5);
        Boot();
        GameObject coin = Find("BonusCoin");
        Player.Tap(coin);
        // Five stored coins pay 5 and play CollectCoin five times. Tapping the same coin again
        // pays nothing more.
        Player.Run(0.6f);
        Assert.Contains("label Coins: 5\n", Screen);
        Assert.Equal(0, CommonData.GetBonusCoins());
        Assert.Equal(5, Playing("CollectCoin"));
        Player.Tap(coin);
        Player.Run(5f);
        Assert.Equal(5, CharacterData.GetCurrentCoins());
        Assert.Null(Program.Find("BonusCoin"));
    }

    [Fact]
    public void LevelUpIsCheckedOnlyInTheRoom()
    {
        // Stage 1 needs 10 exp, and 8 is just below it, so one rubbish crosses it.
        CharacterData.SetCurrentExps(new[] { 8, 0, 0, 0, 0, 0 });
        Boot();
        Click("Shop");
        Assert.Equal(GameStateManager.CurrentGameStates.ShopList, GameStateManager.CurrentGameState);
        // called directly: every caller in the game (rubbish, point icon) is itself gated to the Room
        CharacterManager.AddExp(Rubbishes()[0].exps);
        Assert.True(CharacterData.GetCurrentExps()[0] >= 10);
        Assert.Equal(GameStateManager.CurrentGameStates.ShopList, GameStateManager.CurrentGameState);

        Click("ShopListBack");
        Player.Tap(Rubbishes()[0].gameObject);
        Player.Frame();
        Assert.Equal(GameStateManager.CurrentGameStates.LevelUp, GameStateManager.CurrentGameState);
    }

    [Fact]
    public void TheFirstChildWhoseExpIsReachedWins()
    {
        // 45 exp is checked against the children 4, 3, 2 in order. ID 4 is not reached, ID 3 is,
        // so 3 is chosen before 2 is looked at.
        CharacterData.SetCurrentExps(new[] { 45, 0, 0, 0, 0, 0 });
        Boot();
        // stage 1's child list, in memory only (the data is reloaded for each test)
        CharacterManager.Instance.state.childStates = new System.Collections.Generic.List<int> { 4, 3, 2 };
        Player.Tap(Rubbishes()[0].gameObject);
        Player.Run(6f);
        Assert.Equal(3, CharacterData.GetCurrentStateID());
        Assert.True(Find("Sister3(Clone)") != null);
    }

    [Fact]
    public void ASkillAtItsCapStays()
    {
        PlaceEasel();
        CharacterData.SetCreativityLevel(10);
        // At level 10 the exp is still added (460 + 10 = 470), but the level stays, the label
        // reads MAX and the bar is full.
        CharacterData.SetCurrentExps(new[] { 0, 460, 0, 0, 0, 0 });
        Boot();
        Tap("Easel");
        Player.Run(0.5f);
        Assert.Equal(470, CharacterData.GetCurrentExps()[1]);
        Assert.Equal(10, CharacterData.GetCreativityLevel());
        Assert.Contains("label Creativity: MAX\n", Screen);
        Assert.Equal(1f, Bar("CreativityBar"));
    }

    [Fact]
    public void NewRubbishComesByElapsedTimeUpToTheFreeSlots()
    {
        foreach (int seconds in new[] { 10, 100 })
        {
            // Each round resets the player and registers the scenes again so the second boot
            // starts clean.
            Player.Reset();
            Scenes.Register();
            RubbishData.SetGeneratedRubbishes(new[] { 1, 1, 1 });
            RubbishData.SetLastGenerateRubbishTime(DateTime.Now.Ticks - seconds * TimeSpan.TicksPerSecond);
            Boot();
            int[] slots = RubbishData.GetGeneratedRubbishes();
            // Three of five slots are full. 10 s brings one new rubbish and 100 s fills both free
            // slots. New IDs are 1 or 2, and a 0 in the 10 s case is an empty slot; slots after
            // the fifth stay 0.
            Assert.Equal(seconds == 10 ? 4 : 5, RubbishData.GetCurrentRubbishesCount());
            Assert.Equal(new[] { 1, 1, 1 }, slots.Take(3));
            Assert.All(slots.Skip(3).Take(2), id => Assert.InRange(id, seconds == 10 ? 0 : 1, 2));
            Assert.All(slots.Skip(5), id => Assert.Equal(0, id));
            Assert.Equal(RubbishData.GetCurrentRubbishesCount(), Rubbishes().Length);
        }
    }
}
