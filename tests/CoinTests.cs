/*
 * Drives the game through GameTest's Boot, Click and Screen helpers to check coin totals after
 * coin-shop purchases and after sharing. Billing answers unpaid until a test sets
 * Prime31.IAP.testPays, so a purchase made before that leaves the count unchanged. A share leaves
 * a PNG screenshot in Application.persistentDataPath. xUnit builds a new instance for each test
 * and disposes it afterwards, so the constructor and Dispose both clear those files and one test's
 * shot never reaches another test's Assert.Single.
 */
using System;
using System.IO;
using SaveDataManager;
using UnityEngine;
using Xunit;
using GS = GameStateManager.CurrentGameStates;

/// <summary>Coins: the coin shop behind billing, free coins by sharing.</summary>
public class CoinTests : GameTest, IDisposable
{
    static int Coins { get { return CharacterData.GetCurrentCoins(); } }

    /// <summary>The screenshots a share wrote to persistentDataPath (save/ under the working folder).</summary>
    static string[] Shots() { return Directory.GetFiles(Application.persistentDataPath, "ImoutoScreenshot*.png"); }

    /// <summary>Starts without screenshots (a run cut short may have left some).</summary>
    public CoinTests() { Dispose(); }

    /// <summary>Removes the screenshots, and the save folder when nothing else is in it.</summary>
    public void Dispose()
    {
        foreach (string shot in Shots()) File.Delete(shot);
        // Directory.Delete without the recursive flag throws on a folder that still has entries,
        // so it runs only once the screenshots were the last thing in it.
        if (Directory.GetFileSystemEntries(Application.persistentDataPath).Length == 0) Directory.Delete(Application.persistentDataPath);
    }

    [Fact]
    public void CoinShopPackGoesToBillingWhichAnswersUnpaid()
    {
        Boot();
        CharacterData.AddCoins(50);
        Click("Coin");
        Assert.Equal(GS.CoinShop, GameStateManager.CurrentGameState);
        // The screen text puts each label as "label Name: text" on its own line, so the trailing
        // newline keeps a longer count such as 500 from matching 50.
        Assert.Contains("label CoinWindowCoins: 50\n", Screen);
        // While the coin window is open, the black screen is up and input is off; closing the
        // window restores both.
        Assert.True(GameStateManager.Instance.blackScreen.activeSelf);
        Assert.False(InputManager.inputEnable);

        // Billing answers unpaid here, so the coins stay at 50.
        Click("Buy600");
        Assert.Equal(50, Coins);

        // From now on billing pays, so the 2000 pack takes 50 to 2050 and the window's label
        // follows.
        Prime31.IAP.testPays = true;
        Click("Buy2000");
        Assert.Equal(2050, Coins);
        Assert.Contains("label CoinWindowCoins: 2050\n", Screen);

        Click("CoinWindow/Close");
        Assert.Equal(GS.Room, GameStateManager.CurrentGameState);
        Assert.False(GameStateManager.Instance.blackScreen.activeSelf);
        Assert.True(InputManager.inputEnable);
        Assert.DoesNotContain("CoinWindowCoins", Screen);
    }

    [Fact]
    public void SharingOnTwitterWritesTheScreenshotPaysAndGreysTheButton()
    {
        Boot();
        Click("Share");
        Assert.Equal(GS.FreeCoinShop, GameStateManager.CurrentGameState);
        Assert.Null(Program.Find("FreeCoinWindow/ScrollView/Facebook"));

        // Half a second in, the screenshot is on disk but nothing is paid yet; the 200 coins, the
        // message and the greyed button only come after three more seconds.
        Click("Twitter", 0.5f);
        byte[] png = File.ReadAllBytes(Assert.Single(Shots()));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
        Assert.Equal(0, Coins);

        Player.Run(3f);
        Assert.Contains("label Message: シェアが完了しました。", Screen);
        Assert.Equal(200, Coins);
        // The saved share flag is what keeps the button disabled and its icon grey.
        Assert.True(CommonData.GetShareTwetter());
        Assert.Contains("label FreeCoinWindowCoins: 200\n", Screen);
        Assert.Contains("button Twitter (disabled)", Screen);
        Assert.Equal(Color.gray, Find("TwitterIcon").GetComponent<UISprite>().color);
    }

    [Fact]
    public void EachNetworkPaysItsRewardOnlyOnce()
    {
        Boot();
        Click("Share");
        // Sharing twice with time for each reward still pays only once: 200, not 400.
        for (int i = 0; i < 2; i++)
        {
            ShareManager.Instance.ShareToTwetter();
            Player.Run(3.5f);
        }
        Assert.Equal(200, Coins);

        for (int i = 0; i < 2; i++)
        {
            // Called directly because this window has no Facebook button; two shares add one more
            // 200, for 400 in all.
            ShareManager.Instance.ShareToFacebook();
            Player.Run(0.5f);
        }
        Assert.Equal(400, Coins);
        Assert.True(CommonData.GetShareFB());
    }

    [Fact]
    public void EachPackPaysItsOwnEntryAndAnUnknownSkuNothing()
    {
        Boot();
        Prime31.IAP.testPays = true;
        Click("Coin");
        string[] packs = { "Buy600", "Buy2000", "Buy4000", "Buy10000" };
        int[] expected = { 600, 2000, 4000, 10000 };
        for (int i = 0; i < packs.Length; i++)
        {
            // Each pack is measured against the count just before it, so a wrong amount is caught
            // per pack; the four together add 600 + 2000 + 4000 + 10000 = 16600.
            int before = Coins;
            Click(packs[i], 0.1f);
            Assert.Equal(before + expected[i], Coins);
        }

        // The test relies on entry 1 being the sku that Buy2000 sends; with an unknown sku the
        // purchase adds nothing and the total stays 16600.
        PurchaseManager.Instance.androidSkus[1] = "imouto.unknown";
        Click("Buy2000", 0.1f);
        Assert.Equal(16600, Coins);
    }
}
