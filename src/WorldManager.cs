/*
 * Builds and maintains the chain of level pieces the player runs along. World prefabs are loaded
 * from Resources by world type and parented under PoolTransform. Each World hands out pieces,
 * which are appended to PieceList and linked so each one places itself after the previous one.
 * ChooseNextPiece adds a piece and, a frame later, CheckPiece starts it again until the list is
 * full. When WorldPieceTrigger reports the player entering a piece, the oldest pieces are recycled
 * and a piece further ahead is initialised. Play time counted in Update sets the difficulty of new
 * pieces.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

using PathologicalGames;

using Random = UnityEngine.Random;

public class WorldManager : MonoBehaviourSingleton<WorldManager>
{
    // 当前处于的世界类型
    public WorldType CurrentWorldType = WorldType.StartWorld;

    // Transform
    [HideInInspector]
    public Transform SelfTransform;
    /// <summary>
    /// Piece the player most recently entered, set by OnPlayerPieceChange; ClearObstacle and
    /// StartBonus work from it.
    /// </summary>
    [HideInInspector]
    public WorldPiece CurrentPiece;

    [Space(10)]
    public Transform PoolTransform;

    public Transform WorldPieceTransform;

    // 最后的世界块
    private WorldPiece _lastWorldPiece;

    /// <summary>
    /// Target length of PieceList; CheckPiece keeps appending until the count reaches this plus 0,
    /// 1 or 2 extra, depending on graphics quality.
    /// </summary>
    [Space(10)]
    [Header("最大存在块数")]
    public int MaxPieceCount = 10;

    /// <summary>
    /// Once the current piece's index exceeds this, the front piece is recycled: with 3, entering
    /// index 4 removes index 0, so the current piece becomes index 3.
    /// </summary>
    [Header("主角背后块数（多余的会回收）")]
    public int LastPieceCount = 3;

    /// <summary>
    /// How far ahead of the current piece Init is run; CreateStart initialises indices 0 through
    /// this value inclusive, so 2 means three pieces.
    /// </summary>
    [Header("提前刷新块上元素（金币、道具等）块数")]
    public int PreInitPieceCount = 2;

    /// <summary>
    /// Insert position for GenerateLevelEndPiece; it must lie between 1 and PieceList.Count - 1
    /// before insertion, because InsertWorldPiece links both neighbours.
    /// </summary>
    [Header("关卡结束段位置")]
    public int LevelEndPieceIndex = 5;

    // 可选择的世界
    public List<string> WorldPoolNameList = new List<string>();

    // 块队列
    private List<WorldPiece> PieceList = new List<WorldPiece>();

    // 当前激活的世界类型
    private List<WorldType> _activeWorldTypes = new List<WorldType>();
    // 当前激活的世界
    private Dictionary<WorldType, World> _activeWorlds = new Dictionary<WorldType, World>();

    [Header("关卡结束段位置")]
    [Space(10)]
    public Difficulty CurrentDifficulty = Difficulty.Easy;
    /// <summary>
    /// Thresholds in seconds of _RunTime, read by CheckDifficulty: with the defaults, 30 s is Easy,
    /// 60 s Normal, 120 s Hard and 180 s or more Hell.
    /// </summary>
    public float EasyTime = 40;
    public float NormalTime = 100;
    public float HardTime = 180;
    private float _RunTime = 0;

    /// <summary>
    /// Passed to every piece's Init; set by GenerateLevelEndPiece and cleared by Init.
    /// </summary>
    private bool _isLevelPreEnd;
    /// <summary>
    /// Time of the last scene change in endless mode, compared against PlayData.ChangeSceneTime.
    /// </summary>
    private float checkTime;

    // 当前世界改变的Event
    public event Action OnWorldPieceChange;

    public void Awake()
    {
        // This Awake hides the base one, so the base is called explicitly to register this object
        // as the singleton instance.
        base.Awake();

        if (PoolTransform == null)
        {
            // When not assigned in the Inspector, a root object named "Pools" with a direct child
            // "WorldPiece" must exist here.
            PoolTransform = GameObject.Find("Pools").transform;
        }

        if (WorldPieceTransform == null)
        {
            WorldPieceTransform = PoolTransform.FindChild("WorldPiece");
        }
    }

    /// <summary>
    /// Only worlds loaded after this call are parented under the new pool, because LoadNewWorld
    /// reads PoolTransform at load time.
    /// </summary>
    public void SetPool(Transform pool) {
        PoolTransform = pool; 
        WorldPieceTransform = PoolTransform.FindChild("WorldPiece");
    }
    /// <summary>
    /// 	生成起点
    /// </summary>
    private void CreateStartPiece()
    {
        CurrentWorldType = WorldType.StartWorld;

        // StartCoroutine runs WormPiece synchronously up to its first yield, so StartWorld is
        // already in _activeWorlds when the next line reads it.
        StartCoroutine(WormPiece(WorldType.StartWorld));

        World startWorld = _activeWorlds[WorldType.StartWorld];

        // The start piece is a PieceOut, so the next ChooseNextPiece, unless the piece lists
        // successors, switches world through ChooseNextWorld and opens with a PieceIn.
        CurrentPiece = startWorld.CreatePiece(WorldPieceType.PieceOut);

        AddNewPiece(CurrentPiece);
    }

    // 游戏开始时调用创建关卡
    public void Init()
    {
        _isLevelPreEnd = false;
        CurrentDifficulty = Difficulty.Easy;
        _RunTime = 0;
        // In level mode with queued pieces, the level's world is loaded up front so that
        // ChooseNextPiece can draw queue entries from it.
        if (GameController.Instance.GameMode == RGameMode.Level && LevelManager.Instance.WorldQueue != null && LevelManager.Instance.WorldQueue.Count > 0)
        {
            StartCoroutine(WormPiece(LevelManager.Instance.CurrentWorldType));
        }
        StartCoroutine(CreateStart());

        checkTime = Time.timeSinceLevelLoad;
    }

    IEnumerator WormPiece(WorldType worldType)
    {
        // Loading happens before the yield; the yield only ends the coroutine a frame later.
        LoadNewWorld(worldType);
        yield return null;
    }

    /// <summary>
    /// 	一些方法比在Update中的帧内，须使用延时。
    /// </summary>
    /// <returns>The start.</returns>
    private IEnumerator CreateStart()
    {
        // 帧延时
        yield return null;

        // 添加一块世界块
        StartCoroutine(ChooseNextPiece());

        while (PieceList.Count < MaxPieceCount) yield return null;

        // Runs only after the ChooseNextPiece chain has filled PieceList to MaxPieceCount, so
        // indices up to PreInitPieceCount exist.
        for (int i = 0; i <= PreInitPieceCount; i++)
        {
            StartCoroutine(InitWorldPiece(PieceList[i]));
        }
    }

    private void LoadNewWorld(WorldType worldType)
    {
        // Loading is skipped for a type already recorded, so repeat calls for one world create no
        // second prefab.
        if (_activeWorldTypes.Contains(worldType))
        {
            return;
        }

        _activeWorldTypes.Add(worldType);

        // The name is indexed by the enum's integer value, so WorldNameList must be ordered like
        // WorldType.
        string worldName = PrefabPathSetting.Instance.WorldIndexPath + "/" + PrefabPathSetting.Instance.WorldNameList[(int)worldType];

        GameObject worldPrefab = Instantiate(Resources.Load(worldName)) as GameObject;

        if (worldPrefab != null)
        {
            worldPrefab.transform.SetParent(PoolTransform);
            _activeWorlds.Add(worldType, worldPrefab.GetComponent<World>());
        }

        switch (worldType)
        {
            case WorldType.StartWorld:
                break;
            case WorldType.World1:
                break;
            case WorldType.World2:
                // While "StartTutorial" is missing or true, loading World2 immediately appends its
                // tutorial piece to the chain.
                if (LocalDataBase.GetBool("StartTutorial", true))
                    AddNewPiece(_activeWorlds[WorldType.World2].CreatePiece(WorldPieceType.PieceTutorial));
                break;
            case WorldType.World3:
                break;
            case WorldType.BonusWorld:
                break;
            case WorldType.BossWorld:
                break;
            case WorldType.MaxWorldValue:
                break;
            default:
                break;
        }
    }

    private void RemoveWorld(WorldType worldType)
    {
        if (_activeWorldTypes.Contains(worldType))
        {
            _activeWorldTypes.Remove(worldType);
        }

        // worldType must be present in _activeWorlds, because the dictionary indexer throws for an
        // absent key; the world's pool is then destroyed by its world name.
        _activeWorlds[worldType].Remove();
        _activeWorlds.Remove(worldType);

        PoolManager.Pools.Destroy(PrefabPathSetting.Instance.WorldNameList[(int)worldType]);
    }

    /// <summary>
    /// 选择下一个世界
    /// </summary>
    /// <param name="worldType"></param>
    /// <returns></returns>
    private WorldType ChooseNextWorld(WorldType worldType)
    {
        // While the tutorial flag is missing or true, the result is always World2; otherwise
        // World1 leads to World2 and every other type leads to World1.
        if (LocalDataBase.GetBool("StartTutorial", true))
            return WorldType.World2;

        if (worldType.Equals(WorldType.World1))
        {
            return WorldType.World2;
        }
        else
        {
            return WorldType.World1;
        }
    }

    /// <summary>
    /// 世界块选择逻辑
    /// </summary>
    IEnumerator ChooseNextPiece()
    {
        WorldPiece worldPiece = null;

        if (LevelManager.Instance.WorldQueue != null && LevelManager.Instance.WorldQueue.Count > 0)
        {
            // Queue entries are consumed from the front and created in LevelManager's current
            // world, regardless of the last piece's world.
            worldPiece = _activeWorlds[LevelManager.Instance.CurrentWorldType].CreatePiece(LevelManager.Instance.WorldQueue[0]);
            LevelManager.Instance.WorldQueue.RemoveAt(0);
        }
        else
        {
            // Without a queue, the next piece follows the world of the most recently appended
            // piece, so _lastWorldPiece must already be set by CreateStartPiece.
            WorldType worldType = _lastWorldPiece.MWorldType;
            if (PlayData.gameMode.Equals(PlayData.GameMode.EndlessMode))
            {
                float check = Time.timeSinceLevelLoad - checkTime;

                // Once the interval elapses, a transition segment is appended, and the pass that
                // CheckPiece starts picks what follows it.
                if (check >= PlayData.ChangeSceneTime)
                {
                    checkTime = Time.timeSinceLevelLoad;
                    if (worldType.Equals(WorldType.World1))
                    {
                        // Only World1 and World2 have a transition piece; for other types
                        // worldPiece stays null and nothing is appended on this pass.
                        worldPiece = _activeWorlds[worldType].CreatePiece("level_ChangeScen_F2C_1");
                    }
                    else if (worldType.Equals(WorldType.World2))
                    {
                        worldPiece = _activeWorlds[worldType].CreatePiece("level_ChangeScen_C2F_1");
                    }

                    // Unity's bool conversion is false for both null and destroyed objects.
                    if (worldPiece)
                    {
                        AddNewPiece(worldPiece);
                    }

                    yield return null;

                    CheckPiece();
                    yield break;
                }
            }

            if (_lastWorldPiece.NextPieceProbability != null && _lastWorldPiece.NextPieceProbability.Count > 0)
            {
                // Random.Range with ints excludes the upper bound, so each list entry is equally
                // likely and duplicates add weight: ["a", "a", "b"] gives "a" two times in three.
                string nextPieceName = _lastWorldPiece.NextPieceProbability[Random.Range(0, _lastWorldPiece.NextPieceProbability.Count)];
                worldPiece = _activeWorlds[worldType].CreatePiece(nextPieceName);

                if (worldPiece == null)
                {
                    worldPiece = _activeWorlds[worldType].CreatePiece(GetPieceTypeWithDifficulty(CurrentDifficulty));
                }
            }
            else
            {
                WorldPieceType nextPieceType = WorldPieceType.PieceEasy;

                // PieceOut moves to the next world and starts it with PieceIn; the listed types
                // take the difficulty type; any other type, such as PieceBonus, keeps PieceEasy.
                switch (_lastWorldPiece.PieceType)
                {
                    case WorldPieceType.PieceOut:
                        worldType = ChooseNextWorld(worldType);
                        nextPieceType = WorldPieceType.PieceIn;
                        break;
                    case WorldPieceType.PieceIn:
                    case WorldPieceType.PieceEasy:
                    case WorldPieceType.PieceNormal:
                    case WorldPieceType.PieceHard:
                    case WorldPieceType.PieceHell:
                    case WorldPieceType.PieceTutorial:
                        nextPieceType = GetPieceTypeWithDifficulty(CurrentDifficulty);
                        break;
                }

                World nWorld;
                // A world not yet loaded is loaded here, and the piece is created from it after a
                // 0.1 s wait.
                if (!_activeWorlds.TryGetValue(worldType, out nWorld))
                {
                    LoadNewWorld(worldType);
                    yield return new WaitForSeconds(0.1f);
                }
                worldPiece = _activeWorlds[worldType].CreatePiece(nextPieceType);
            }
        }

        if (worldPiece)
        {
            AddNewPiece(worldPiece);
        }

        // Waiting a frame before CheckPiece makes the chain grow by one piece per frame until the
        // target count is reached.
        yield return null;

        CheckPiece();
    }

    private void CheckPiece()
    {
        int extraPieceCount = 0;
        // High quality keeps 2 extra pieces and Mid keeps 1; with MaxPieceCount 10 on High, the
        // chain grows to 12.
        switch (QualityManager.Instance.GetQualityType())
        {
            case GraphicsQualityType.High:
                extraPieceCount = 2;
                break;
            case GraphicsQualityType.Mid:

                extraPieceCount = 1;
                break;
        }

        if (PieceList.Count < MaxPieceCount + extraPieceCount)
        {
            StartCoroutine(ChooseNextPiece());
        }
    }

    /// <summary>
    /// 选择新生成的世界块类型
    /// </summary>
    /// <param name="difficulty"></param>
    /// <returns></returns>
    private WorldPieceType GetPieceTypeWithDifficulty(Difficulty difficulty = Difficulty.Easy)
    {
        switch (difficulty)
        {
            case Difficulty.Easy:
                return WorldPieceType.PieceEasy;
            case Difficulty.Normal:
                return WorldPieceType.PieceNormal;
            case Difficulty.Hard:
                return WorldPieceType.PieceHard;
            case Difficulty.Hell:
                return WorldPieceType.PieceHell;
            default:
                return WorldPieceType.PieceEasy;
        }
    }

    /// <summary>
    /// 改变为下一个世界
    /// </summary>
    /// <param name="worldType">World type.</param>
    public void ChangeToNextWorld(WorldType worldType)
    {
        // Only records the type; loading and piece choice are handled elsewhere.
        CurrentWorldType = worldType;
    }

    /// <summary>
    /// 添加新生成的世界块
    /// </summary>
    /// <param name="worldPiece"></param>
    public void AddNewPiece(WorldPiece worldPiece)
    {
        PieceList.Add(worldPiece);
        if (_lastWorldPiece)
        {
            // Linking makes the new piece move itself to the previous piece's end; the first piece
            // after a reset has no predecessor and stays where it was created.
            _lastWorldPiece.SetNextWorldPiece(worldPiece);
        }

        _lastWorldPiece = worldPiece;
    }

    public void RemoveWorldPiece(WorldPiece worldPiece)
    {
        // Only listed pieces are recycled, so a second call for the same piece does nothing;
        // recycling goes through the piece's own world.
        if (PieceList.Contains(worldPiece))
        {
            PieceList.Remove(worldPiece);
            _activeWorlds[worldPiece.MWorldType].RecycleWorldPiece(worldPiece);
        }
    }

    public void OnPlayerPieceChange(WorldPiece worldPiece)
    {
        // Crossing into a piece from another world switches CurrentWorldType.
        if (worldPiece.MWorldType != CurrentWorldType)
        {
            ChangeToNextWorld(worldPiece.MWorldType);
        }
        CurrentPiece = worldPiece;

        CheckDifficulty();
        int index = PieceList.IndexOf(CurrentPiece);
        // At most one piece is recycled per entry, and each recycle is followed by a refill
        // request.
        if (index > LastPieceCount)
        {
            RemoveWorldPiece(PieceList[0]);
            CheckPiece();
        }

        // The index is read again because the removal shifted the list; the piece
        // PreInitPieceCount ahead must already exist, and it is initialised after 1 s.
        index = PieceList.IndexOf(CurrentPiece);
        StartCoroutine(InitWorldPiece(PieceList[index + PreInitPieceCount], 1f));

        if (OnWorldPieceChange != null)
            OnWorldPieceChange();
    }

    private IEnumerator InitWorldPiece(WorldPiece piece, float delay = 0.1f)
    {
        yield return new WaitForSeconds(delay);
        // WorldPiece.Init fires its event only once per spawn, so repeated requests for the same
        // piece are harmless.
        piece.Init(_isLevelPreEnd);
    }

    /// <summary>
    /// 检查难度变换
    /// </summary>
    private void CheckDifficulty()
    {
        if (_RunTime < EasyTime)
        {
            CurrentDifficulty = Difficulty.Easy;
        }
        else if (_RunTime < NormalTime)
        {
            CurrentDifficulty = Difficulty.Normal;
        }
        else if (_RunTime < HardTime)
        {
            CurrentDifficulty = Difficulty.Hard;
        }
        else
        {
            CurrentDifficulty = Difficulty.Hell;
        }
    }

    public void ResetWorld()
    {
        // Clearing the tail first keeps AddNewPiece from linking the new start piece to a recycled
        // one.
        _lastWorldPiece = null;
        CurrentPiece = null;

        ClearWorldPiece();

        CreateStartPiece();
    }

    private void ClearWorldPiece()
    {
        while (PieceList.Count > 0)
        {
            // Each call removes a listed piece, so the loop ends once the list is empty.
            RemoveWorldPiece(PieceList[0]);
        }
    }

    public void GenerateLevelEndPiece(string endPieceName)
    {
        // Set before anything else, so pieces initialised from now on receive true.
        _isLevelPreEnd = true;
        WorldPiece endPiece = _activeWorlds[_lastWorldPiece.MWorldType].CreatePiece(endPieceName);
        InsertWorldPiece(LevelEndPieceIndex, endPiece);

        // Item clearing starts at the inserted end piece.
        StartCoroutine(RecycleWorldStuff(PieceList[LevelEndPieceIndex]));
    }

    private IEnumerator RecycleWorldStuff(WorldPiece worldPiece)
    {
        yield return null;
        // Every piece reached here needs PowerUpProducer and ObstaclesProducer children; the walk
        // then moves one piece per frame through following pieces while they are already
        // initialised.
        worldPiece.GetComponentInChildren<PowerUpProducer>().Recycle();
        worldPiece.GetComponentInChildren<ObstaclesProducer>().Recycle();

        if (worldPiece.NextWorldPiece != null && worldPiece.NextWorldPiece.IsInit)
        {
            StartCoroutine(RecycleWorldStuff(worldPiece.NextWorldPiece));
        }
    }

    /// <summary>
    /// 插入一块本世界的世界块
    /// </summary>
    /// <param name="index"></param>
    /// <param name="worldPiece"></param>
    private void InsertWorldPiece(int index, WorldPiece worldPiece)
    {
        PieceList.Insert(index, worldPiece);
        // Predecessor first, then successor: each SetNextWorldPiece moves the linked piece and,
        // through the cascade in WorldPiece, every piece after it; _lastWorldPiece is untouched
        // because the insert lies inside the chain.
        PieceList[index - 1].SetNextWorldPiece(PieceList[index]);
        PieceList[index].SetNextWorldPiece(PieceList[index + 1]);
    }

    /// <summary>
    /// 清楚世界块的障碍物
    /// </summary>
    /// <param name="dis"></param>
    public void ClearObstacle(float dis)
    {
        List<Obstacle> obstacles = new List<Obstacle>();
        Obstacle[] os = CurrentPiece.GetComponentsInChildren<Obstacle>();

        if (os != null)
        {
            obstacles.AddRange(os);
        }
        // CurrentPiece must have a linked next piece here.
        os = CurrentPiece.NextWorldPiece.GetComponentsInChildren<Obstacle>();
        if (os != null)
        {
            obstacles.AddRange(os);
        }

        for (int i = 0; i < obstacles.Count; i++)
        {
            if (Vector3.Distance(PlayerController.Instance.GetPlayerPosition(), obstacles[i].SelfTransform.position) < dis)
            {
                // The delay uses the index in the combined list, not the count of broken
                // obstacles: index 3 breaks after 0.9 s even if it is the first one in range.
                obstacles[i].Broken(i *  0.3f);
            }
        }
    }

    public void Update()
    {
        // Time only accrues during GamePlay, so any other game state does not raise difficulty.
        if (GameController.Instance.CurrentState == GameState.GamePlay)
            _RunTime += Time.deltaTime;
    }

    public void StartBonus()
    {
        WorldPiece bonusPiece = _activeWorlds[_lastWorldPiece.MWorldType].CreatePiece(WorldPieceType.PieceBonus);

        // If the world cannot create a bonus piece, the chain is left unchanged.
        if (bonusPiece != null)
        {
            int currentIndex = PieceList.IndexOf(CurrentPiece);
            // Every piece after the current one is dropped from the back, so the bonus piece
            // follows the player's piece directly.
            while (PieceList.Count > (currentIndex + 1))
                RemoveWorldPiece(PieceList[PieceList.Count - 1]);
            // The kept tail is unlinked so that AddNewPiece can link and position the bonus piece
            // after it.
            PieceList[PieceList.Count - 1].NextWorldPiece = null;
            _lastWorldPiece = PieceList[PieceList.Count - 1];
            AddNewPiece(bonusPiece);
            StartCoroutine(ChooseNextPiece());
            // Pieces currentIndex + 1 through currentIndex + PreInitPieceCount are initialised
            // after 1 s; with current 4 and 2, these are 5 and 6, which must exist in the list by
            // then.
            for (int i = currentIndex; i < (currentIndex + PreInitPieceCount); i++)
                StartCoroutine(InitWorldPiece(PieceList[i + 1], 1f));
        }
    }

    public void RecycleCoins()
    {
        for (int i = 0; i < PieceList.Count; i++)
        {
            // Every piece in the chain needs a CoinLineProducer child.
            PieceList[i].RecycleCoins();
        }
    }
}
