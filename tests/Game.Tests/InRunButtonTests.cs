using UnityEngine;
using Xunit;

[Collection("engine")]
public class InRunButtonTests
{
    static TestGame Running()
    {
        TestGame game = new TestGame(TestGame.PastTutorialSave());
        game.Run("wait 8", "click SignButton", "wait 1", "click EndlessModeButton", "wait 2");
        return game;
    }

    [Fact]
    public void PauseAfterFourSecondsChangeSettingsContinueThenBackToTheMenu()
    {
        TestGame game = Running();
        Assert.Contains("PauseButton does not take taps now", game.Run("click PauseButton"));
        game.Run("wait 2.5", "click PauseButton");
        Assert.Equal(GameState.GamePasue, GameController.Instance.CurrentState);
        Assert.Equal(0f, Time.timeScale);
        float z = PlayerController.Instance.transform.position.z;
        game.Run("wait 2", "swipe left PauseUI/UI/Music", "swipe right PauseUI/UI/Quality");
        Assert.Equal(z, PlayerController.Instance.transform.position.z);
        Assert.Equal(0f, PlayData.MusicValume);
        Assert.Equal(3, PlayData.Quality_Point);

        game.Run("click ContinueButton", "wait 1");
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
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

        game.Run("wait 15", "click Button_1", "wait 0.2");
        Assert.Contains("toast: 道具已用完", game.Printed.ToString());
    }
}
