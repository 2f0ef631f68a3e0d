/*
 * Boots the game under TestGame with a scripted config-server reply and checks the splash notice,
 * the cover screen with its tip and loading figure, and the six values the reply leaves in
 * ServerData. A refused reply and a malformed reply must both log a data error and keep the
 * defaults. The tests share the "engine" collection, so they are not run in parallel with the
 * other engine tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class BootTests
{
    /// <summary>
    /// Compares the six ServerData values in the order given. A good reply of {1, 2, 1, 1, 1, 1}
    /// gives (1, 2, true, false, false, true), and the defaults are (0, 0, false, true, true,
    /// false).
    /// </summary>
    static void AssertFlags(int goToMainGift, int endToMainGift, bool canSwitchHero, bool havePieceBuyUI, bool nonePieceBuyUI, bool showButtonGet)
    {
        Assert.Equal(goToMainGift, ServerData.GoToMainUI_GiftNum);
        Assert.Equal(endToMainGift, ServerData.EndToMain_GiftNum);
        Assert.Equal(canSwitchHero, ServerData.CanSwitchHero);
        Assert.Equal(havePieceBuyUI, ServerData.HavePieceBuyUI);
        Assert.Equal(nonePieceBuyUI, ServerData.NonePieceBuyUI);
        Assert.Equal(showButtonGet, ServerData.ShowButton_Get);
    }

    /// <summary>
    /// Counts the lines of the shown tree that contain part; for example, "a/x\nb/x\nc" with "/x"
    /// gives 2.
    /// </summary>
    static int Lines(string shown, string part) { return shown.Split('\n').Count(l => l.Contains(part)); }

    [Fact]
    public void SplashNoticeThenCoverWithOneTipThenTheGameWithTheServersFlags()
    {
        TestGame game = new TestGame(null, ConfigServer.Reply(1, new[] { 1, 2, 1, 1, 1, 1 }));

        string shown = game.Run("wait 1", "show");
        Assert.Contains("UICamera/HealthUI/Notice", shown);
        Assert.DoesNotContain("CoverUI", shown);

        // At 5.5 s in, the notice is gone and exactly one tip sits under TipsBg. The loading
        // figure is the last word of the LoadingNum line with its "%" removed, so "... 42%" gives
        // 42, and it must be from 1 to 99, that is, still loading.
        shown = game.Run("wait 4.5", "show");
        Assert.DoesNotContain("HealthUI", shown);
        Assert.Equal(1, Lines(shown, "CoverUI/TipsBg/"));
        int loading = int.Parse(shown.Split('\n').Single(l => l.Contains("LoadingNum")).Split(' ').Last().TrimEnd('%'));
        Assert.InRange(loading, 1, 99);

        game.Run("wait 1");
        Assert.NotNull(Object.FindObjectOfType<UIControl>());
        AssertFlags(1, 2, true, false, false, true);
        Assert.Contains("step_1_1", game.Run("show"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ARefusedOrMalformedReplyLeavesTheDefaults()
    {
        // Two bad replies: status 0 with a full set of six values, and status 1 with only three
        // values. Each must print " Data Error ", still reach step_1_1, keep CanNetWork true and
        // leave every flag at its default.
        foreach (string reply in new[] { ConfigServer.Reply(0, new[] { 1, 2, 1, 1, 1, 1 }), ConfigServer.Reply(1, new[] { 1, 2, 1 }) })
        {
            TestGame game = new TestGame(null, reply);
            game.Run("wait 7");
            Assert.True(ServerData.CanNetWork);
            Assert.Contains(" Data Error ", game.Printed.ToString());
            Assert.Contains("step_1_1", game.Run("show"));
            AssertFlags(0, 0, false, true, true, false);
        }
    }
}
