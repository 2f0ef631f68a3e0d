/*
 * Singleton component holding an index path string and a list of world names set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabPathSetting : MonoBehaviourSingleton<PrefabPathSetting>
{
    public string WorldIndexPath;

    public List<string> WorldNameList = new List<string>();

}
