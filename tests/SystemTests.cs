/*
 * Runs system features in a booted game and checks them through the screen dump, the log captured
 * by Logged, the audio sources and the save values. Gui presses a debug overlay button by its
 * label, then advances time so the result gets drawn. BlackScreen and Bgm read the dimming object
 * and the sound manager's first audio source. Several tests check that opening a window dims the
 * room and disables input and menus, and that closing it undoes all three.
 */
using SaveDataManager;
using UnityEngine;
using Xunit;

/// <summary>Help, sound, messages and tutorials, the debug overlay, the back key, ads, tracking and review.</summary>
public class SystemTests : GameTest
{
    static bool BlackScreen { get { return GameStateManager.Instance.blackScreen.activeSelf; } }

    /// <summary>
    /// The first AudioSource is taken as the background music track, which the clip name checks
    /// below rely on.
    /// </summary>
    static AudioSource Bgm { get { return SoundManager.Instance.GetComponents<AudioSource>()[0]; } }

    static void Gui(string text, float seconds = 0.1f)
    {
        // If the button isn't found, the test stops with the whole screen dump in the message,
        // showing what was on screen instead.
        Assert.True(Player.PressGUI(text), "no debug button " + text + "\n" + Screen);
        Player.Run(seconds);
    }

    [Fact]
    public void HelpOpensWithMenusOffAndClosingBringsThemBack()
    {
        CharacterData.SetCurrentStateID(3);
        CharacterData.SetFriendGameUnlocked(true);
        Boot();
        string log = Logged(() => Click("Help"));
        Assert.Contains("Tap the rubbish", Screen);
        Assert.Contains("button Shop (disabled)", Screen);
        Assert.True(BlackScreen);
        Assert.False(InputManager.inputEnable);
        string icon = "setVisibility " + AdManager.Instance.adIconID;
        // While help is open the icon ad is hidden, and closing help shows it again. Opening and
        // closing are logged as an event that begins and ends.
        Assert.Contains(icon + " False", log);
        Assert.Contains("Flurry event Open Help", log);

        log = Logged(() => Click("HelpWindow/Close"));
        Assert.DoesNotContain("Tap the rubbish", Screen);
        Assert.Contains("button Shop\n", Screen);
        Assert.False(BlackScreen);
        Assert.True(InputManager.inputEnable);
        Assert.Contains(icon + " True", log);
        Assert.Contains("Flurry end Open Help", log);
    }

    [Fact]
    public void SoundButtonMutesAndSkitsMuteWhilePlaying()
    {
        Boot();
        Assert.Equal("bgm_room", Bgm.clip.name);
        Click("Sound");
        // Muting sets every AudioSource of the sound manager to mute and swaps the button sprite,
        // and unmuting reverses both.
        Assert.True(CommonData.GetSoundMute());
        Assert.Equal("sound_off", Find("Sound").GetComponent<UISprite>().spriteName);
        Assert.All(SoundManager.Instance.GetComponents<AudioSource>(), s => Assert.True(s.mute));
        Click("Sound");
        Assert.False(CommonData.GetSoundMute());
        Assert.Equal("sound_on", Find("Sound").GetComponent<UISprite>().spriteName);
        Assert.False(Bgm.mute);
        Click("Shop");
        Assert.Equal("bgm_shop", Bgm.clip.name);
        Click("ShopListBack");

        // The first full set of rubbish levels her up: cut-in (5 s), then a skit.
        foreach (Rubbish r in UnityEngine.Object.FindObjectsOfType(typeof(Rubbish))) { Player.Tap(r.gameObject); Player.Frame(); }
        // After 5.5 seconds the level-up skit is running and has muted the volume. Three seconds
        // later the stage is 2 and the sound is back.
        Player.Run(5.5f);
        Assert.True(SoundManager.Instance.volume.Mute);
        Player.Run(3f);
        Assert.Equal(2, CharacterData.GetCurrentStateID());
        Assert.False(SoundManager.Instance.volume.Mute);
    }

    [Fact]
    public void TutorialPopUpShowsOnceAndSkipEndsIt()
    {
        Boot(false);
        Assert.Contains("首先是回收不良道具", Screen);
        Assert.True(RubbishData.GetCollectableRubbishShowUp());
        // Skipping ends the whole tutorial, and the saved flag keeps it from showing again after
        // the reload.
        Click("MessageWindow/Skip");
        Assert.True(CommonData.GetTutorialFinished());
        Assert.Contains("button Shop\n", Screen);

        Player.Load("Title");
        Player.Run(3f);
        Assert.DoesNotContain("label Message", Screen);
        Assert.Contains("button Shop\n", Screen); // the seen tutorial skit leaves menus alone
    }

    [Fact]
    public void DebugOverlayPagesChangeTheSave()
    {
        Boot();
        Gui("Debug Menu");
        // The room menus stay disabled while the debug menu is open.
        Assert.Contains("button Shop (disabled)", Screen);
        Gui("Coin Setting");
        Gui("+ 1000 Coins");
        Gui("- 100 Coins");
        Assert.Contains("Coin :900", Screen);
        Gui("Close");
        Assert.Contains("button Shop\n", Screen);
        Gui("Debug Menu");
        Gui("Friend Setting");
        Gui("Change");
        Assert.Equal(5, MiniGameManager.Instance.TimeForRecoverLife);
        Gui("Close");
        Gui("Debug Menu");
        Gui("Enging Settting");
        Gui("Change");
        // Set Ending moves to stage 8 and puts 800 exp in the first entry.
        Assert.Contains("Ending State Clerk ID : 200", Screen);
        Gui("Set Ending");
        Assert.Equal(8, CharacterData.GetCurrentStateID());
        Assert.Equal(800, CharacterData.GetCurrentExps()[0]);
        Gui("Close");
        Gui("Debug Menu");
        Gui("Note Settting");
        Gui("Set All Note Open");
        Assert.Equal(10, CollectedData.GetCollectedData(SaveKeys.eKey.CollectedJob).Length);
        Gui("Close");
        Gui("Debug Menu");
        Gui("Show FrameRate", 1f);
        Assert.Contains("Frame Rate : 59 fps", Screen);
        Gui("Close");
        Gui("Debug Menu");
        Gui("Delete All Data");
        // Deleting all data returns to the Title scene with the save cleared, including the
        // opening flag.
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.Equal(0, CharacterData.GetCurrentCoins());
        Assert.False(SkitData.GetOpeningSkitFinished());
    }

    [Fact]
    public void BackKeyQuits()
    {
        Boot();
        Player.Key(KeyCode.Escape);
        Player.Frame();
        Assert.True(Player.Quit);
    }

    [Fact]
    public void AdsTrackingAndReviewRunAtStart()
    {
        string log = Logged(() => Boot());
        // Splitting on a phrase gives one more piece than there are occurrences, so this checks
        // that the full-screen ad is registered exactly once.
        Assert.Equal(1, log.Split("i-mobile registerFullScreen").Length - 1);
        Assert.Contains("BannerView.LoadAd", log);
        Assert.Contains("Flurry session", log);
        Assert.Contains("i-mobile show imobile-interstitial", log);
        Assert.Contains("EtceteraAndroid.askForReview", log);
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AdManager)));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(SoundManager)));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(TrackEventManager)));

        log = Logged(() => { Click("MoreGames"); Click("Shop"); Click("ShopListMoreGames"); });
        Assert.Contains("WallPlugin.showWall", log);
        Assert.Contains("GameFeatAppController.show", log);
        // Both more-games buttons log the same event, one count each.
        Assert.Equal(2, log.Split("Flurry event Show MoreGames").Length - 1);
    }

    [Fact]
    public void DebugLevelStepsToTheChildAndFieldsClamp()
    {
        CharacterData.SetCurrentExps(new[] { 25, 0, 0, 0, 0, 0 });
        Boot();
        Gui("Debug Menu");
        Gui("Level Setting");
        Gui("Level + 1");
        Assert.Equal(2, CharacterData.GetCurrentStateID());
        Assert.Equal(10, CharacterData.GetCurrentExps()[0]); // set to the child's requirement, even downwards
        CharacterData.SetCurrentStateID(8);
        Gui("Close");
        Gui("Debug Menu");
        Gui("Level Setting");
        Gui("Level + 1");
        Assert.Equal(8, CharacterData.GetCurrentStateID()); // stage 8's children are jobs

        Gui("Close");
        Gui("Debug Menu");
        Gui("Rubbish Setting");
        // The field keeps non-numeric text as typed, while numbers are clamped to the range 0 to
        // 45.
        string[] typed = { "abc", "60", "-3" }, shown = { "abc", "45", "0" };
        for (int i = 0; i < typed.Length; i++)
        {
            Player.TypeGUI(0, typed[i]);
            Player.Run(0.1f);
            Assert.Contains("gui field 0: " + shown[i] + "\n", Screen);
        }
        Player.TypeGUI(0, "3");
        Player.TypeGUI(1, "99");
        Player.Run(0.1f);
        Gui("Generate", 1f);
        // After Generate, slot 19, the last of the twenty, holds the typed 3 even though 99 was
        // entered in the second field.
        Assert.Equal(3, RubbishData.GetGeneratedRubbishes()[19]);
        // Generating closes the rubbish page and returns the overlay to its top-level button.
        Assert.Contains("gui button: Debug Menu", Screen);
    }

    [Fact]
    public void MessageClosesByItselfOnlyWithoutACloseButton()
    {
        Boot();
        Click("Help");
        Click("About");
        Assert.Contains("label Message", Screen);
        Assert.DoesNotContain("button Close", Screen);
        // With no close button, the message closes by itself within 4 seconds, clears the black
        // screen and re-enables input.
        Player.Run(4f);
        Assert.DoesNotContain("label Message", Screen);
        Assert.False(BlackScreen);
        Assert.True(InputManager.inputEnable);

        Click("Help");
        Find("About").GetComponent<PopUpMessageWindowButton>().closeButtonDisable = false;
        Click("About");
        // With the close button enabled, the message is still up after 10 seconds and only the
        // button closes it.
        Player.Run(10f);
        Assert.Contains("label Message", Screen);
        Click("MessageWindow/Close");
        Assert.DoesNotContain("label Message", Screen);
    }

    [Fact]
    public void IconAdOnlyFromStageThreeOrAfterAClear()
    {
        CharacterData.SetCurrentStateID(2);
        string log = Logged(() => Boot());
        Assert.DoesNotContain("ICON", log);
        // Below stage 3 and with no clear, no icon ad is requested and its id stays 0.
        Assert.Equal(0, AdManager.Instance.adIconID);

        CharacterData.SetCurrentStateID(3);
        CharacterData.SetFriendGameUnlocked(true);
        log = Logged(() => { Player.Load("Game"); Player.Run(2f); });
        Assert.Contains("imobile-icon ICON", log);
        int id = AdManager.Instance.adIconID;
        Assert.NotEqual(0, id);

        CharacterData.SetCurrentStateID(2);
        CharacterData.AddClearedCount();
        log = Logged(() => { Player.Load("Game"); Player.Run(2f); });
        // After a clear, stage 2 is enough. The icon is not requested again, but the id from the
        // earlier load is made visible.
        Assert.DoesNotContain("ICON", log);
        Assert.Contains("setVisibility " + id + " True", log);
    }
}
