/*
 * Drives the endless-mode trial offered from the menu: a hero trial when some hero is unowned, or
 * a pet trial when every hero is owned. Each test waits for the trial to end in GamePasue with the
 * purchase panel for that hero or pet, closes it, and checks that play resumes with the player's
 * own hero or pet. The "show" command dumps the active scene paths that these checks search.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class TrialTests
{
    /// <summary>
    /// Single throws unless exactly one PlayerModelRefs exists under the player, so every call also
    /// checks that only one model is loaded.
    /// </summary>
    static string Model() { return PlayerController.Instance.GetComponentsInChildren<PlayerModelRefs>().Single().name; }

    [Fact]
    public void HeroTrialThenTheOfferThenOwnHeroBackAndTheNextOfferLater()
    {
        TestGame game = TestGame.AtTheMenu();
        game.Run("click EndlessModeButton");
        int hero = GameUIController.TryHero_Use;
        // The trial hero is never hero 1 and must be unowned, and HeroLevel is zero-based, so hero
        // 3 is checked at index 2.
        Assert.True(hero > 1 && PlayData.HeroLevel[hero - 1] == 0);
        Assert.True(game.WaitFor(() => game.Run("show").Contains("TryUI_Start/timeNum"), 12));
        // After the TryUI_Start timer appears, the model swaps to the trial hero, e.g.
        // "Player3(Clone)".
        Assert.True(game.WaitFor(() => Model() == "Player" + hero + "(Clone)", 8));

        Assert.True(game.WaitFor(() => GameController.Instance.CurrentState == GameState.GamePasue, 20));
        Assert.Contains("PayUI_HeroPet/UI/Hero/HeroList/hero" + hero, game.Run("show"));
        game.Run("click Buy_Button", "wait 0.1");
        // hero 2 is bought with diamonds, the others through billing
        Assert.Contains(hero == 2 ? "toast: 钻石不足!" : "pay: ", game.Printed.ToString());
        game.Run("click Close_Button", "wait 1");
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
        Assert.Equal("Player1(Clone)", Model());
        // ShowTryUIStart still being scheduled means the next offer is pending, and Hero_Use stays
        // 1.
        Assert.True(GameUIController.Instance.IsInvoking("ShowTryUIStart"));
        Assert.Equal(1, PlayData.Hero_Use);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void PetTrialWhenEveryHeroIsOwned(int ownPet)
    {
        // ownPet goes straight into the save and is expected back in Pet_Use at the end.
        TestGame game = TestGame.AtTheMenu(TestGame.PastTutorialSave(10, 2, ownPet, true));
        game.Run("click EndlessModeButton");
        Assert.Equal(TryType.Pet, GameUIController.tryType);
        int pet = GameUIController.TryPet_Use;
        Assert.True(game.WaitFor(() => EngineLoop.Objects().Any(o => o.activeInHierarchy && o.name == "Pet" + pet + "(Clone)"), 20));
        Assert.True(game.WaitFor(() => GameController.Instance.CurrentState == GameState.GamePasue, 20));
        Assert.Contains("PayUI_HeroPet/UI/Pet/PetList/Pet" + pet, game.Run("show"));
        game.Run("click Close_Button", "wait 1");
        Assert.Equal(GameState.GamePlay, GameController.Instance.CurrentState);
        // After closing, only Pet1 stays active when ownPet is 1, and no pet clone is active when
        // it is -1.
        Assert.Equal(ownPet > 0 ? new[] { "Pet1(Clone)" } : new string[0], EngineLoop.Objects().Where(o => o.activeInHierarchy && o.name.StartsWith("Pet") && o.name.EndsWith("(Clone)")).Select(o => o.name));
        Assert.Equal(ownPet, PlayData.Pet_Use);
    }
}
