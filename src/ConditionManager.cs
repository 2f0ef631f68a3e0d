/*
 * Holds the active unlock conditions and feeds them progress. Every frame, unless the game is
 * paused, time conditions receive deltaTime. Distance conditions are updated with the player's
 * ZOffset only when GetCondition runs, just before it searches for a complete one. ActiveCondition
 * consumes a used condition, and going idle clears the whole list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConditionManager : MonoBehaviourSingleton<ConditionManager>
{
    private List<Condition> ConditionList = new List<Condition>();

    void Awake()
    {
        base.Awake();
        GameController.Instance.OnGameIdleEvent += ClearCondition;
    }

    public void AddCondition(Condition condition)
    {
        ConditionList.Add(condition);
    }
    //删除某个条件（道具）使用
    public void RemoveCondition(string itemName)
    {
        // GetCondition returns only a complete condition, so an incomplete condition with this
        // name is not found and stays in the list.
        RemoveCondition(GetCondition(itemName));
    }

    public void RemoveCondition(Condition condition)
    {
        if (ConditionList.Contains(condition))
            ConditionList.Remove(condition);
    }

    /// <summary>
    /// 获取可以可以解锁的条件条件
    /// </summary>
    /// <returns></returns>
    public Condition GetCondition(string itemName = null)
    {
        Condition result = null;

        if (ConditionList.Count > 0)
        {
            // Distance conditions are brought up to date here rather than in Update.
            RefreshCondition();

            for (int i = 0; i < ConditionList.Count; i++)
            {
                // A null or empty name matches the first complete condition of any content.
                if (string.IsNullOrEmpty(itemName)) //Null
                {
                    if (ConditionList[i].IsComplete) 
                    {
                        result = ConditionList[i];
                        break;
                    }
                }

                else //需要解锁制作道具
                {
                    if (!string.IsNullOrEmpty(ConditionList[i].Content) && ConditionList[i].Content.Equals(itemName) && ConditionList[i].IsComplete)
                    {
                        result = ConditionList[i];
                        break;
                    }
                }

            }
        }

        return result;
    }

    public void ActiveCondition(Condition condition)
    {
        // A condition whose content is "Box" is always removed, even when it loops.
        if (condition.Content.Equals("Box"))
            ConditionList.Remove(condition);
        else
        {
            // A looping condition stays in the list and is reset for another round.
            if (condition.IsLoop)
                condition.ResetCondition();
            else
                ConditionList.Remove(condition);
        }
    }

    public void ClearCondition()
    {
        ConditionList.Clear();
    }

    /// <summary>
    /// 距离条件的条件需要传入参数
    /// </summary>
    private void RefreshCondition()
    {
        for (int i = 0; i < ConditionList.Count; i++)
        {
            if (ConditionList[i].CurrenType == ConditionType.DistanceCondition)
                ConditionList[i].UpdateCondition(PlayerController.Instance.ZOffset);
        }
    }

    void Update()
    {
        UpdateCondition();
    }

    public void UpdateCondition()
    {
        if (GameController.Instance.IsGamePaused) 
            return;

        if (ConditionList.Count > 0)
        {
            for (int i = 0; i < ConditionList.Count; i++)
            {
                if(ConditionList[i].CurrenType == ConditionType.TimeCondition)
                    ConditionList[i].UpdateCondition(Time.deltaTime);
            }
        }
    }
}
