/*
 * Checks the note book by writing collected and newly collected save keys before Boot, then
 * opening the note and switching tabs. The tests cover page counts and pager buttons, how locked
 * entries hide themselves, and the details shown for collected ones. Viewing a tab or a detail
 * empties its new-collected key, which is what removes the room's NoteNew badge after the note is
 * closed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using SaveDataManager;
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SaveKeys.eKey;

/// <summary>The note book: tabs, pages, locked and collected entries, new badges, details, story.</summary>
public class NoteTests : GameTest
{
    /// <summary>
    /// Gets the NoteItemUIManager of a row or icon by name so its labels, images and buttons can be
    /// inspected.
    /// </summary>
    static NoteItemUIManager Entry(string name) { return Find(name).GetComponent<NoteItemUIManager>(); }

    [Fact]
    public void NoteShowsTheCollectionsAndClearsTheNewBadges()
    {
        // stage 2 and rubbish 1 newly collected
        CharacterData.SetCurrentStateID(2);
        // Stage 1 is collected and stage 2 is newly collected, so only row 2 carries a NewLabel.
        CollectedData.AddCollectedState(1, Key.CollectedSon);
        CollectedData.AddCollectedState(2, Key.NewCollectedSon);
        CollectedData.AddCollectedState(1, Key.CollectedRubbish);
        CollectedData.AddCollectedState(1, Key.NewCollectedRubbish);
        Boot();
        Assert.Contains("label NoteNew", Screen);

        Click("Note");
        Assert.Contains("label NoteTitle: Growth\n", Screen);
        // The growth tab has 8 pages, and the Previous button is disabled on the first.
        Assert.Contains("label PageNum: 1 / 8\n", Screen);
        Assert.Contains("button Previous (disabled)\n", Screen);
        Assert.Null(Find("NoteSonRow#1").transform.Find("NewLabel(Clone)"));
        Assert.NotNull(Find("NoteSonRow#2").transform.Find("NewLabel(Clone)"));
        Click("Next");
        Assert.Contains("label PageNum: 2 / 8\n", Screen);
        Assert.Contains("button Previous\n", Screen);
        Click("Story");
        // The Story button on page 2 starts the skit engine at the Stage1 scenario label.
        Assert.Equal("Stage1", SkitManager.Instance.engine.CurrentScenarioLabel);

        Click("RubbishTab");
        Assert.Contains("label NoteTitle: Rubbish\n", Screen);
        // Leaving the growth tab empties NewCollectedSon, and opening a rubbish detail empties
        // NewCollectedRubbish. Both must be empty before the room drops its NoteNew label.
        Assert.Empty(CollectedData.GetCollectedData(Key.NewCollectedSon));
        string name = Entry("NoteRubbishIcon#1").uiLabels[0].text;
        Click("NoteRubbishIcon#1");
        Assert.Equal(name, Find("RubbishDetails/ItemName").GetComponent<UILabel>().text);
        Assert.Empty(CollectedData.GetCollectedData(Key.NewCollectedRubbish));
        Click("RubbishDetails/Close");
        Click("NoteBack");
        Assert.DoesNotContain("label NoteNew", Screen);
    }

    [Fact]
    public void SevenRubbishEntriesMakeTwoPagesAndThePagerStopsAtBothEnds()
    {
        Boot();
        // Window 3 of the note is the rubbish collection. Its asset list is replaced before the
        // tab is opened because the pages are built on opening.
        NoteUIManager note = GameStateManager.Instance.winows[(int)GameStateManager.CurrentGameStates.Note].GetComponent<NoteUIManager>();
        NoteCollectionUIManager rubbish = note.winows[3].GetComponent<NoteCollectionUIManager>();
        rubbish.itemAssetNames = new[] { "Paper", "Can", "Bottle", "Sock", "Comic", "Paper", "Can" };
        Click("Note");
        Click("RubbishTab");
        Assert.Contains("label PageNum: 1 / 2\n", Screen);
        // A page holds a 2 by 3 grid of six entries, so seven entries make pages of 6 and 1.
        Assert.Equal(new[] { 6, 1 }, rubbish.items.Select(p => p.childCount));
        Transform[] first = rubbish.items[0].Cast<Transform>().ToArray();
        Assert.Equal(2, first.Select(t => t.localPosition.x).Distinct().Count());
        Assert.Equal(3, first.Select(t => t.localPosition.y).Distinct().Count());
        Assert.Contains("button Previous (disabled)\n", Screen);

        // a swipe that centres the last page, then the ends hold
        Find("Rubbish/ScrollView/Grid").GetComponent<UICenterOnChild>().CenterOn(rubbish.items[1]);
        Assert.Contains("label PageNum: 2 / 2\n", Screen);
        Assert.Contains("button Next (disabled)\n", Screen);
        // NextItem on the last page keeps currentIndex at 1, and PreviousItem on the first keeps
        // it at 0.
        rubbish.NextItem();
        Assert.Equal(1, rubbish.currentIndex);
        Click("Previous");
        Assert.Contains("label PageNum: 1 / 2\n", Screen);
        // Player.Click returns false because Previous is disabled on page 1.
        Assert.False(Player.Click(Find("Previous")));
        rubbish.PreviousItem();
        Assert.Equal(0, rubbish.currentIndex);

        // the open tab chosen again is shut and opened in one frame: its pages and rows are built anew
        Click("RubbishTab");
        // Reselecting the open tab rebuilds it, so there are still 2 pages, not 4.
        Assert.Equal(2, rubbish.items.Count);
        Click("SonGrowthTab");
        Click("SonGrowthTab");
        Assert.Equal(8, note.winows[0].GetComponent<NoteCollectionUIManager>().items.Count);
        // Clicking Next on the rebuilt growth pages must log no exception.
        Assert.DoesNotContain("Exception", Logged(() => Click("Next")));
    }

    [Fact]
    public void LockedEntriesHideThemselvesAndCollectedOnesShowTheirDetails()
    {
        // Collects job 300 and rubbish 3; no stage besides the first is collected.
        CollectedData.AddCollectedState(300, Key.CollectedJob);
        CollectedData.AddCollectedState(3, Key.CollectedRubbish);
        Boot();
        Click("Note");
        NoteItemUIManager stage1 = Entry("NoteSonRow#1"), stage2 = Entry("NoteSonRow#2");
        Assert.NotEqual("???", stage1.uiLabels[0].text);
        Assert.True(stage1.storyPlayButton.isEnabled && stage1.shareButton.isEnabled);
        // A locked row shows ??? and ??????, disables both buttons, hides its picture and adds an
        // UnknownSticker.
        Assert.Equal("???", stage2.uiLabels[0].text);
        Assert.Equal("??????", stage2.uiLabels[1].text);
        Assert.False(stage2.storyPlayButton.isEnabled || stage2.shareButton.isEnabled);
        Assert.False(stage2.itemImages[0].gameObject.activeSelf);
        Assert.NotNull(stage2.transform.Find("UnknownSticker(Clone)"));

        Click("SonJobTab");
        // In this setup, collecting job 300 is what unlocks job row 3.
        Assert.True(Entry("NoteJobRow#3").storyPlayButton.isEnabled);
        Assert.NotEqual("???", Entry("NoteJobRow#3").uiLabels[0].text);
        // a locked job lists its required levels: smart, creativity, physical, politic, social (the doctor: smart 6, physical 4)
        string doctor = Entry("NoteJobRow#8").uiLabels[1].text;
        // Reads every Lv number in the label in order. Skills the doctor does not need appear as
        // 1.
        Assert.Equal("6 1 4 1 1", string.Join(" ", Regex.Matches(doctor, @"Lv(\d+)").Select(m => m.Groups[1].Value)));

        Click("RubbishTab");
        Click("NoteRubbishIcon#1");
        // Rubbish 1 is not collected here, so its icon opens no details.
        Assert.Null(Program.Find("RubbishDetails"));
        Click("NoteRubbishIcon#3");
        // Rubbish 3 is worth 3 coins and shows 3 of its 5 stars orange and the rest grey. The
        // colours are 0 to 255 values divided by 255.
        Assert.Contains("label Coin: 3\n", Screen);
        Color orange = new Color(1f, 216f / 255f, 0f), grey = new Color(140f / 255f, 140f / 255f, 140f / 255f);
        Assert.Equal(new[] { orange, orange, orange, grey, grey }, Enumerable.Range(1, 5).Select(i => Find("RubbishDetails/Star" + i).GetComponent<UISprite>().color));
    }
}
