/*
 * Unit checks for small components, each exercised on its own. Utage ruby groups are built
 * straight from characters to check layout and reveal. Bare objects are made with Obj and stepped
 * with Player.Frame for NGUI image resizing, UIRoot and viewport sizing, repeat buttons and
 * logging hooks. Booted scenes check placed parts such as depth by height, coin shadows, pagers,
 * sorting layers, sounds and shop or share windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SaveDataManager;
using UnityEngine;
using Utage;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The small single-purpose components, each where the scenes or prefabs place it.</summary>
public class PartsTests : GameTest
{
    /// <summary>Base characters of font size 20 (ruby scale 0.5: glyphs 10 wide) at the given x, under one ruby
    /// run, then a plain character that ends the run.</summary>
    static UguiNovelTextRubyGroup Ruby(string ruby, bool emphasis, params float[] xs)
    {
        // Adds one character more than xs has. The last one, with IsRuby false and PositionX 0, is
        // what closes the ruby run.
        var chars = new List<UguiNovelTextCharacter>();
        for (int i = 0; i <= xs.Length; i++)
        {
            // Only the first character is marked IsRubyTop; every character carries the same ruby
            // string and emphasis flag.
            var info = new CharData.CustomCharaInfo { IsRuby = i < xs.Length, IsRubyTop = i == 0, IsEmphasisMark = emphasis, rubyStr = ruby };
            chars.Add(new UguiNovelTextCharacter(new CharData('A', info), null, 20, FontStyle.Normal) { PositionX = i < xs.Length ? xs[i] : 0 });
        }
        // A ruby scale of 0.5 on font size 20 gives ruby glyphs 10 wide, so the ruby width is 10
        // times its length.
        var group = new UguiNovelTextRubyGroup(chars, 0, null, 0.5f);
        // The three Init calls run in this order: width, then the ruby start x taken from the
        // first base character, then the per-glyph ruby list built from those two.
        group.InitWidth(0f);
        group.InitRubyPositionX(xs[0], chars[0].RubySpaceSize);
        group.InitStringRubyList(0f);
        return group;
    }

    static float[] X(UguiNovelTextRubyGroup g) { return g.RubyList.Select(r => r.PositionX).ToArray(); }

    /// <summary>
    /// Every drawn glyph is a quad of four vertices. Taking every fourth vertex gives one left x
    /// per glyph.
    /// </summary>
    static float[] Drawn(UguiNovelTextRubyGroup g, int revealed) { return g.GetDrawRuby(revealed).Where((v, i) => i % 4 == 0).Select(v => v.position.x).ToArray(); }

    /// <summary>
    /// Counts how often the text appears in the captured log: Split gives one more part than there
    /// are matches.
    /// </summary>
    static int Logged(string text, Action act) { return Logged(act).Split(text).Length - 1; }

    static GameObject Obj(params Type[] types)
    {
        var go = new GameObject("Part");
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    [Fact]
    public void WideRubyPadsItsBaseAndDrawsOverRevealedCharactersOnly()
    {
        // 60 of ruby over 40 of base: 5 of padding each side of both base characters (at 100 and 130).
        var g = Ruby("abcdef", false, 100f, 130f);
        Assert.True(g.IsWideType);
        // With 20 of extra ruby width, 5 goes on each side of both base characters. The ruby
        // starts at 100 - 5 = 95 and steps 10.
        Assert.Equal(new[] { 95f, 105f, 115f, 125f, 135f, 145f }, X(g));
        // One revealed base character carries only its own ruby: 20 of glyph plus 10 of padding is
        // 30, so three glyphs. Once 5 are revealed, all 6 are drawn.
        Assert.Equal(new[] { 95f, 105f, 115f }, Drawn(g, 1));
        Assert.Equal(6, Drawn(g, 5).Length);
    }

    [Fact]
    public void NarrowRubyIsSpreadAndAnEmphasisMarkRepeatsPerCharacter()
    {
        // Two glyphs over 60 of base each get a 30 wide slot and sit centred in it: 15 - 5 = 10
        // and 45 - 5 = 40.
        var g = Ruby("ab", false, 0f, 20f, 40f);
        Assert.Equal(new[] { 10f, 40f }, X(g));
        // With two base characters revealed, only the glyph at 10 is drawn. The one at 40 lies
        // over the third character.
        Assert.Equal(new[] { 10f }, Drawn(g, 2));
        Assert.Equal(new[] { 10f, 40f }, Drawn(g, 3));

        // As an emphasis mark the ruby gives one glyph per base character, three '*', rather than
        // one per ruby character.
        g = Ruby("*x", true, 0f, 20f, 40f);
        Assert.Equal("***", new string(g.RubyList.Select(r => r.charData.Char).ToArray()));
    }

    [Fact]
    public void ScenarioBackgroundIsARaycastTargetWhileEnabled()
    {
        Boot();
        // The raycaster lists the scenario background while it is active and drops it once it is
        // deactivated.
        var raycaster = Object.FindObjectOfType<UguiBackgroundRaycaster>();
        GameObject background = Find("AdvEngine/Background");
        Assert.Contains(background, raycaster.Targets);
        background.SetActive(false);
        Assert.DoesNotContain(background, raycaster.Targets);
    }

    [Fact]
    public void NotePicturesAreFittedToTheLargeBox()
    {
        Boot();
        Click("Note");
        UI2DSprite image = Find("NoteSonRow/ItemImage").GetComponent<UI2DSprite>();
        Assert.Equal((390, 390), (image.width, image.height));
    }

    [Fact]
    public void ResizeKeepsTheAspectInsideTheBox()
    {
        // SetImageSize picks the box that the following GetResizeImageSize call fits into, so the
        // two calls must run in this order. For 280×140 in the small box, the limiting side halves
        // both to 140×70. For 100×300 in the large box, the height scale of 1.3 gives 130×390.
        var image = Obj(typeof(UI2DSprite)).GetComponent<UI2DSprite>();
        (image.width, image.height) = (280, 140);
        UIResizeImageS.SetImageSize();
        UIResizeImage.GetResizeImageSize(image);
        Assert.Equal((140, 70), (image.width, image.height));
        (image.width, image.height) = (100, 300);
        UIResizeImageL.SetImageSize();
        UIResizeImage.GetResizeImageSize(image);
        Assert.Equal((130, 390), (image.width, image.height));
    }

    [Fact]
    public void UIRootGrowsForTheTallScreen()
    {
        Boot();
        Assert.Equal(1136, Find("UI Root").GetComponent<UIRoot>().manualHeight);
    }

    [Fact]
    public void UIRootKeepsItsHeightUpToTheAcceptedAspect()
    {
        var helper = Obj(typeof(UIRoot), typeof(UIRootHelper)).GetComponent<UIRootHelper>();
        helper.manualWidth = 640;
        helper.maxAcceptAspectRatio = 1.8f;
        // One frame lets the helper run before manualHeight is read.
        Player.Frame();
        Assert.Equal(720, helper.GetComponent<UIRoot>().manualHeight);
    }

    [Fact]
    public void ViewportCameraFollowsItsMarkers()
    {
        // UIViewport works from the main camera, so one is tagged. The markers give the rect on
        // the test screen: 64/640 = 0.1, 284/1136 = 0.25, (576 - 64)/640 = 0.8 and (852 -
        // 284)/1136 = 0.5. The orthographic size is fullSize 2 times 0.5 = 1.
        Obj(typeof(Camera)).tag = "MainCamera";
        var view = Obj(typeof(Camera), typeof(UIViewport)).GetComponent<UIViewport>();
        (view.topLeft, view.bottomRight, view.fullSize) = (Obj().transform, Obj().transform, 2f);
        view.topLeft.position = new Vector3(64, 852, 0);
        view.bottomRight.position = new Vector3(576, 284, 0);
        Player.Frame();
        Camera cam = view.GetComponent<Camera>();
        Assert.Equal(new Rect(0.1f, 0.25f, 0.8f, 0.5f), cam.rect);
        Assert.Equal(1f, cam.orthographicSize);

        // With a marker missing, the update changes nothing and the size stays 1.
        view.bottomRight = null;
        view.topLeft.position = Vector3.zero;
        Player.Frame();
        Assert.Equal(1f, cam.orthographicSize);
    }

    [Fact]
    public void SpritesAreOrderedByTheirHeight()
    {
        CommonData.SetBonusCoins(10);
        Boot();
        Character sister = Object.FindObjectOfType<Character>();
        sister.enabled = false;
        // Disabling the sister keeps her own script from moving her. Her y margin of 0.3 makes her
        // z (1.2 + 0.3) × 100 = 150.
        sister.param.layerPositionMargin = new Vector2(0f, 0.3f);
        sister.transform.position = new Vector3(0.5f, 1.2f, 0f);
        Transform point = Object.FindObjectOfType<Rubbish>().transform.parent;
        Transform coin = Find("BonusCoin").transform;
        // The rubbish point and the coin start with z equal to y times 100, rounded.
        Assert.Equal((int)Math.Round(point.position.y * 100), (int)point.position.z);
        Assert.Equal((int)Math.Round(coin.position.y * 100), (int)coin.position.z);
        // Raising the point by one unit leaves its z unchanged after a frame, so its depth is not
        // recomputed per frame.
        point.position = new Vector3(point.position.x, point.position.y + 1f, point.position.z);
        float z = point.position.z;
        Player.Frame();
        Assert.Equal(150f, sister.transform.position.z);
        Assert.Equal(z, point.position.z);
    }

    [Fact]
    public void CoinShadowDrawsUnderTheCoin()
    {
        CommonData.SetBonusCoins(10);
        Boot();
        GameObject shadow = Find("BonusCoin/Shadow");
        // The shadow sorts one below its coin: 3 becomes 2. shadowReverse flips its x scale only
        // when the shadow is enabled again.
        shadow.transform.parent.GetComponent<Renderer>().sortingOrder = 3;
        Player.Frame();
        Assert.Equal(2, shadow.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(1f, shadow.transform.localScale.x);
        shadow.SetActive(false);
        shadow.GetComponent<LayerChage>().shadowReverse = true;
        shadow.SetActive(true);
        Assert.Equal(-1f, shadow.transform.localScale.x);
    }

    [Fact]
    public void HeldButtonRepeatsAfterTheDelay()
    {
        GameObject button = Obj(typeof(RepeatButtons));
        Player.Frame();
        // The press logs once and nothing more within 0.95 s. The next 0.6 s log 3 repeats, and
        // after release there are none.
        Assert.Equal(1, Logged("touch on button", () => { Player.Press(button, true); Player.Run(0.95f); }));
        Assert.Equal(3, Logged("touch on button", () => Player.Run(0.6f)));
        Assert.Equal(0, Logged("touch on button", () => { Player.Press(button, false); Player.Run(1f); }));
    }

    [Fact]
    public void NotePagerFollowsButtonsAndSwipes()
    {
        Boot();
        Click("Note");
        Transform view = Find("SonGrowth/ScrollView").transform;
        Vector3 at = view.localPosition;
        Click("SonGrowth/Next");
        Assert.Contains("PageNum: 2 / 8", Screen);
        Assert.NotEqual(at, view.localPosition);
        // Dragging 200 to the right goes back from page 2 to page 1.
        Player.Drag(view.gameObject, new Vector2(200f, 0f));
        Player.Run(0.5f);
        Assert.Contains("PageNum: 1 / 8", Screen);
    }

    [Fact]
    public void PagerButtonMovesTheViewOnlyThroughAnEnabledCentrer()
    {
        Boot();
        Click("Note");
        Transform view = Find("SonGrowth/ScrollView").transform;
        // With the centrer disabled, Next still turns the page label but the view does not move.
        Find("SonGrowth/ScrollView/Grid").GetComponent<UICenterOnChild>().enabled = false;
        Vector3 at = view.localPosition;
        Click("SonGrowth/Next");
        Assert.Contains("PageNum: 2 / 8", Screen);
        Assert.Equal(at, view.localPosition);
    }

    [Fact]
    public void FingerHoverIsLogged()
    {
        GameObject go = Obj(typeof(OnHover));
        var e = new FingerHoverEvent { Phase = FingerHoverPhase.Enter, Finger = "Finger0", Selection = go };
        // SendMessage hands the event to the component, which logs the finger and the object name
        // Part for enter and for exit.
        Assert.Equal(1, Logged("Finger0 entered object: Part", () => go.SendMessage("OnFingerHover", e)));
        e.Phase = FingerHoverPhase.Exit;
        Assert.Equal(1, Logged("Finger0 exited object: Part", () => go.SendMessage("OnFingerHover", e)));
    }

    [Fact]
    public void GameObjTestMakesAnObjectAtStart()
    {
        Obj(typeof(GameObjTest));
        // The frame runs Start, which creates and logs an object named New Game Object.
        Assert.Equal(1, Logged("go.transform is New Game Object", Player.Frame));
        Assert.NotNull(GameObject.Find("New Game Object"));
    }

    [Fact]
    public void MainCameraIsSetForTheUI()
    {
        Boot();
        Assert.Equal(6f, Camera.main.orthographicSize);
    }

    [Fact]
    public void CutInStarsAndCoinSparksDrawInTheForeground()
    {
        CommonData.SetBonusCoins(10);
        Boot();
        Tap("BonusCoin", 0.1f);
        Assert.Equal("Foreground", Find("SparkCoin").GetComponent<Renderer>().sortingLayerName);
        // CutIn returns the cut-in object, and its star is checked one frame later.
        GameObject cutIn = CharacterManager.Instance.CutIn();
        Player.Frame();
        Assert.Equal("Foreground", cutIn.transform.Find("Star(Clone)").GetComponent<Renderer>().sortingLayerName);
    }

    [Fact]
    public void ButtonsPlayTheirSound()
    {
        Boot();
        Click("Help", 0.1f);
        Assert.Equal(1, Playing("ButtonClick"));
    }

    [Fact]
    public void ItemShopListStartsAtTheTopEachTime()
    {
        Boot();
        Click("Shop");
        Click("ItemShop");
        Transform view = Find("ItemShopWindow/ScrollView").transform;
        Vector3 at = view.localPosition;
        // Dragging moves the list. Closing and reopening the item shop puts it back at its first
        // position.
        Player.Drag(view.gameObject, new Vector2(-300f, 0f));
        Assert.NotEqual(at, view.localPosition);
        Click("ItemShopBack");
        Click("ItemShop");
        Assert.Equal(at, view.localPosition);
    }

    [Fact]
    public void FreeCoinsAreOfferedOnlyFromTheRoom()
    {
        Boot();
        // Opened from the room, the coin window offers FreeCoins every time; opened from the shop
        // list, it does not.
        Click("Coin");
        Assert.Contains("button FreeCoins\n", Screen);
        Click("CoinWindow/Close");
        Click("Coin");
        Assert.Contains("button FreeCoins\n", Screen);
        Click("CoinWindow/Close");
        Click("Shop");
        Click("ShopListCoin");
        Assert.Contains("label CoinWindowCoins", Screen);
        Assert.DoesNotContain("button FreeCoins", Screen);
    }

    [Fact]
    public void ShareButtonsFollowTheSavedShare()
    {
        // A saved Twitter share disables that button and greys its icon, and no Facebook button is
        // shown.
        CommonData.SetShareTwetter(true);
        Boot();
        Click("Share");
        Assert.Contains("button Twitter (disabled)", Screen);
        Assert.Equal(Color.gray, Find("TwitterIcon").GetComponent<UISprite>().color);
        Assert.DoesNotContain("button Facebook", Screen);
    }
}
