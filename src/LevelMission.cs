/*
 * Tracks one level's mission progress against three star thresholds. InitMission loads the level
 * asset by number, fetches the mission, sets its target to the first threshold and initialises the
 * mission UI. UpdateProgress adds progress, refreshes the bar and awards stars. It raises
 * CompleteLevel once, when the third star is reached.
 */
using System;
using UnityEngine;

public class LevelMission
{
    public Mission CurrentMission;
    public int Progress;
    public int Stars;

    public LevelData CurrentLevelData;
    public event Action CompleteLevel;

    public void InitMission(int level)
    {
        CurrentLevelData = Resources.Load<LevelData>("Levels/Level" + level);
        CurrentMission = MissionManager.Instance.GetMission(CurrentLevelData.LevelMissionType);
        CurrentMission.Target = CurrentLevelData.StarsPoint[0];
        Progress = 0;
        Stars = 0;
        //Mission UI 初始化
        MonoBehaviourSingleton<UIMission>.Instance.initMissionUI();
        MonoBehaviourSingleton<UIMission>.Instance.initProgressUI(CurrentLevelData.StarsPoint[0], CurrentLevelData.StarsPoint[1], CurrentLevelData.StarsPoint[2]);
        MonoBehaviourSingleton<UIMission>.Instance.initMissionTarget(CurrentMission.Type);

    }

    public void UpdateProgress(int increase)
    {
        Progress += increase;

        // The bar runs from the previous threshold to the next; before the first star it starts at
        // 0.
        if (Stars > 0 && Stars < 3)
            MonoBehaviourSingleton<UIMission>.Instance.ShowProgressBar(Progress, CurrentLevelData.StarsPoint[Stars], Stars, CurrentLevelData.StarsPoint[Stars - 1]);
        else if(Stars < 3)
            MonoBehaviourSingleton<UIMission>.Instance.ShowProgressBar(Progress, CurrentLevelData.StarsPoint[Stars], Stars, 0);

        // At most one star per call: with thresholds [10, 20, 30], a jump from 0 to 25 gives only
        // one star until the next call.
        if (Stars < 3 && Progress >= CurrentLevelData.StarsPoint[Stars])
            Stars++;

        if (Stars == 3)
        {
            if (CompleteLevel != null)
            {
                CompleteLevel();
                // Cleared after raising, so completion fires only once.
                CompleteLevel = null;
            }   
        }
    }

    public string GetDescribe()
    {
        // Replaces each "#" in the description with the first star threshold.
        return CurrentMission.Describe.Replace("#", CurrentLevelData.StarsPoint[0].ToString());
    }

    public float GetProgress()
    {
        // Progress as a fraction of the third threshold: 15 of 30 gives 0.5, and the value can
        // exceed 1.
        return (float) Progress/(float) CurrentLevelData.StarsPoint[2];
    }

    public int GetStar()
    {
        return Stars;
    }

}
