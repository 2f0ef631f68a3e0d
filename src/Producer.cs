/*
 * Base class for components that populate a WorldPiece. Awake finds the nearest WorldPiece on this
 * object or its parents and wires OnReset, Produce and Recycle to the piece's OnReset, OnInit and
 * OnRecycle events. OnDestroy removes the same handlers. Subclasses only implement the three
 * handlers.
 */
using UnityEngine;

/// <summary>
/// 生成器抽象類別
/// </summary>
/// 
public abstract class Producer : SelfTransformMonoBehaviour
{
    /// <summary>
    /// 所屬WorldPiece
    /// </summary>
    [HideInInspector]
    public WorldPiece LordPiece;

    /// <summary>
    /// WorldPiece 被 Spawn 時的生成
    /// </summary>
    public abstract void OnReset();

    /// <summary>
    /// 產生
    /// </summary>
    public abstract void Produce(bool isLevelEnd);

    /// <summary>
    /// 回收
    /// </summary>
    public abstract void Recycle();

    public void Awake()
    {
        // 取得所屬WorldPiece
        LordPiece = GetComponentInParent<WorldPiece>();
        // Without a WorldPiece above it, no handler is subscribed, so this producer never runs.
        if (LordPiece != null)
        {
            LordPiece.OnReset += OnReset;
            // OnInit delivers the bool that Produce receives as isLevelEnd.
            LordPiece.OnInit += Produce;
            LordPiece.OnRecycle += Recycle;
        }
        else
        {
            Debug.Log(name + " WorldPiece not found!");
        }
    }

    public void OnDestroy()
    {
        // Unsubscribing stops a destroyed producer from being called by a piece that outlives it.
        if (LordPiece != null)
        {
            LordPiece.OnReset -= OnReset;
            LordPiece.OnInit -= Produce;
            LordPiece.OnRecycle -= Recycle;
        }
    }
}
