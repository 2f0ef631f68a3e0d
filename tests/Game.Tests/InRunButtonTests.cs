/*
 * Starts endless runs and exercises the in-run buttons: pause and its setting sliders, the tool
 * buttons with their saved counts and the purchase panel shown when one is empty, the pre-run
 * boost panel, and a hero skill's cooldown. Each test reaches the run through Running or through
 * its own save. It then reads GameController state, Time.timeScale, PlayData and the text from Run
 * or Printed. A purchase is checked only by the "pay:" line the game prints, never by a paid
 * result.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class InRunButtonTests
{
    /// <summary>
    /// Every later wait in these tests counts from this point, two seconds after the
    /// EndlessModeButton click.
    /// </summary>
    static TestGame Running()
    {
        TestGame game = TestGame.AtTheMenu();
        game.Run("click EndlessModeButton", "wait 2");
        return game;
    }

    [Fact]
    public void PauseAfterFourSecondsChangeSettingsContinueThenBackToTheMenu()
    {
        TestGame game = Running();
        // The first tap is refused, so Run reports it. After 2.5 more seconds (about 4.5 into the
        // run) the same tap pauses the game.
        Assert.Contains("PauseButton does not take taps now", game.Run("click PauseButton"));
        game.Run("wait 2.5", "click PauseButton");
        Assert.Equal(GameState.GamePasue, GameController.Instance.CurrentState);
        Assert.Equal(0f, Time.timeScale);
        // The player's z is recorded while paused. It must not change over two seconds of slider
        // swipes, which shows that movement stops at timeScale 0.
        float z = PlayerController.Instance.transform.position.z;
        game.Run("wait 2", "swipe left PauseUI/UI/Music", "swipe right PauseUI/UI/Quality");
        Assert.Equal(z, PlayerController.Instance.transform.position.z);
        Assert.Equal(0f, PlayData.MusicValume);
        Assert.Equal(3, PlayData.Quality_Point);

        game.Run("click ContinueButton", "wait 1");
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
        // One second after Continue the player must have moved more than 5 units, which proves the
        // run really resumed.
        Assert.True(PlayerController.Instance.transform.position.z > z + 5);

        game.Run("click PauseButton", "wait 0.5", "click MainButton", "wait 3");
        Assert.Equal(GameState.GameIdle, GameController.Instance.CurrentState);
        Assert.Contains("EndlessModeButton", game.Run("show"));
    }

    [Fact]
    public void ToolButtonsUseTheSavedToolsUntilNoneAreLeft()
    {
        TestGame game = Running();
        game.Run("wait 3");
        Assert.Equal("1", game.Text("ToolButton/Button_1/Num"));
        game.Run("click Button_1", "wait 0.2");
        Assert.True(ItemPowerUpManager.Instance.IsInPowerUp(ItemType.SuperShield));
        Assert.Equal("0", game.Text("ToolButton/Button_1/Num"));
        Assert.Equal(0, PlayData.ToolNum[(int)PlayData.ToolID.SuperShield]);

        game.Run("click Button_3", "wait 0.2");
        Assert.True(ItemPowerUpManager.Instance.IsInPowerUp(ItemType.Magnet));
        Assert.Equal("0", game.Text("ToolButton/Button_3/Num"));

        // The 15-second wait covers the shield and magnet effects. Button_1 is then tapped with a
        // count of 0, which prints the toast, pauses the game and opens the tool purchase panel.
        game.Run("wait 15", "click Button_1", "wait 0.2");
        Assert.Contains("toast: 道具已用完", game.Printed.ToString());
        Assert.Equal(GameState.GamePasue, GameController.Instance.CurrentState);
        Assert.Contains("PayUI_Tool/UI/Tool/ToolList/SuperShield", game.Run("show"));
        game.Run("click Buy_Button", "wait 0.1");
        Assert.Contains("pay: 5512854 023 3", game.Printed.ToString());
        game.Run("click Close_Button", "wait 1");
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
        // Closing the panel without a paid answer resumes play and leaves the count at 0.
        Assert.Equal(0, PlayData.ToolNum[(int)PlayData.ToolID.SuperShield]);
    }

    [Fact]
    public void BoostPanelOpensWhenTheThirdLevelHasStarsAndHidesOwnedBoosts()
    {
        // LEVEL_STAR2 gives the third level (index 2) two stars, which is what makes the boost
        // panel open. With LifeAddLock set, Button_2 must be absent.
        string save = TestGame.PastTutorialSave(("LEVEL_STAR2", 2), ("LifeAddLock", 1));
        TestGame game = TestGame.AtTheMenu(save);
        game.Run("click EndlessModeButton", "wait 2.5");
        Assert.Equal(GameState.GamePasue, GameController.Instance.CurrentState);
        string panel = game.Run("show");
        Assert.Contains("GameUI_Ready/bg/Button_1/Label", panel);
        Assert.DoesNotContain("GameUI_Ready/bg/Button_2", panel);
        game.Run("click GameUI_Ready/bg/Button_3", "wait 0.5", "click PayUI_StartSkill_3/UI/Button/Buy_Button", "wait 0.1");
        Assert.Contains("pay: 5512845 014 15", game.Printed.ToString());
        game.Run("click PayUI_StartSkill_3/UI/Button/Close_Button", "wait 0.5", "click ContinueButton", "wait 1");
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
        Assert.Contains("ToolButton/Button_1", game.Run("show"));
    }

    [Fact]
    public void HeroSkillFiresWhenItsCooldownAllows()
    {
        string save = TestGame.PastTutorialSave(("HEROLEVEL2", 1), ("Hero_Use", 3));
        TestGame game = TestGame.AtTheMenu(save);
        game.Run("click EndlessModeButton", "wait 3");
        Assert.False(ItemPowerUpManager.Instance.IsInPowerUp(ItemType.Magnet));
        game.Run("click Skill_1", "wait 0.1");
        Assert.True(ItemPowerUpManager.Instance.IsInPowerUp(ItemType.Magnet));
        Assert.Contains("does not take taps now", game.Run("click Skill_1"));
        // The second tap is refused while the skill cools down. PlayUntil then plays for up to 40
        // seconds, tapping on every check until a tap is accepted, so the accepted tap also fires
        // the skill again.
        Assert.True(game.PlayUntil(() => !game.Run("click Skill_1").Contains("does not take taps"), 40));
    }
}
