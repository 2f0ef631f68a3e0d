/*
 * A level segment in a doubly linked chain of pieces. Linking a next piece moves that piece so its
 * Start point sits just behind this piece's End, and the move cascades down the chain. OnSpawned
 * clears the links and the init flag for reuse, Recycle clears the links and raises OnRecycle, and
 * Init raises OnInit at most once per spawn.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PathologicalGames;

public class WorldPiece : SelfTransformMonoBehaviour
{
    // 世界类型
    public WorldType MWorldType;
    // 世界块类型
    public WorldPieceType PieceType;

    // 上一块和下一块
    [HideInInspector]
    public WorldPiece PreviousWorldPiece;
    [HideInInspector]
    public WorldPiece NextWorldPiece;

    // 起始位置
    public Transform StarTransform;
    // 终点位置
    public Transform EndTransform;

    [Header("下个段的名字列表（不填会重新随机）")]
    public List<string> NextPieceProbability = new List<string>();

    // 对象回池时调用
    public event Action OnRecycle;
    // 对象重置时调用
    public event Action OnReset;
    // 对象开始时调用
    public event Action<bool> OnInit;

    // 重新布局时的一个位移
    // 这是为了解决碰撞器碰撞问题而引起的
    private static readonly Vector3 PieceCorrectDis = Vector3.back * 0.5f;

    private bool _isInit = false;
    public bool IsInit { get { return _isInit; } }

    private void Awake()
    {
        // Falls back to direct children named "Start" and "End" and logs an error.
        if(StarTransform == null || EndTransform == null)
        {
            StarTransform = SelfTransform.FindChild("Start");
            EndTransform = SelfTransform.FindChild("End");
            Debug.LogError(name + "has not set Start or End!");
        }
    }

    /// <summary>
    /// 设置下一块世界块
    /// </summary>
    /// <param name="worldPiece">World piece.</param>
    public void SetNextWorldPiece(WorldPiece worldPiece)
    {
        NextWorldPiece = worldPiece;
        // The next piece, not this one, moves: it is positioned against this piece's End.
        worldPiece.SetPreviousWorldPiece(this);
    }

    /// <summary>
    /// 设置上一块世界块
    /// </summary>
    /// <param name="worldPiece">World piece.</param>
    private void SetPreviousWorldPiece(WorldPiece worldPiece)
    {
        PreviousWorldPiece = worldPiece;
        // With an unrotated, unscaled piece, previous End at z 20 and Start local z -5, the piece
        // goes to z 24.5, putting its Start at 19.5, half a unit inside the previous piece.
        SelfTransform.position = PreviousWorldPiece.EndTransform.position - StarTransform.localPosition + PieceCorrectDis;

        if (NextWorldPiece != null)
        {
            // Repositioning recurses to every later piece, so the chain must not loop back on
            // itself.
            NextWorldPiece.SetPreviousWorldPiece(this);
        }
    }

    public void OnSpawned()
    {
        Reset();
    }

    private void Reset()
    {
        NextWorldPiece = null;
        PreviousWorldPiece = null;

        _isInit = false;

        if (OnReset != null)
        {
            OnReset();
        }
    }

    public void Recycle()
    {
        NextWorldPiece = null;
        PreviousWorldPiece = null;

        // _isInit is not cleared here; Reset clears it when the piece is next spawned.
        if (OnRecycle != null)
        {
            OnRecycle();
        }
    }

    public void RecycleCoins()
    {
        CoinLineProducer cp = GetComponentInChildren<CoinLineProducer>();
        cp.Recycle();
    }

    public void Init(bool isLevelEnd)
    {
        // With no subscriber the flag stays false, so a later call can still fire once listeners
        // are attached.
        if (OnInit != null && !_isInit)
        {
            _isInit = true;
            OnInit(isLevelEnd);
        }
    }
}
