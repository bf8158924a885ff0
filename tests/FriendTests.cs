/*
 * Drives the game through the GameTest helpers to check friend visits: the Door minigame that
 * draws a visitor and spends a life, the room's handling of bad, good and talking friends, and the
 * life recovery timer. Each test writes save state through CharacterData, CommonData or
 * PlayerPrefs before Boot or Player.Load, because those scenes read it when they start. Simulated
 * time is then advanced with Player.Run or click delays, and the rendered Screen text and saved
 * values are asserted afterwards.
 */
using System;
using System.Linq;
using SaveDataManager;
using UnityEngine;
using Xunit;

public class FriendTests : GameTest
{
    /// <summary>Boots into the room at a stage with this friend coming (0: nobody), the friend game already unlocked.</summary>
    static void BootWithFriend(int friendID, int stage = 4)
    {
        // All three setters must run before Boot, which reads the stage, the unlock flag and the
        // coming friend when the room is built.
        CharacterData.SetCurrentStateID(stage);
        CharacterData.SetFriendGameUnlocked(true);
        CommonData.SetComingFriend(friendID);
        Boot();
    }

    /// <summary>Saves the last life as used this many seconds ago.</summary>
    static void LifeUsedSecondsAgo(int seconds)
    {
        // A DateTime tick is 100 ns, so one second is 10,000,000 ticks, and the L suffix keeps the
        // product a long. For 600 s this is 6,000,000,000 ticks before now, saved as a decimal
        // string under LastLifeTime, the key the life checks below react to.
        PlayerPrefs.SetString("LastLifeTime", (DateTime.Now.Ticks - seconds * 10000000L).ToString());
    }

    /// <summary>The friend walking to the door in the Door scene.</summary>
    static string Visitor()
    {
        // Returns the first child of FriendPoint with the Unity "(Clone)" suffix removed, so it
        // compares equal to the FriendData names, or null when no visitor has been spawned yet.
        foreach (Transform t in Find("FriendPoint").transform) return t.name.Replace("(Clone)", "");
        return null;
    }

    /// <summary>
    /// Turns friend IDs into their FriendData names, so a visitor's object name can be checked
    /// against a set of IDs.
    /// </summary>
    static string[] Names(params int[] ids) { return ids.Select(id => GameDataManager.FriendData.GetFriend(id).name).ToArray(); }

    [Fact]
    public void DoorGameSendsTheVisitorAwayOrLetsItInAndUsesALifeEachTime()
    {
        // Stage 3 with nobody coming: the room spawns no friend, the Friend button is enabled and
        // all 3 lives are left.
        BootWithFriend(0, 3);
        Assert.Equal(0, RoomManager.GetFriendPoints()[0].childCount);
        Assert.Contains("button Friend\n", Screen);
        Assert.Contains("label Lives: 3", Screen);

        // time out: the visitor leaves (a bad one leaves 10 bonus coins)
        Click("Friend");
        Assert.Equal("Door", Application.loadedLevelName);
        Assert.Equal(1, Playing("bgm_door"));
        // The 2 s after Start gives the visitor time to spawn; Start is then gone from the screen.
        Click("Start", 2f);
        Assert.DoesNotContain("button Start", Screen);
        string visitor = Visitor();
        // At stage 3 the drawn visitor is always one of IDs 3 to 8.
        Assert.Contains(visitor, Names(3, 4, 5, 6, 7, 8));
        // Four seconds without tapping outlasts the door, so the visitor leaves. Either way a life
        // is spent (3 to 2) and no friend is stored as coming.
        Player.Run(4f);
        bool bad = visitor == "BoyFriend";
        Assert.Contains(bad ? "坏朋友回去了！" : "好朋友回去了…", Screen);
        // Of these visitors, only the boy friend pays bonus coins when he leaves.
        Assert.Equal(bad ? 10 : 0, CommonData.GetBonusCoins());
        Assert.Equal(0, CommonData.GetComingFriend());
        Assert.Equal(2, CommonData.GetCurrentLife());

        // tapping the door in time lets the visitor in
        Click("Back");
        Assert.Contains("label Lives: 2", Screen);
        // the room spawns a stored bonus coin and clears any coming friend while it lies there: collect it
        Assert.Equal(bad, Program.Find("BonusCoin") != null);
        if (bad) Tap("BonusCoin");
        Click("Friend");
        Click("Start", 2f);
        visitor = Visitor();
        // Tapping the door inside its window lets the visitor in. Its ID becomes the coming friend
        // and the second life is spent (2 to 1).
        Click("Door", 3f);
        Assert.Contains("来玩了", Screen);
        Assert.Equal(Names(CommonData.GetComingFriend())[0], visitor);
        Assert.Equal(1, CommonData.GetCurrentLife());
        Click("Back", 2f);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Program.Find(visitor) != null);
    }

    /// <summary>Plays door games at stage 3 (the boy friend comes 79 times in 100) until he is the one drawn.</summary>
    static void DrawBoyFriend()
    {
        CharacterData.SetCurrentStateID(3);
        // Each try draws the boy friend with probability 0.79, so 30 misses in a row have a chance
        // of 0.21^30, about 5e-21.
        for (int i = 0; i < 30; i++)
        {
            // Lives are refilled every round so the Door scene always has a life to spend.
            CommonData.SetCurrentLife(3);
            Player.Load("Door");
            Player.Run(1f);
            Click("Start", 2f);
            if (Visitor() == "BoyFriend") return;
        }
        Assert.Fail("the boy friend was never drawn");
    }

    [Fact]
    public void BoyFriendAtTheDoorLeavesOrComesInWithoutErrors()
    {
        // Both endings run in one test, timing out and tapping in. Each round's log is captured
        // and checked separately.
        foreach (bool tap in new[] { false, true })
        {
            string log = Logged(() =>
            {
                DrawBoyFriend();
                if (tap) Click("Door", 3f); else Player.Run(4f);
                Assert.Contains(tap ? "来玩了" : "坏朋友回去了！", Screen);
                // The boy friend is ID 8, so only letting him in stores 8 as the coming friend.
                Assert.Equal(tap ? 8 : 0, CommonData.GetComingFriend());
                Click("Back");
            });
            // The whole log text is searched, so any logged line containing these words fails the
            // round, not only thrown exceptions.
            Assert.DoesNotContain("Exception", log);
            Assert.DoesNotContain("Error", log);
        }
    }

    [Fact]
    public void BadFriendTakesFourHitsThenWalksOutLeavingFiveCoins()
    {
        // Friend 1 at the default stage 4 is a bad friend. Its arrival records ID 1 as newly
        // collected and lights the note's New badge.
        BootWithFriend(1);
        Assert.Contains("哎呀坏朋友来的话", Screen);
        Assert.Contains("label NoteNew: New", Screen);
        Assert.Equal(new[] { 1 }, CollectedData.GetCollectedData(SaveKeys.eKey.NewCollectedFriend));
        Click("MessageWindow/Close");
        UIProgressBar bar = Find("BadFriendLifeBar").GetComponent<UIProgressBar>();
        Assert.Equal(1f, bar.value);

        // Each tap takes a quarter of the life bar: three taps, 0.2 s apart, leave 1 - 3 × 0.25 =
        // 0.25, and the friend still counts as coming.
        for (int i = 1; i <= 3; i++) Tap("BadFriend1", 0.2f);
        Assert.Equal(0.25f, bar.value, 3);
        Assert.Equal(1, CommonData.GetComingFriend());
        GameObject friend = Find("BadFriend1");
        // The fourth hit empties the bar. 0.1 s later he is walking out between x 2.65 and the
        // exit point, and one more second removes him.
        Tap("BadFriend1", 0.1f);
        Vector3 exit = RoomManager.GetExitPoints()[0].position;
        Assert.InRange(friend.transform.position.x, 2.65f, exit.x);
        Player.Run(1f);
        Assert.Null(Program.Find("BadFriend1"));
        // While he leaves, layer 1 of the room animator plays the door state.
        Assert.True(Find("RoomImage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("RoomDoor"));
        Assert.Null(Program.Find("BadFriendLifeBar"));
        // Beating a bad friend stores 5 bonus coins and clears the coming friend.
        Assert.Equal(5, CommonData.GetBonusCoins());
        Assert.Equal(0, CommonData.GetComingFriend());
        Assert.Contains("label CharName: 坏朋友A", Screen);
        Assert.Contains("tap BonusCoin(Clone)", Screen);
        // The name label stays and the shop stays disabled until another 1.5 s pass; then the
        // label goes, the shop and input return and isBadFriend is cleared.
        Assert.Contains("button Shop (disabled)", Screen);
        Player.Run(1.5f);
        Assert.DoesNotContain("CharName", Screen);
        Assert.Contains("button Shop\n", Screen);
        Assert.True(InputManager.inputEnable);
        Assert.False(FriendManager.isBadFriend);
    }

    [Fact]
    public void GoodFriendGivesItsExpOnATapAndWalksOut()
    {
        // Friend 3, LadyLike, is a good friend carrying a point icon. One tap adds 20 to exp index
        // 3, and she walks out without leaving bonus coins.
        BootWithFriend(3);
        Assert.Contains("点击回收经验吧", Screen);
        Click("MessageWindow/Close");
        Assert.NotNull(Find("LadyLike").GetComponentInChildren<PointIcon>());
        Tap("LadyLike", 2f);
        Assert.Equal(20, CharacterData.GetCurrentExps()[3]);
        Assert.Null(Program.Find("LadyLike"));
        Assert.Equal(0, CommonData.GetComingFriend());
        Assert.Equal(0, CommonData.GetBonusCoins());
    }

    [Fact]
    public void BoyFriendTalksPageByPageThenLeaves()
    {
        // In the room the boy friend sets isBadFriend but talks instead of taking hits. Three Next
        // clicks reach his last page, and a fourth closes the talk and sends him off with 5 bonus
        // coins.
        BootWithFriend(8, 3);
        Assert.Contains("label MultiMessage: 你好，我是她的同学。", Screen);
        Assert.True(FriendManager.isBadFriend);
        Click("MessageWindow/Close");
        for (int i = 0; i < 3; i++) Click("Next");
        Assert.Contains("label MultiMessage: 那我先走了，再见！", Screen);
        Assert.True(Program.Find("BoyFriend") != null);
        Click("Next", 2f);
        Assert.DoesNotContain("MultiMessage", Screen);
        Assert.Null(Program.Find("BoyFriend"));
        Assert.Equal(0, CommonData.GetComingFriend());
        Assert.Equal(5, CommonData.GetBonusCoins());
        // One more second passes before the Friend button is enabled again.
        Player.Run(1f);
        Assert.Contains("button Friend\n", Screen);
    }

    [Fact]
    public void CheckAddLifeGivesOneLifePerRecoveryTimeUpToThree()
    {
        BootWithFriend(0);
        // A 100 s recovery time makes the table easy to read: lives are whole 100 s periods since
        // the last use, capped at 3. So 199 s gives 1, 299 s gives 2, and 100000 s gives 3, not
        // 1000.
        MiniGameManager.Instance.TimeForRecoverLife = 100;
        int[] seconds = { 0, 99, 100, 199, 200, 299, 300, 100000 };
        int[] lives = { 0, 0, 1, 1, 2, 2, 3, 3 };
        for (int i = 0; i < seconds.Length; i++)
        {
            LifeUsedSecondsAgo(seconds[i]);
            Assert.Equal(lives[i], MiniGameManager.CheckAddLife());
        }
    }

    [Fact]
    public void LivesNeverGoBelowZeroAndTheRoomShowsTheWait()
    {
        // Starts from one life spent 600 s ago and loads Door without booting the room.
        CommonData.SetCurrentLife(1);
        LifeUsedSecondsAgo(600);
        for (int round = 0; round < 2; round++)
        {
            Player.Load("Door");
            Player.Run(1f);
            // Eight seconds cover a whole door round. The first round spends the last life, and
            // the second must leave the count at 0.
            Click("Start", 8f);
            Assert.Equal(0, CommonData.GetCurrentLife());
        }
        // a life recovered by the time is counted once, however often the door is opened
        LifeUsedSecondsAgo(3600);
        // 3600 s since the last use gives exactly one life, and loading Door again does not add it
        // a second time.
        for (int round = 0; round < 2; round++)
        {
            Player.Load("Door");
            Player.Run(1f);
            Assert.Equal(1, CommonData.GetCurrentLife());
        }
        CommonData.SetCurrentLife(0);
        LifeUsedSecondsAgo(600);
        BootWithFriend(0);
        Assert.Contains("button Friend (disabled)", Screen);
        // With 0 lives and 600 s gone the timer shows 49:5x, just under 3000 s. That fits a 3600 s
        // recovery less the 600 s, and the last digit is left free for the time the boot takes.
        Assert.Matches(@"label FriendTimer: 49:5\d\n", Screen);
    }
}
