/*
 * Asset, created from the Runner menu, that describes one level: world pieces, mission type, end
 * pieces, star thresholds, item spawn distances and maximum distance.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Runner/Create Level")]
public class LevelData : ScriptableObject
{
    public WorldType CurrentWorld = WorldType.World2;

    public List<string> WorldPieceNameList;
    [Space(10)]
    public MissionType LevelMissionType;
    public List<string> EndPieceNameList = new List<string>(1);

    /// <summary>
    /// Progress thresholds for stars one to three, checked in order.
    /// </summary>
    public int[] StarsPoint = new int[3];

    [Space(10)]
    public float StartCollectItemDis = 100f;
    public float EndCollectItemDis = 1000.0f;
    public Vector2 ItemRange = new Vector2(100, 500);

    [Space(10)]
    public int LevelMaxDis = -1;
}
