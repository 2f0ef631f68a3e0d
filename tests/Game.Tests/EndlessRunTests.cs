/*
 * Plays endless runs by sending the game's own input commands (click, swipe, wait) and reading its
 * state and shown UI tree. One test runs from the menu through lane swipes and a jump, picks up
 * coins, dies, declines the revive offer, checks the results screen and the coin total, and
 * returns to the menu. One steps frame by frame until a barrier is just ahead in the left lane,
 * then swipes into it. One clicks Button_2 at the start and checks that the shield takes a hit in
 * place of a life.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class EndlessRunTests
{
    [Fact]
    public void RunFromTheMenuSwipeCollectDieAndComeBack()
    {
        TestGame game = new TestGame(TestGame.PastTutorialSave());
        game.Run("wait 8");
        Assert.Contains("EndlessModeButton", game.Run("show"));

        game.Run("click EndlessModeButton", "wait 3");
        PlayerController player = PlayerController.Instance;
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
        // After 3 s of play, z beyond 10 shows the run has started moving the player forward.
        float z = player.transform.position.z;
        Assert.True(z > 10);

        game.Run("swipe right", "wait 0.5");
        Assert.Equal(PlayerController.PlayerLane.RightLane, player.CurrentLane);
        game.Run("swipe up", "wait 0.3");
        // Within 0.3 s of the upward swipe, the player must be more than 2 units up, which shows
        // the jump has started.
        Assert.True(player.transform.position.y > 2);
        game.Run("swipe left", "wait 0.5");
        Assert.Equal(PlayerController.PlayerLane.MidLane, player.CurrentLane);

        // Fails unless a coin is picked up within the limit passed to WaitFor. The HUD must then
        // show the same coin and score totals that PlayData holds.
        Assert.True(game.WaitFor(() => PlayData.addCoin > 0, 20));
        string hud = game.Run("show");
        Assert.Contains("GameDataUI/Coin: " + PlayData.addCoin, hud);
        Assert.Contains("GameDataUI/Score: " + PlayData.addScore, hud);

        // A swipe left from the mid lane, then play continues until the state is GameOver or the
        // limit of 60 runs out.
        game.Run("swipe left");
        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.GameOver, 60));
        game.Run("wait 1");
        Assert.Contains("PayUI_Revive/UI/Button/Close_Button", game.Run("show"));

        int coinsBefore = PlayData.CoinNum;
        game.Run("click Close_Button", "wait 2");
        string results = game.Run("show");
        // The shown score is addScore times successScoreRate, cut to an int; for example, 150 ×
        // 1.2 gives 180. The shown coins add GiftNum, but CoinNum grows only by addCoin.
        Assert.Contains("SuccessUI_Endless/ScoreNum: " + (int)(PlayData.addScore * PlayerDataManager.Instance.successScoreRate), results);
        Assert.Contains("SuccessUI_Endless/CoinNum: " + (PlayData.addCoin + PlayData.GiftNum), results);
        Assert.Equal(coinsBefore + PlayData.addCoin, PlayData.CoinNum);

        game.Run("click Back", "wait 2");
        Assert.Contains("EndlessModeButton", game.Run("show"));
        Assert.Empty(EngineLoop.Errors);
    }
}

[Collection("engine")]
public class BlockedSideTests
{
    [Fact]
    public void ASwipeIntoABarrierBesideThePlayerBumpsBackAndCostsALife()
    {
        TestGame game = TestGame.AtTheMenu(TestGame.PastTutorialSave(10, 3));
        game.Run("click EndlessModeButton", "wait 3");
        PlayerController player = PlayerController.Instance;
        // Distance along z from the player to the nearest active obstacle ahead with x below -1,
        // in the left lane. It gives 999 when no such obstacle is ahead.
        System.Func<float> gap = () => EngineLoop.Objects()
            .Where(o => o.activeInHierarchy && o.GetComponent<Obstacle>() != null && o.transform.position.x < -1)
            .Select(o => o.transform.position.z - player.transform.position.z).Where(d => d > 0).DefaultIfEmpty(999).Min();
        // Steps in 0.02 s frames, at most 1500 of them (30 s), until that barrier is 0.25 to 0.45
        // ahead. At that range, a left swipe meets its side rather than passing it.
        for (int frame = 0; frame < 1500 && !(gap() > 0.25f && gap() < 0.45f); frame++) game.Run("wait 0.02");
        Assert.InRange(gap(), 0.25f, 0.45f);
        int life = GameUIController.Life;
        game.Run("swipe left", "wait 1");
        // The player is pushed back to the mid lane and loses exactly one life.
        Assert.Equal(PlayerController.PlayerLane.MidLane, player.CurrentLane);
        Assert.Equal(life - 1, GameUIController.Life);
    }
}

[Collection("engine")]
public class ShieldTests
{
    [Fact]
    public void AShieldTakesOneHitInsteadOfALife()
    {
        TestGame game = TestGame.AtTheMenu();
        // Button_2 is clicked just after the run starts, and the shield must be active 0.1 s
        // later.
        game.Run("click EndlessModeButton", "wait 3", "click Button_2", "wait 0.1");
        Assert.True(ItemPowerUpManager.Instance.IsInPowerUp(ItemType.Shield));
        int life = GameUIController.Life;
        float start = Time.time;
        game.Run("swipe left");
        Assert.True(game.PlayUntil(() => !ItemPowerUpManager.Instance.IsInPowerUp(ItemType.Shield), 10));
        // The shield must end more than 1 s before its full time from GetPowerUpLastTime, so it
        // was used up by the hit and did not time out. The life count stays the same.
        Assert.True(Time.time - start < SingletonObject<GeneralDataManager>.Instance.GetPowerUpLastTime(ItemType.Shield) - 1);
        Assert.Equal(life, GameUIController.Life);
    }
}
