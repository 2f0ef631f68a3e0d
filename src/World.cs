/*
 * A per-world component that owns the SpawnPool on its GameObject. Awake registers that pool with
 * PoolManagerHandler under CurrentWorldType, and Remove unregisters it. CreatePiece spawns a
 * WorldPiece prefab by name under WorldManager's WorldPieceTransform. Given a piece type instead,
 * it first picks a uniformly random name from that type's list. RecycleWorldPiece lets the piece
 * clean up and then despawns it back into this pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 管理世界屬性的類別
/// </summary>
public class World : MonoBehaviour
{
    /// <summary>
    /// 當前世界場景類型
    /// </summary>
    public WorldType CurrentWorldType;

    /// <summary>
    /// Filled in Awake from a SpawnPool component on the same GameObject, which must be present.
    /// </summary>
    private SpawnPool _spawnPool;           // 世界內容對應的物件池


    public List<string> PieceStartList;

    /// <summary>
    /// The piece-type lists hold prefab names in _spawnPool. A type draws from its own list only.
    /// </summary>
    public List<string> PieceInNameList;
    public List<string> PieceOutNameList;

    public List<string> PieceTutorialNameList;
    public List<string> PieceEasyNameList;
    public List<string> PieceNormalNameList;
    public List<string> PieceHardNameList;
    public List<string> PieceHellNameList;

    [Space(10f)]
    public List<string> PieceBonusNameList;

    void Awake()
    {
        _spawnPool = GetComponent<SpawnPool>();
        // Other systems find this world's pool through PoolManagerHandler by world type. Producers
        // use that lookup with their piece's world type.
        MonoBehaviourSingleton<PoolManagerHandler>.Instance.AddWorld(CurrentWorldType, _spawnPool);
    }

    /// <summary>
    /// 依名字生成世界 WorldPiece
    /// </summary>
	public WorldPiece CreatePiece(string piecename)
    {
        // An unknown name returns null instead of attempting a spawn.
        if (!_spawnPool.prefabs.ContainsKey(piecename))
        {
            return null;
        }

        // The piece is parented under WorldManager's WorldPieceTransform. The returned WorldPiece
        // is null if the prefab lacks that component.
        Transform worldPieceTransform = _spawnPool.Spawn(piecename, MonoBehaviourSingleton<WorldManager>.Instance.WorldPieceTransform);

        WorldPiece worldPiece = worldPieceTransform.GetComponent<WorldPiece>();

        return worldPiece;
    }

    /// <summary>
    /// 指定生成世界 WorldPiece
    /// </summary>
    public WorldPiece CreatePiece(WorldPieceType pieceType)
    {
        // Any type without a case here, or whose list is empty, falls through to return null.
        switch (pieceType)
        {
            case WorldPieceType.PieceIn:
                if (PieceInNameList.Count > 0)
                {
                    // Integer Range excludes the maximum, so with 3 names the index is 0, 1 or 2,
                    // each equally likely.
                    return CreatePiece(PieceInNameList[UnityEngine.Random.Range(0, PieceInNameList.Count)]);
                }
                break;
            case WorldPieceType.PieceOut:
                if (PieceOutNameList.Count > 0)
                {
                    return CreatePiece(PieceOutNameList[UnityEngine.Random.Range(0, PieceOutNameList.Count)]);
                }
                break;
            case WorldPieceType.PieceTutorial:
                if (PieceTutorialNameList.Count > 0)
                {
                    return CreatePiece(PieceTutorialNameList[UnityEngine.Random.Range(0, PieceTutorialNameList.Count)]);
                }
                break;

            case WorldPieceType.PieceEasy:
                if (PieceEasyNameList.Count > 0)
                {
                    return CreatePiece(PieceEasyNameList[UnityEngine.Random.Range(0, PieceEasyNameList.Count)]);
                }
                break;
            case WorldPieceType.PieceNormal:
                if (PieceNormalNameList.Count > 0)
                {
                    return CreatePiece(PieceNormalNameList[UnityEngine.Random.Range(0, PieceNormalNameList.Count)]);
                }
                break;
            case WorldPieceType.PieceHard:
                if (PieceHardNameList.Count > 0)
                {
                    return CreatePiece(PieceHardNameList[UnityEngine.Random.Range(0, PieceHardNameList.Count)]);
                }
                break;
            case WorldPieceType.PieceHell:
                if (PieceHellNameList.Count > 0)
                {
                    return CreatePiece(PieceHellNameList[UnityEngine.Random.Range(0, PieceHellNameList.Count)]);
                }
                break;

            case WorldPieceType.PieceBonus:
                if (PieceBonusNameList.Count > 0)
                {
                    return CreatePiece(PieceBonusNameList[UnityEngine.Random.Range(0, PieceBonusNameList.Count)]);
                }
                break;

        }

        return null;
    }

    /// <summary>
    /// 回收 WorldPiece
    /// </summary>
    /// <param name="worldPiece"></param>
    public void RecycleWorldPiece(WorldPiece worldPiece)
    {
        // The piece's own Recycle runs first, while it is still spawned, so its producers can
        // return their children before the piece leaves.
        worldPiece.Recycle();
        // This overload despawns after a 1 second delay and parents the instance back under the
        // pool's group transform.
        _spawnPool.Despawn(worldPiece.SelfTransform, 1, _spawnPool.group);
    }

    public void Remove()
    {
        // Unregisters by world type, so another World registered with the same type would also be
        // affected.
        MonoBehaviourSingleton<PoolManagerHandler>.Instance.RemoveWorld(CurrentWorldType);
    }
}
