/*
 * Drives a fresh save through the first-launch tutorial with scripted commands and checks the text
 * that Run returns along with static game state. It then starts a second TestGame from the first
 * game's save file to check what was persisted. The second test begins from a prepared save in
 * which menu tutorial steps 3 and 4 are cleared, and checks that each step's flag is stored once
 * its click path is finished. Both tests are in the "engine" collection, so xUnit runs them one at
 * a time against the same static singletons and Time.timeScale.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class FirstLaunchTests
{
    [Fact]
    public void TutorialFromAnEmptySaveToTheMainMenuAndTheNextLaunch()
    {
        TestGame game = new TestGame();
        game.Run("wait 8");
        Assert.Contains("step_1_1(Clone)/Tip", game.Run("show"));
        game.Run("click step_1_1(Clone)", "wait 0.2");
        Assert.Contains("step_1_2(Clone)/Tip", game.Run("show"));
        game.Run("wait 3");
        Assert.Contains("step_1_3(Clone)/Tip", game.Run("show"));
        game.Run("click step_1_3(Clone)", "wait 0.2", "click step_1_4(Clone)");
        // The left-swipe teaching animation is polled for up to 15 seconds instead of a fixed
        // wait, because the test cannot know the exact moment it starts.
        Assert.True(game.WaitFor(() => game.Run("show").Contains("anim UIRoot/GameUIControl/Teach: Swip Left"), 15));

        game.Run("wait 1");
        // A timeScale of 0 means the tutorial has frozen the run. The wrong swipe must leave it
        // frozen and the lane at MidLane, and only the requested left swipe resumes play at 1.
        Assert.Equal(0f, Time.timeScale);
        game.Run("swipe right", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(PlayerController.PlayerLane.MidLane, PlayerController.Instance.CurrentLane);
        game.Run("swipe left");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(PlayerController.PlayerLane.LeftlLane, PlayerController.Instance.CurrentLane);
        foreach (string swipe in new[] { "Right", "Up", "Down" })
        {
            // Each later prompt is awaited together with a timeScale below 0.5, so the swipe is
            // sent only once the game has slowed for it.
            Assert.True(game.WaitFor(() => game.Run("show").Contains("Teach: Swip " + swipe) && Time.timeScale < 0.5f, 10));
            game.Run("swipe " + swipe.ToLower());
        }
        Assert.True(game.WaitFor(() => Time.timeScale < 0.5f, 10));
        game.Run("wait 1", "click UIRoot", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        game.Run("click UIRoot", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(game.WaitFor(() => !TutorialManager.Instance.IsTutorial, 10));
        // Because the default is true, this check passes only if the end of the tutorial actually
        // stored false.
        Assert.False(LocalDataBase.GetBool("StartTutorial", true));

        game.Run("swipe left");
        Assert.True(game.WaitFor(() => game.Run("show").Contains("step_6_1(Clone)"), 30));
        game.Run("click step_6_1(Clone)", "wait 1", "swipe right");
        Assert.True(PlayData.TearcherStep[5]);
        Assert.True(game.WaitFor(() => game.Run("show").Contains("SuccessUI_Level/Back"), 60));
        // CGTearch stays false on the success screen and only becomes true once Back is clicked.
        Assert.False(PlayData.CGTearch);
        game.Run("click Back", "wait 2");
        Assert.True(PlayData.CGTearch);
        string menu = game.Run("show");
        Assert.Contains("EndlessModeButton", menu);
        Assert.Contains("step_2_1(Clone)", menu);
        game.Run("click step_2_1(Clone)", "wait 1");
        Assert.Equal(2, PlayData.HeroLevel[0]);
        Assert.Contains("step_2_2(Clone)", game.Run("show"));

        // A new TestGame on the same save file acts as the next launch, so every check after this
        // line reads state reloaded from that file.
        TestGame next = new TestGame(game.SaveFile);
        next.Run("wait 8");
        Assert.True(PlayData.CGTearch);
        Assert.Equal(2, PlayData.HeroLevel[0]);
        Assert.Contains("EndlessModeButton", next.Run("show"));
        Assert.DoesNotContain("step_1_1", next.Run("show"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void MenuTutorialPetThenToolStepsAreSaved()
    {
        // Each tuple overrides one save key. Zeroing the two step keys while setting HEROLEVEL0 to
        // 2 puts the menu at the pet step.
        string save = TestGame.PastTutorialSave(("TEARCHERSTEP3", 0), ("TEARCHERSTEP4", 0), ("HEROLEVEL0", 2));
        TestGame game = TestGame.AtTheMenu(save);
        game.Run("click step_4_1(Clone)", "wait 1");
        Assert.Contains("SelectUI/Pet/PetInfo/LevelNum", game.Run("show"));
        game.Run("click step_4_2(Clone)", "wait 1");
        Assert.Equal(2, PlayData.PetLockLevel[0]);
        // Because the default is false, this passes only if the step's key was written as true.
        Assert.True(LocalDataBase.GetBool("TEARCHERSTEP3", false));

        TestGame next = new TestGame(game.SaveFile);
        next.Run("wait 8", "click step_5_1(Clone)", "wait 1");
        Assert.Contains("SelectUI/Tool/ToolInFo/LevelNum", next.Run("show"));
        next.Run("click step_5_2(Clone)", "wait 1");
        Assert.Equal(2, PlayData.Tool_Level[0]);
        Assert.True(LocalDataBase.GetBool("TEARCHERSTEP4", false));
    }
}
