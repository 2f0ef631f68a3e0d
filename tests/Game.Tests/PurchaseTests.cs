/*
 * Checks purchase paths by counting the "pay:" lines the game prints, since no payment ever
 * answers as paid. The paths are menu coin, gift and hero buys, the revive offer at game over,
 * billing-only level-ups, and gifts on the result and failure screens. AtGameOver plays an endless
 * run until the game is over and is shared with MorePurchaseTests. A ConfigServer reply can turn
 * the revive panel off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class PurchaseTests
{
    /// <summary>
    /// Each line of Printed is trimmed and must equal "pay: " plus the request exactly. The count
    /// is cumulative over the game, so later checks for the same request expect higher totals.
    /// </summary>
    internal static int Requests(TestGame game, string pay) { return game.Printed.ToString().Split('\n').Count(l => l.Trim() == "pay: " + pay); }

    /// <summary>An endless run from the menu, played until the game is over.</summary>
    internal static TestGame AtGameOver()
    {
        TestGame game = TestGame.AtTheMenu();
        game.Run("click EndlessModeButton", "wait 3", "swipe left");
        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.GameOver, 60));
        return game;
    }

    [Fact]
    public void MenuPurchasesAreAnsweredUnpaidAndATapWhilePendingSendsNothing()
    {
        TestGame game = TestGame.AtTheMenu();
        // Two Buy_Button clicks with no wait in between send only one request, because the second
        // arrives while the first is pending.
        game.Run("click Buy_Coin", "wait 1", "click Buy_Button", "click Buy_Button");
        Assert.Equal(1, Requests(game, "5512832 001 10"));
        game.Run("wait 0.1");
        // After 0.1 seconds Click_Buy is cleared and the panel stays open, so the next tap sends a
        // second request.
        Assert.False(UIControl.Click_Buy);
        Assert.Contains("PayUI_Coin/UI/Button/Buy_Button", game.Run("show"));
        game.Run("click Buy_Button", "wait 0.1");
        Assert.Equal(2, Requests(game, "5512832 001 10"));
        Assert.Equal(5000 + 1000, PlayData.CoinNum);
        game.Run("click Close_Button", "wait 1");

        game.Run("click GiftButton_2", "wait 1", "click Buy_Button", "wait 0.1");
        Assert.Equal(1, Requests(game, "5512850 019 29"));
        // Gift2 stays false because no paid answer arrives.
        Assert.False(PlayData.Gift2);
        game.Run("click Close_Button", "wait 1");

        // Two arrow clicks reach the third hero. Its unlock request leaves HeroLevel[2] at 0.
        game.Run("click ArrowRight", "click ArrowRight", "click LockButton", "wait 1", "click Buy_Button", "wait 0.1");
        Assert.Equal(1, Requests(game, "5512835 004 5"));
        Assert.Equal(0, PlayData.HeroLevel[2]);
    }

    [Fact]
    public void WithoutThePiecePanelDeathGoesStraightToTheResults()
    {
        // With this config reply, ServerData.NonePieceBuyUI is false, and game over leads to
        // SuccessUI_Endless without PayUI_Revive.
        TestGame game = TestGame.AtTheMenu(null, ConfigServer.Reply(1, new[] { 0, 0, 0, 1, 1, 0 }));
        Assert.False(ServerData.NonePieceBuyUI);
        game.Run("click EndlessModeButton", "wait 3", "swipe left");
        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.GameOver, 60));
        game.Run("wait 2");
        Assert.Contains("SuccessUI_Endless/Back", game.Run("show"));
        Assert.DoesNotContain("PayUI_Revive", game.Run("show"));
    }

    [Fact]
    public void ReviveOfferSendsItsPayAndStaysUntilClosed()
    {
        TestGame game = AtGameOver();
        // The revive Buy_Button sends its request, but the state stays GameOver and the panel
        // stays open with its close button.
        game.Run("wait 1", "click Buy_Button", "wait 0.1");
        Assert.Equal(1, Requests(game, "5512840 009 2"));
        Assert.Contains("PayUI_Revive/UI/Button/Close_Button", game.Run("show"));
        Assert.Equal(GameState.GameOver, GameController.Instance.CurrentState);
    }
}

[Collection("engine")]
public class MorePurchaseTests
{
    [Fact]
    public void LevelUpAtHeroLevelThreeAndMaxLevelUpGoThroughBilling()
    {
        // At hero level 3, LevelUp sends a request instead of spending coins, and the level stays
        // at 3.
        string save = TestGame.PastTutorialSave(("HEROLEVEL0", 3));
        TestGame game = TestGame.AtTheMenu(save);
        game.Run("click LevelUp", "wait 0.1");
        Assert.Equal(1, PurchaseTests.Requests(game, "5512851 020 3"));
        Assert.Equal(3, PlayData.HeroLevel[0]);
        game.Run("click MaxLevelUp", "wait 1", "click PayUI_MaxLevel/UI/Button/Buy_Button", "wait 0.1");
        Assert.Equal(1, PurchaseTests.Requests(game, "5512843 012 12"));
        game.Run("click PayUI_MaxLevel/UI/Button/Close_Button", "wait 1");
        Assert.DoesNotContain("PayUI_MaxLevel", game.Run("show"));
    }

    [Fact]
    public void GiftsOnTheResultsAndTheFailureScreens()
    {
        TestGame game = PurchaseTests.AtGameOver();
        game.Run("wait 1", "click Close_Button", "wait 2");
        // The treasure screen appears only if boxes were picked up, so it is dismissed only when
        // it is shown.
        if (game.Run("show").Contains("TreasureUI")) game.Run("click OK", "wait 2");
        game.Run("click SuccessUI_Endless/Button/Gift_1", "wait 0.1");
        Assert.Equal(1, PurchaseTests.Requests(game, "5512841 010 1"));
        game.Run("click Back", "wait 2", "click LevelModeButton", "wait 1", "click Level1", "wait 1", "click GoGameButton", "wait 4", "swipe left");
        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.LevelFailed, 60));
        game.Run("wait 1", "click Close_Button", "wait 2", "click FailedUI_Level/Button/Gift_1", "wait 0.1");
        // The count is 2 because the failure screen's gift sends the same request again, on top of
        // the first.
        Assert.Equal(2, PurchaseTests.Requests(game, "5512841 010 1"));
    }
}
