/*
 * Keeps one instance per tool id, loaded from Resources and parented under this object at local
 * height 0.5, in a dictionary that acts as a cache. ChangeTool hides every cached tool and then
 * shows or creates only the requested one. ClearTool destroys them all and empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;
public class ToolMode : MonoBehaviourSingleton<ToolMode> {
    Transform trans;
    Dictionary<int, GameObject> ToolList;
    void Awake()
    {
        trans = transform;
    }
	// Use this for initialization
	void Start () {
        if (ToolList == null)
            ToolList = new Dictionary<int, GameObject>();
    }

    public void GetTool(int id, out Transform trans) {
        // Dictionary indexing throws KeyNotFoundException if the id was never added through
        // ChangeTool.
        trans = ToolList[id].transform;
    }
    public void ChangeTool(int id) {
        if (ToolList != null)
        {
            // The tool is already showing, so return before anything is hidden and shown again.
            if (ToolList.ContainsKey(id) && ToolList[id].activeSelf)
            {
                return;
            }
            else
            {
                HideTool();
            }
            if (ToolList.ContainsKey(id))
            {
                ToolList[id].SetActive(true);
            }
            else
            {
                // On the first request for this id, instantiate it and cache it, so later calls
                // reuse the same object.
                ToolList.Add(id, SetUpModel(id));
            }
        }
        else
        {
            // Called before Start: the dictionary is created here, and Start keeps it.
            ToolList = new Dictionary<int, GameObject>();
            ToolList.Add(id, SetUpModel(id));
        }
    }

    public void HideTool()
    {
        foreach (KeyValuePair<int ,GameObject> pell in ToolList)
        {
            pell.Value.SetActive(false);
        }
    }
    public void ClearTool()
    {
        if (ToolList != null)
        {
            foreach (KeyValuePair<int, GameObject> pell in ToolList)
            {
                Destroy(pell.Value);
            }
            ToolList.Clear();
        }
    }
    public void SetUpModel(GameObject obj)
    {
        obj.transform.SetParent(trans);
        obj.transform.localPosition = new Vector3(0, 0.5f, 0);
        obj.transform.localEulerAngles = Vector3.zero;
    }
    public GameObject SetUpModel(int playerId)
    {
        // The path is Tool/Tool plus the id: id 3 loads Tool/Tool3.
        GameObject ToolSeedData = Instantiate(Resources.Load("Tool/Tool"+playerId)) as GameObject;
        if (ToolSeedData != null)
        {
            SetUpModel(ToolSeedData);
        }
        return ToolSeedData;
    }
}
