/*
 * Covers level mode: winning level 1 with three stars, locked levels and too little stamina, the
 * stamina timestamp on start, losing a level, and LevelMission's star thresholds driven directly.
 * Games reach a level's ready panel by clicking LevelModeButton and then the level button. Button
 * names and labels count levels from 1, while the Level_Star array and the LEVEL_STAR keys count
 * from 0.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class LevelRunTests
{
    /// <summary>
    /// level is the 1-based number in the Level button's name.
    /// </summary>
    static TestGame AtLevelStart(int level)
    {
        TestGame game = TestGame.AtTheMenu();
        game.Run("click LevelModeButton", "wait 1", "click Level" + level, "wait 1");
        return game;
    }

    [Fact]
    public void LevelWonWithThreeStarsSavesThemAndUnlocksTheNext()
    {
        TestGame game = AtLevelStart(1);
        Assert.Equal("第1关", game.Text("ReadyUI/UI/LevelNum"));
        Assert.Equal("x 200;", game.Text("ReadyUI/UI/Target/Num1"));
        // The second level (index 1) is -1 before it is unlocked. After the three-star win it
        // becomes 0.
        Assert.Equal(-1, PlayData.Level_Star[1]);
        game.Run("click GoGameButton", "wait 2");
        // In another test a start takes stamina from 20 to 15, so starting here also costs 5.
        Assert.Equal(25, PlayData.Strength);
        // num_3 shows 300, the same progress at which the mission test below reaches its third
        // star.
        Assert.Equal("300", game.Text("MissionProgress/num_3"));

        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.LevelComplete, 90));
        Assert.Equal(3, LevelManager.Instance.GetStar());
        game.Run("wait 3");
        // The treasure screen appears only when boxes were collected, and it must be dismissed
        // with OK before the success screen is shown.
        if (PlayerDataManager.Instance.GetBoxCount() > 0)
        {
            Assert.Contains("TreasureUI/UI/OK", game.Run("show"));
            game.Run("click OK", "wait 2");
        }
        Assert.Contains("SuccessUI_Level/Back", game.Run("show"));
        Assert.Equal(3, PlayData.Level_Star[0]);
        // The stars are written to PlayerPrefs straight away under LEVEL_STAR0, and not only into
        // PlayData.
        Assert.Equal(3, PlayerPrefs.GetInt("LEVEL_STAR0"));
        Assert.Equal(0, PlayData.Level_Star[1]);

        game.Run("click Back", "wait 2", "click LevelModeButton", "wait 1", "click Level2", "wait 1");
        Assert.Equal("第2关", game.Text("ReadyUI/UI/LevelNum"));
    }

    [Fact]
    public void ALockedLevelDoesNothingAndTooLittleStaminaOpensItsPanel()
    {
        // Stamina is 4 with the last-refill time set to now, so nothing regenerates before the
        // start, which needs 5.
        TestGame game = TestGame.AtTheMenu(TestGame.PastTutorialSave(("Strength", 4), ("Strength_LastTime", System.DateTime.Now.ToString())));
        game.Run("click LevelModeButton", "wait 1");
        // A locked level produces no output at all and opens no ready panel.
        Assert.Equal("", game.Run("click Level3", "wait 1"));
        Assert.DoesNotContain("ReadyUI", game.Run("show"));
        game.Run("click Level1", "wait 1", "click GoGameButton", "wait 1");
        string shown = game.Run("show");
        Assert.Contains("PayUI_Strength/UI/Button/Buy_Button", shown);
        Assert.Contains("ReadyUI/UI/LevelNum", shown);
        // The refused start leaves stamina at 4 and keeps the ready panel under the purchase
        // panel.
        Assert.Equal(4, PlayData.Strength);
    }

    [Fact]
    public void AStartWhileStaminaComesBackKeepsTheTimeItCountsFrom()
    {
        // since is kept as the exact string so the check below can confirm the start did not reset
        // the regeneration timestamp. 100 seconds is below one 300-second refill.
        string since = System.DateTime.Now.AddSeconds(-100).ToString();
        TestGame game = TestGame.AtTheMenu(TestGame.PastTutorialSave(("Strength", 20), ("Strength_LastTime", since)));
        game.Run("click LevelModeButton", "wait 1", "click Level1", "wait 1", "click GoGameButton", "wait 1");
        Assert.Equal(15, PlayData.Strength);
        Assert.Equal(since, PlayData.Strength_LastTime);
    }

    [Fact]
    public void LevelLostBeforeAllStarsEndsOnTheFailureScreenWithTheCoins()
    {
        TestGame game = AtLevelStart(1);
        // A left swipe four seconds in is meant to end the run early, before all stars are earned.
        game.Run("click GoGameButton", "wait 4", "swipe left");
        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.LevelFailed, 90));
        Assert.True(LevelManager.Instance.GetStar() < 3);
        game.Run("wait 1");
        int coins = PlayData.CoinNum;
        game.Run("click Close_Button", "wait 2");
        Assert.Contains("FailedUI_Level/Button/HeroButton", game.Run("show"));
        // Closing the failure panel adds addCoin to the balance that was read just before it.
        Assert.Equal(coins + PlayData.addCoin, PlayData.CoinNum);
        Assert.Equal(25, PlayData.Strength);
        Assert.Equal(0, PlayData.Level_Star[0]);

        game.Run("click HeroButton", "wait 2");
        Assert.Contains("EndlessModeButton", game.Run("show"));
    }

    [Fact]
    public void StarsComeAtEachThresholdAndTheThirdCompletesTheLevel()
    {
        TestGame game = AtLevelStart(1);
        // This LevelMission is driven directly, and AtLevelStart only brings the engine up.
        LevelMission mission = new LevelMission();
        mission.InitMission(1);
        bool completed = false;
        mission.CompleteLevel += () => completed = true;

        // UpdateProgress adds to the total. Tracing it: 99 gives 0 stars, 100 gives 1, 250 gives 2
        // with progress 250/300, and 300 gives 3, firing CompleteLevel only at that point.
        mission.UpdateProgress(99);
        Assert.Equal(0, mission.GetStar());
        mission.UpdateProgress(1);
        Assert.Equal(1, mission.GetStar());
        mission.UpdateProgress(150);
        Assert.Equal(2, mission.GetStar());
        Assert.Equal(250f / 300f, mission.GetProgress());
        Assert.False(completed);
        mission.UpdateProgress(50);
        Assert.Equal(3, mission.GetStar());
        Assert.True(completed);
        Assert.Equal("奔跑100米", mission.GetDescribe());

        LevelMission score = new LevelMission();
        score.InitMission(2);
        Assert.Equal(MissionType.GetScore, score.CurrentMission.Type);
        // For level 2's score mission, 650 gives one star and 651 gives two, so its thresholds are
        // not level 1's.
        score.UpdateProgress(650);
        Assert.Equal(1, score.GetStar());
        score.UpdateProgress(1);
        Assert.Equal(2, score.GetStar());
        Assert.Equal("获得300分", score.GetDescribe());
    }

    [Fact]
    public void ScoreLevelProgressGrowsWithTheScore()
    {
        // Three stars on level 1 together with 0 on level 2 are what make Level2 clickable.
        string save = TestGame.PastTutorialSave(("LEVEL_STAR0", 3), ("LEVEL_STAR1", 0));
        TestGame game = TestGame.AtTheMenu(save);
        game.Run("click LevelModeButton", "wait 1", "click Level2", "wait 1");
        Assert.Equal("获得", game.Text("ReadyUI/UI/Target/Type1"));
        game.Run("click GoGameButton", "wait 10");
        Assert.Equal(MissionType.GetScore, LevelManager.Instance.CurrentLevelMission.CurrentMission.Type);
        Assert.True(LevelManager.Instance.CurrentLevelMission.Progress >= 300);
        Assert.True(LevelManager.Instance.GetStar() >= 1);
    }
}
