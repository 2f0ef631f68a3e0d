/*
 * Asset type, created from the editor's Create menu, holding the list of missions that
 * MissionManager searches by type.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "Runner/Create MissionSetting")]
public class MissionSetting : ScriptableObject
{
    public List<Mission> Missions = new List<Mission>();
}
