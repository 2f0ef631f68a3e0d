/*
 * Exercises the main menu from saves past the tutorial: hero, pet and tool level-ups for coins,
 * unlocks for diamonds, the shortage panel and toast, daily sign-in across relaunches, settings
 * and the exit dialog, and stamina regeneration and purchase. The expected numbers follow from the
 * default save's 5000 coins, as the checks show: 4000 after one hero level-up and 6000 after a
 * 1000-coin sign-in.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MainMenuTests
{
    /// <summary>
    /// Passing a save replaces the diamond count entirely. For example, one test passes 10
    /// diamonds, but its own save decides what it gets.
    /// </summary>
    static TestGame AtTheMenu(int diamonds = 10, string save = null)
    {
        return TestGame.AtTheMenu(save ?? TestGame.PastTutorialSave(diamonds));
    }

    [Fact]
    public void HeroesBrowseLevelUpForCoinsAndUnlockHeroTwoForDiamonds()
    {
        TestGame game = AtTheMenu(60);
        Assert.Equal("1", game.Text("HeroInfo/LevelNum"));

        // Going from level 1 to level 2 costs 1000 coins (5000 down to 4000) and shows a 5% score
        // bonus.
        game.Run("click LevelUp", "wait 1");
        Assert.Equal("2", game.Text("HeroInfo/LevelNum"));
        Assert.Equal("4000", game.Text("MainInfoUI/Coin"));
        Assert.Equal("5%", game.Text("HeroInfo/ScoreNum"));

        game.Run("click ArrowRight", "wait 0.5");
        // ArrowRight only changes the hero being shown. PlayData.Hero_Use stays on the hero in use
        // until an unlock purchase changes it.
        Assert.Equal(2, ExternalUIController.Instance.Hero_Use);
        Assert.Equal(1, PlayData.Hero_Use);
        game.Run("click LockButton", "wait 1", "click Buy_Button", "wait 1");
        Assert.Equal(1, PlayData.HeroLevel[1]);
        Assert.Equal(2, PlayData.Hero_Use);
        // Diamonds go from 60 to 10, so unlocking hero two costs 50.
        Assert.Equal("10", game.Text("MainInfoUI/Diamond"));

        game.Run("click ArrowRight", "wait 0.5");
        Assert.Equal(3, ExternalUIController.Instance.Hero_Use);
        Assert.Equal(2, PlayData.Hero_Use);
        // Swiping DragButton browses the same way as the arrows: left moves to the next hero and
        // right moves back.
        game.Run("swipe left DragButton", "wait 0.5");
        Assert.Equal(4, ExternalUIController.Instance.Hero_Use);
        game.Run("swipe right DragButton", "wait 0.5");
        Assert.Equal(3, ExternalUIController.Instance.Hero_Use);
    }

    [Fact]
    public void TooFewCoinsOpenTheCoinPanelAndTooFewDiamondsForHeroTwoShowTheToast()
    {
        // 100 coins is too few for a level-up, so the coin panel opens and the level stays at 1.
        // 10 diamonds is below hero two's 50.
        TestGame game = AtTheMenu(10, TestGame.PastTutorialSave(("CoinNum", 100)));
        game.Run("click LevelUp", "wait 1");
        Assert.Contains("PayUI_Coin/UI/Button/Buy_Button", game.Run("show"));
        Assert.Equal(1, PlayData.HeroLevel[0]);
        game.Run("click Close_Button", "wait 1");
        game.Run("click ArrowRight", "click LockButton", "wait 1", "click Buy_Button", "wait 1");
        Assert.Contains("toast: 钻石不足!", game.Printed.ToString());
        Assert.Equal(0, PlayData.HeroLevel[1]);
    }

    [Fact]
    public void PetsAndToolsLevelUpForCoinsAndUnlockPetTwo()
    {
        // With 40 diamonds, pet two's unlock leaves 10, so it costs 30. Its level-up then leaves
        // 5500 coins, so that costs 500.
        TestGame game = AtTheMenu(40);
        game.Run("click Pet_Button", "wait 1");
        Assert.Equal("1", game.Text("PetInfo/LevelNum"));
        game.Run("click ArrowRight", "wait 0.5", "click LockButton", "wait 1", "click Buy_Button", "wait 1");
        Assert.Equal(1, PlayData.PetLockLevel[1]);
        Assert.Equal("10", game.Text("MainInfoUI/Diamond"));
        game.Run("click LevelUp", "wait 1");
        Assert.Equal(2, PlayData.PetLockLevel[1]);
        Assert.Equal("5500", game.Text("MainInfoUI/Coin"));

        game.Run("click Tool_Button", "wait 1");
        Assert.Equal("1", game.Text("ToolInFo/LevelNum"));
        game.Run("click LevelUp", "wait 1");
        Assert.Equal("2", game.Text("ToolInFo/LevelNum"));
        Assert.Equal(2, PlayData.Tool_Level[0]);

        game.Run("click Back_Button", "wait 1");
        Assert.Contains("EndlessModeButton", game.Run("show"));
        Assert.Equal(2, PlayData.Pet_Use);
    }

    [Fact]
    public void SignInGivesTheDaysRewardOncePerDay()
    {
        // A plain TestGame is used here because the sign-in panel has to be caught as the menu
        // appears.
        TestGame game = new TestGame(TestGame.PastTutorialSave());
        game.Run("wait 8");
        Assert.Contains("SignUI/UI/Button/SignButton", game.Run("show"));
        game.Run("click SignButton", "wait 1");
        Assert.Contains("toast:  获得金币*1000 ", game.Printed.ToString());
        Assert.Equal(6000, PlayData.CoinNum);
        Assert.Equal(1, PlayData.SignDay);
        Assert.DoesNotContain("SignButton", game.Run("show"));

        TestGame again = new TestGame(game.SaveFile);
        again.Run("wait 8");
        Assert.DoesNotContain("SignButton", again.Run("show"));
        // LastSignTime holds today's short date string, and because of it the second launch hides
        // SignButton.
        Assert.Equal(DateTime.Now.ToShortDateString(), PlayData.LastSignTime);

        // LastSignTime is set to yesterday and saved before the third launch is built, which makes
        // the next sign-in a new day. SignDay advances to 2 and gives day two's reward.
        PlayerPrefs.SetString("LastSignTime", DateTime.Now.AddDays(-1).ToShortDateString());
        PlayerPrefs.Save();
        TestGame nextDay = new TestGame(game.SaveFile);
        nextDay.Run("wait 8", "click SignButton", "wait 1");
        Assert.Equal(2, PlayData.SignDay);
        Assert.Contains("toast:  获得无敌冲刺*3 ", nextDay.Printed.ToString());
    }

    [Fact]
    public void SettingsAndTheExitDialog()
    {
        TestGame game = AtTheMenu();
        game.Run("click Set_Button", "wait 1");
        // ShakeSwitch is swiped right and then left, ending with ShakeOpen false. A left swipe on
        // Quality gives 1.
        game.Run("swipe right SettingUI/UI/ShakeSwitch", "swipe left SettingUI/UI/ShakeSwitch", "swipe left SettingUI/UI/Quality");
        Assert.False(PlayData.ShakeOpen);
        Assert.Equal(1, PlayData.Quality_Point);
        game.Run("click CloseSet", "wait 1");
        Assert.DoesNotContain("SettingUI", game.Run("show"));

        // Escape opens the exit dialog and BackButton closes it. A second Escape followed by
        // ExitButton ends the player and prints "exit".
        game.Run("key Escape", "wait 0.5", "click BackButton", "wait 0.5");
        Assert.DoesNotContain("ExitUI", game.Run("show"));
        game.Run("key Escape", "wait 0.5", "click ExitButton");
        Assert.True(game.Player.Ended);
        Assert.Contains("exit", game.Printed.ToString());
    }

    [Fact]
    public void StaminaComesBackEachThreeHundredSecondsAndCanBeBought()
    {
        // 650 seconds at 300 seconds per point is 2 points with 50 seconds left over. The menu
        // still reads 20, and it reads 22 after LevelModeButton and a one-second wait.
        string save = TestGame.PastTutorialSave(("Strength", 20), ("Strength_LastTime", DateTime.Now.AddSeconds(-650).ToString()));
        TestGame game = AtTheMenu(10, save);
        Assert.Equal(20, PlayData.Strength);
        game.Run("click LevelModeButton", "wait 1");
        Assert.Equal(22, PlayData.Strength);
        Assert.Equal("22", game.Text("MainInfoUI/Strength"));
        Assert.NotNull(game.Text("MainInfoUI/Time/M"));

        game.Run("click Buy_Strength", "wait 1", "click PayUI_Strength/UI/Button/Buy_Button", "wait 0.1");
        Assert.Contains("pay: 5512849 018 2", game.Printed.ToString());
    }
}
