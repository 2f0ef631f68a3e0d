/*
 * Spawns, keeps and removes AI runner characters ahead of the player during a run. Start hooks
 * three events: game start places the first group, each world piece change may add one more AI
 * from a probability table, and going idle destroys all AIs and stops the periodic distance check.
 * Each AI takes a distinct hero id from _freePlayerList, which leaves out the hero in use. A
 * culled AI gives its id back so it can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIPlayersManager : MonoBehaviourSingleton<AIPlayersManager>
{
    [Header("初始化AI数量")]
    public Vector2 InitAICount = new Vector2(3,5);
    [Header("初始化AI和主角距离")]
    public float InitAISpaceToPlayer = 50;
    [Header("初始化AI间距")]
    public float InitAISpace = 10;
    [Header("初始化AI高度")]
    public float InitAIHeight = 2;
    [Header("删除AI落后主角距离")]
    public float FallBehindPlayerDis = 20;
    [Header("删除AI领先主角距离")]
    public float FarFromPlayerDis = 300;
    [Header("激活等待中AI距离")]
    public float ActiveAILogicDis = 50;
    [Header("AI等待速度")]
    public float AIWaitSpeed = 15;
    [Header("AI速度变动间隔")]
    public Vector2 AISpeedChangeTime = new Vector2(10,20);
    [Header("AI速度变动值")]
    public int[] AISpeedRange = new []{15,20,25,30};

    [Header("AI刷新概率")]
    public List<AIRate> AICreateRates = new List<AIRate>();

    List<AIPlayer> _AIPlayers = new List<AIPlayer>(5);
    /// <summary>
    /// Hero ids not held by any AI. ClearAIs does not refill it; it is rebuilt on every game start
    /// instead.
    /// </summary>
    List<int> _freePlayerList;

    void Start()
    {
        GameController.Instance.OnGameStartEvent += InitStartAIs;
        GameController.Instance.OnGameIdleEvent += ClearAIs;
        WorldManager.Instance.OnWorldPieceChange += CheckCreateAI;
    }

    void ClearAIs()
    {
        for (int i = 0; i < _AIPlayers.Count; i++)
        {
            Destroy(_AIPlayers[i].gameObject);
        }
        _AIPlayers.Clear();
        CancelInvoke("CheckAIToPlayerDis");
    }

    void InitStartAIs()
    {
        // Float Random.Range includes its upper bound, so with (3,5) the value lies in [3, 5.5].
        // Truncation gives 3, 4 or 5, and 5 comes only from the half-wide [5, 5.5].
        int count = (int)Random.Range(InitAICount.x, InitAICount.y+0.5f);
        _freePlayerList = new List<int>();
        for (int i = 1; i <= PlayData.MaxHeroCount; i++)
        {
            if(i != PlayData.Hero_Use)
                _freePlayerList.Add(i);
        }

        for (int i = 0; i < count; i++)
        {
            // With the defaults the AIs stand 50, 60 and 70 units ahead, start at the player's
            // speed and wait for the player.
            CreateAI(PlayerController.Instance.GetPlayerPosition() + Vector3.forward*(InitAISpaceToPlayer+InitAISpace*i), PlayerController.Instance.MoveSpeed, true);
        }

        // The first distance check runs after 20 seconds, then every 10 seconds.
        InvokeRepeating("CheckAIToPlayerDis", 20, 10);
    }

    public void CheckCreateAI()
    {
        int curCount = _AIPlayers.Count;
        //不超过上限
        if (curCount >= InitAICount.y)
            return;

        for (int i = 0; i < AICreateRates.Count; i++)
        {
            // Only the first entry matching the current count is rolled; the break skips any later
            // entry with the same count.
            if (curCount == AICreateRates[i].CurrentAICount)
            {
                if (Random.Range(0f, 1f) < AICreateRates[i].Rate)
                {
                    CreateAI(PlayerController.Instance.GetPlayerPosition() + Vector3.forward * 200, AIWaitSpeed, false);
                }
                break;
            }
        }
    }

    void CreateAI(Vector3 pos, float speed, bool isInit)
    {
        GameObject aiPlayerGO = Instantiate(Resources.Load("Players/AIPlayer"),pos,Quaternion.identity) as GameObject;
        AIPlayer aiPlayer = aiPlayerGO.GetComponent<AIPlayer>();
        // Integer Random.Range excludes its maximum, so the draw covers exactly the indices of the
        // free list.
        int nextId = Random.Range(0, _freePlayerList.Count);
        aiPlayer.Init(_freePlayerList[nextId], speed, Random.Range(AISpeedChangeTime.x, AISpeedChangeTime.y), isInit ? AIPlayerState.WaitForPlayer : AIPlayerState.Chase);
        _freePlayerList.RemoveAt(nextId);
        _AIPlayers.Add(aiPlayer);
    }

    void CheckAIToPlayerDis()
    {
        float playerZ = PlayerController.Instance.GetPlayerPosition().z;
        // Walks backwards so RemoveAt does not shift entries that are still to be visited.
        for (int i = _AIPlayers.Count-1; i > -1 ; i--)
        {
            // Example with the defaults: an AI more than 300 units ahead or more than 20 units
            // behind is removed.
            if (_AIPlayers[i].SelfTransform.position.z - playerZ > FarFromPlayerDis
                || playerZ - _AIPlayers[i].SelfTransform.position.z > FallBehindPlayerDis)
            {
                Destroy(_AIPlayers[i].gameObject);
                // Destroy takes effect at the end of the frame, so PlayerId can still be read
                // here.
                _freePlayerList.Add(_AIPlayers[i].PlayerId);
                _AIPlayers.RemoveAt(i);
            }
        }
    }

    public float GetRandomSpeed()
    {
        return AISpeedRange[Random.Range(0, AISpeedRange.Length)];
    }
}
