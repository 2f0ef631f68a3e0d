/*
 * Plays endless runs and checks what the world spawns and how it behaves. The long-run test
 * samples the scene on every PlayUntil check for four minutes and collects sets and flags of what
 * it saw. Other tests place single items with TrySpawn relative to the current world piece, so
 * they land a fixed distance ahead of the player. RunRulesTests covers double coins, the
 * double-score save, when a car starts driving and letters coming again. TreasureBoxTests follows
 * collected boxes into the treasure screen and its saved reward.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RunContentTests
{
    [Fact]
    public void ALongRunMeetsEveryPickupLettersBoxesEnemiesCarsRivalsAndThePet()
    {
        TestGame game = TestGame.AtTheMenu(TestGame.PastTutorialSave(10, 99, 1));
        game.Run("click EndlessModeButton", "wait 2");
        // Two seconds into the run an AIPlayer must be active, which means a rival is running
        // alongside.
        Assert.Contains(EngineLoop.Objects(), o => o.activeInHierarchy && o.GetComponent<AIPlayer>() != null);

        HashSet<ItemType> powerUps = new HashSet<ItemType>();
        HashSet<string> enemies = new HashSet<string>();
        // petFollows and enemiesListed must hold at every sample, so they start true and are
        // and-ed. The other flags only need to be seen once, so they start false and are or-ed.
        bool buffShown = false, carMoved = false, petFollows = true, bonus = false, enemiesListed = true;
        int letters = 0;
        Dictionary<Vehicle, float> cars = new Dictionary<Vehicle, float>();
        // The lambda runs once per check and stops after 240 seconds since level load, within the
        // limit of 260. PlayUntil's result is not asserted, so the checks after it judge only what
        // was sampled.
        game.PlayUntil(() =>
        {
            foreach (ItemType t in new[] { ItemType.Magnet, ItemType.Shield, ItemType.SuperShield, ItemType.DoubleCoin, ItemType.Jetpack, ItemType.Giant, ItemType.Accelerator })
                if (ItemPowerUpManager.Instance.IsInPowerUp(t)) powerUps.Add(t);
            buffShown |= game.Run("show").Contains("GameDataUI/Buff/Magnet: 磁铁");
            // Mathf.Max keeps the highest letter count seen, so the later check needs all 3
            // letters to have been held at some sample.
            letters = Mathf.Max(letters, WordsManager.Instance.CollectNameList.Count);
            bonus |= WorldManager.Instance.CurrentPiece.PieceType == WorldPieceType.PieceBonus;
            // ToArray snapshots the active objects before any component is inspected.
            foreach (GameObject o in EngineLoop.Objects().Where(o => o.activeInHierarchy).ToArray())
            {
                Enemy enemy = o.GetComponent<Enemy>();
                if (enemy != null) enemies.Add(enemy.GetType().Name);
                if (enemy != null) enemiesListed &= EnemyManager.Instance.GetActiveEnemies().Contains(enemy);
                Vehicle car = o.GetComponent<Vehicle>();
                if (car != null)
                {
                    // A car counts as moving only when its z is lower than at the previous sample.
                    // The first time a car is seen, its z is only recorded.
                    if (cars.ContainsKey(car) && car.transform.position.z < cars[car]) carMoved = true;
                    cars[car] = car.transform.position.z;
                }
                Pet pet = o.GetComponent<Pet>();
                // The pet is measured only during GamePlay. A single sample with a gap of 5 or
                // more turns petFollows false for the rest of the run.
                if (pet != null && GameController.Instance.CurrentState == GameState.GamePlay)
                    petFollows &= Mathf.Abs(pet.transform.position.z - PlayerController.Instance.transform.position.z) < 5;
            }
            return Time.timeSinceLevelLoad > 240;
        }, 260);

        // Both sides are sorted, so the order in which power-ups appeared does not matter, but all
        // seven must have been active at some sample.
        Assert.Equal(new[] { ItemType.Magnet, ItemType.Shield, ItemType.SuperShield, ItemType.DoubleCoin, ItemType.Jetpack, ItemType.Giant, ItemType.Accelerator }.OrderBy(t => t), powerUps.OrderBy(t => t));
        Assert.True(buffShown);
        Assert.Equal(3, letters);
        Assert.True(bonus);
        Assert.True(enemies.Count >= 4);
        Assert.True(enemiesListed);
        Assert.True(carMoved);
        Assert.True(petFollows);
        Assert.True(PlayerDataManager.Instance.GetBoxCount() > 0);
        Assert.True(WorldManager.Instance.CurrentDifficulty >= Difficulty.Hard);
        Assert.True(PlayData.TearchGiant);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void AJetpackOverThePieceWithoutCoinsAndAJumpPadOverItsBarrier()
    {
        TestGame game = TestGame.AtTheMenu();
        game.Run("click EndlessModeButton", "wait 2");
        Transform start = WorldManager.Instance.CurrentPiece.transform;
        float z = PlayerController.Instance.transform.position.z;
        // z + 10 - start.position.z turns "10 ahead of the player" into an offset from the piece.
        // For example, a player at 120 and a piece at 100 gives 30.
        new SpawnerData { Rule = SpawnerRule.Absolute, PrefabName = "Jetpack", Position = new Vector3(0, 0.5f, z + 10 - start.position.z) }.TrySpawn(PoolManagerHandler.Instance.GetItemSpawnPool(), start);
        Assert.True(game.PlayUntil(() => PlayerController.Instance.IsInState(PlayerStates.Fly), 3));
        Assert.Equal(30, PlayerController.Instance.MoveSpeed);
        float high = 0;
        // 100 steps of 0.02 seconds sample two seconds of flight, and the peak height must land
        // between 19.9 and 20.
        for (int frame = 0; frame < 100; frame++, game.Run("wait 0.02")) high = Mathf.Max(high, PlayerController.Instance.transform.position.y);
        Assert.InRange(high, 19.9f, 20f);
        Assert.Empty(EngineLoop.Errors);

        // Waits until flying has ended and the player's y is exactly 0 before the next setup.
        Assert.True(game.PlayUntil(() => !PlayerController.Instance.IsInState(PlayerStates.Fly) && PlayerController.Instance.transform.position.y == 0, 10));
        Transform piece = WorldManager.Instance.CurrentPiece.transform;
        z = PlayerController.Instance.transform.position.z;
        int lives = PlayerDataManager.Instance.GetPlayerLife();
        new SpawnerData { Rule = SpawnerRule.Absolute, PrefabName = "JumpPad", Position = new Vector3(0, 0.5f, z + 10 - piece.position.z) }.TrySpawn(PoolManagerHandler.Instance.GetItemSpawnPool(), piece);
        // The barrier is 6 units past the jump pad. A peak above 4 with lives unchanged shows that
        // the pad carried the player over it.
        new SpawnerData { Rule = SpawnerRule.Absolute, PrefabName = "Barrier", Position = new Vector3(0, 0, z + 16 - piece.position.z) }.TrySpawn(PoolManagerHandler.Instance.GetObstacleSpawnPool(WorldType.World1), piece);
        float top = 0;
        game.PlayUntil(() => { top = Mathf.Max(top, PlayerController.Instance.transform.position.y); return PlayerController.Instance.transform.position.z > z + 18; }, 3);
        Assert.True(top > 4);
        Assert.Equal(lives, PlayerDataManager.Instance.GetPlayerLife());
    }
}

[Collection("engine")]
public class RunRulesTests
{
    static TestGame Running(string save = null)
    {
        TestGame game = TestGame.AtTheMenu(save);
        game.Run("click EndlessModeButton", "wait 3");
        return game;
    }

    [Fact]
    public void CoinsSpawnedDuringADoubleCoinShowTheSecondCoin()
    {
        TestGame game = Running();
        // Double coin is started before the coin line is spawned at x 2. Every active coin at
        // exactly x 2 must have its Double child active.
        PlayerController.Instance.PlayDoubleCoin();
        Transform piece = WorldManager.Instance.CurrentPiece.transform;
        float z = PlayerController.Instance.transform.position.z;
        new SpawnerData { Rule = SpawnerRule.Absolute, PrefabName = "CoinLine_Short", Position = new Vector3(2, 0.5f, z + 10 - piece.position.z) }.TrySpawn(PoolManagerHandler.Instance.GetCoinLinesPool(), piece);
        game.Run("wait 0.1");
        Coin[] coins = EngineLoop.Objects().Where(o => o.activeInHierarchy && o.GetComponent<Coin>() != null && o.transform.position.x == 2).Select(o => o.GetComponent<Coin>()).ToArray();
        Assert.NotEmpty(coins);
        Assert.All(coins, c => Assert.True(c.transform.Find("Double").gameObject.activeSelf));
    }

    [Fact]
    public void AnOwnedDoubleScorePaysTwoForTheFirstCoin()
    {
        TestGame game = Running(TestGame.PastTutorialSave(("DoubleScore", 1)));
        // Steps of up to 1000 × 0.02 seconds stop at the first coin, which counts as 2 with
        // DoubleScore owned.
        for (int frame = 0; frame < 1000 && PlayerDataManager.Instance.GetCoins() == 0; frame++) game.Run("wait 0.02");
        Assert.Equal(2, PlayerDataManager.Instance.GetCoins());
    }

    [Fact]
    public void ACarDrivesOnlyOnceThePlayerIsWithinItsSquaredStartDistance()
    {
        TestGame game = Running();
        Transform piece = WorldManager.Instance.CurrentPiece.transform;
        float z = PlayerController.Instance.transform.position.z;
        // The car is spawned 40 ahead of the player with CanMove set. It must still be in place
        // one second later.
        Transform car = new VehicleSpawerData { Rule = SpawnerRule.Absolute, PrefabName = "Car", CanMove = true, Position = new Vector3(2, 0, z + 40 - piece.position.z) }.TrySpawn(PoolManagerHandler.Instance.GetObstacleSpawnPool(WorldType.World1), piece);
        float carZ = car.position.z;
        game.Run("wait 1");
        Assert.Equal(carZ, car.position.z);
        Assert.True(game.PlayUntil(() => car.position.z < carZ, 5));
        // When movement is first seen, the car is less than 10 ahead of the player.
        Assert.True(car.position.z - PlayerController.Instance.transform.position.z < 10);
    }

    [Fact]
    public void TheLastMissingLetterComesAgainAfterItsFirstTurn()
    {
        // The first three letters are saved as collected, and the spawn distance range is narrowed
        // to 20–30 before the run starts so letters come often. Two distinct z positions show the
        // missing letter spawned again.
        TestGame game = TestGame.AtTheMenu(TestGame.PastTutorialSave(("SPECIALCOLLECT0", 1), ("SPECIALCOLLECT1", 1), ("SPECIALCOLLECT2", 1)));
        WordsManager.Instance.WordsDistenceRange = new Vector2(20, 30);
        game.Run("click EndlessModeButton");
        HashSet<float> letters = new HashSet<float>();
        game.PlayUntil(() =>
        {
            foreach (GameObject o in EngineLoop.Objects())
                if (o.activeInHierarchy && o.GetComponent<Words>() != null) letters.Add(o.transform.position.z);
            return letters.Count >= 2;
        }, 40);
        Assert.True(letters.Count >= 2);
    }
}

[Collection("engine")]
public class TreasureBoxTests
{
    [Fact]
    public void BoxesFromTheRunOpenTheTreasureBoxThenTheResults()
    {
        TestGame game = TestGame.AtTheMenu();
        game.Run("click EndlessModeButton", "wait 2");
        // The run first collects a box, then the left swipe is meant to end it.
        Assert.True(game.PlayUntil(() => PlayerDataManager.Instance.GetBoxCount() > 0, 60));
        game.Run("swipe left");
        Assert.True(game.PlayUntil(() => GameController.Instance.CurrentState == GameState.GameOver, 60));
        // The balances are read before the game-over panel is closed, so the treasure reward can
        // be measured against them.
        int coins = PlayData.CoinNum, diamonds = PlayData.Diamond;
        game.Run("wait 1", "click Close_Button", "wait 2");

        string gift = game.Text("TreasureUI/UI/Num");
        Assert.NotNull(gift);
        int won = int.Parse(gift);
        // The reward goes to either coins or diamonds, and both in-memory balances must already
        // match PlayerPrefs.
        Assert.True(PlayData.CoinNum == coins + won || PlayData.Diamond == diamonds + won);
        Assert.Equal(PlayData.CoinNum, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(PlayData.Diamond, PlayerPrefs.GetInt("Diamond"));

        game.Run("click OK", "wait 2");
        Assert.Contains("SuccessUI_Endless/Back", game.Run("show"));
    }
}
