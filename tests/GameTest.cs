using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the tests that play the game: a fresh player, the game's statics as at start, the scenes of
/// the example registered. Names are found as the example finds them.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Player.Reset();
        GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Room;
        GameStateManager.PreviousGameState = GameStateManager.CurrentGameStates.None;
        FriendManager.isBadFriend = false;
        InputManager.inputEnable = true;
        CoinUIManager.isActive = false;
        HelpUIManager.isActive = false;
        RoomOwnUIManager.isActive = false;
        Prime31.IAP.testPays = false;
        Scenes.Register();
    }

    /// <summary>Boots from Title into the room; with seen, as a player who has had the opening and the tutorial.</summary>
    protected static void Boot(bool seen = true)
    {
        if (seen)
        {
            SaveDataManager.SkitData.SetOpeningSkitFinished();
            SaveDataManager.SkitData.SetTutorialSkitFinished();
            SaveDataManager.CommonData.SetTutorialFinished(true);
        }
        Player.Load("Title");
        Player.Run(4f);
    }

    protected static GameObject Find(string name)
    {
        GameObject go = Program.Find(name);
        Assert.True(go != null, "no active object " + name + "\n" + Player.Screen());
        return go;
    }

    protected static void Click(string name, float seconds = 1.5f)
    {
        Assert.True(Player.Click(Find(name)), name + " is disabled\n" + Player.Screen());
        Player.Run(seconds);
    }

    protected static void Tap(string name, float seconds = 1.5f)
    {
        Player.Tap(Find(name));
        Player.Run(seconds);
    }

    protected static string Screen { get { return Player.Screen(); } }

    /// <summary>How many of the sound manager's sources are playing this clip.</summary>
    protected static int Playing(string clip)
    {
        return Find("SoundManager").GetComponents<AudioSource>().Count(s => s.isPlaying && s.clip != null && s.clip.name == clip);
    }

    /// <summary>What the game and the stand-ins log while act runs.</summary>
    protected static string Logged(Action act)
    {
        TextWriter old = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try { act(); } finally { Console.SetError(old); }
        return log.ToString();
    }
}
