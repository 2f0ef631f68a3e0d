/*
 * Tracks mission progress and routes gameplay counts to mission listeners. A Mission holds a type,
 * a target and a private running total; UpdateProgress adds to that total and raises
 * OnMissionComplete once the total reaches the target. MissionManager finds missions by type in a
 * MissionSetting asset. It also serves as an event hub: game code calls RunDistance, GetScore,
 * CollectCoins or one of the power-up collect methods, and each raises the matching Action<int>
 * event with the amount. Listeners subscribe and unsubscribe by MissionType through
 * RegisterMissionEvent and RemoveMissionEvent.
 */
using System;
using UnityEngine;

[Serializable]
public class Mission
{
    public MissionType Type;
    public string Describe;
    public int Target;

    /// <summary>
    /// Private and without SerializeField, so Unity does not store it in the asset. It changes only
    /// through UpdateProgress and is never reset here.
    /// </summary>
    private int _progress;

    public event Action OnMissionComplete;

    public void UpdateProgress(int increase)
    {
        // There is no clamping, so a negative increase lowers the total.
        _progress += increase;
        // The event fires on every call that leaves the total at or above Target. For example,
        // with Target 100, adding 60 and then 60 fires at 120, and a further 10 fires again at
        // 130.
        if (_progress >= Target)
        {
            CompleteMission();
        }
    }

    private void CompleteMission()
    {
        // A C# event with no subscribers is null, so the check prevents a NullReferenceException;
        // the same pattern guards every raise below.
        if (OnMissionComplete != null)
        {
            OnMissionComplete();
        }
    }

    /// <summary>
    /// Complete from progress equal to Target on, as the completion event counts it.
    /// </summary>
    public bool IsMissionComplete()
    {
        return _progress >= Target;
    }
}

public class MissionManager : MonoBehaviourSingleton<MissionManager>
{
    public MissionSetting Settings;

    /// <summary>
    /// Linear search that returns the first mission of that type, so a later duplicate is never
    /// returned. When no mission matches, it logs an error and returns null. Settings must be
    /// assigned, or the loop throws.
    /// </summary>
    public Mission GetMission(MissionType type)
    {
        for (int i = 0; i < Settings.Missions.Count; i++)
        {
            if (Settings.Missions[i].Type == type)
            {
                return Settings.Missions[i];
            }
        }
        Debug.LogError("Missions do not contains " + type);
        return null;
    }

    #region Has Action

    public event Action<int> RunDistanceEvent;

    public event Action<int> GetScoreEvent;

    public event Action<int> CollectCoinsEvent;

    public event Action<int> CollectPowerUpsEvent;

    public event Action<int> CollectMagnetEvent;

    public event Action<int> CollectDoubleCoinEvent;

    public event Action<int> CollectAcceleratorEvent;

    public event Action<int> CollectShieldEvent;

    public event Action<int> CollectSuperShieldEvent;

    public event Action<int> CollectJetpackEvent;

    public event Action<int> CollectGiantEvent;

    #endregion


    #region Has Manager

    public void RunDistance(int num)
    {
        if (RunDistanceEvent != null)
        {
            RunDistanceEvent(num);
        }
    }


    public void GetScore(int num)
    {
        if (GetScoreEvent != null)
        {
            GetScoreEvent(num);
        }
    }

    public void CollectCoins(int num)
    {
        if (CollectCoinsEvent != null)
        {
            CollectCoinsEvent(num);
        }
    }

    /// <summary>
    /// Private, so it is raised only through the specific power-up methods below; a CollectPowerUps
    /// listener counts every power-up kind.
    /// </summary>
    private void CollectPowerUps(int num)
    {
        if (CollectPowerUpsEvent != null)
        {
            CollectPowerUpsEvent(num);
        }
    }

    /// <summary>
    /// Each power-up method raises the general power-up event first and then its own. For example,
    /// CollectShield(2) raises CollectPowerUpsEvent(2) and then CollectShieldEvent(2). The amount
    /// defaults to 1.
    /// </summary>
    public void CollectMagnet(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectMagnetEvent != null)
        {
            CollectMagnetEvent(num);
        }
    }

    public void CollectDoubleCoin(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectDoubleCoinEvent != null)
        {
            CollectDoubleCoinEvent(num);
        }
    }

    public void CollectAccelerator(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectAcceleratorEvent != null)
        {
            CollectAcceleratorEvent(num);
        }
    }

    public void CollectShield(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectShieldEvent != null)
        {
            CollectShieldEvent(num);
        }
    }

    public void CollectSuperShield(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectSuperShieldEvent != null)
        {
            CollectSuperShieldEvent(num);
        }
    }

    public void CollectJetpack(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectJetpackEvent != null)
        {
            CollectJetpackEvent(num);
        }
    }

    public void CollectGiant(int num = 1)
    {
        CollectPowerUps(num);
        if (CollectGiantEvent != null)
        {
            CollectGiantEvent(num);
        }
    }

    #endregion

    #region AddRemoveEvent

    /// <summary>
    /// Removal must pass the same delegate that was registered. Removing one that is not subscribed
    /// does nothing, and a type without a case here is ignored.
    /// </summary>
    public void RemoveMissionEvent(MissionType type, Action<int> action)
    {
        switch (type)
        {
            case MissionType.RunDistance:
                RunDistanceEvent -= action;
                break;
            case MissionType.GetScore:
                GetScoreEvent -= action;
                break;
            case MissionType.CollectCoins:
                CollectCoinsEvent -= action;
                break;
            case MissionType.CollectPowerUps:
                CollectPowerUpsEvent -= action;
                break;
            case MissionType.CollectMagnet:
                CollectMagnetEvent -= action;
                break;
            case MissionType.CollectDoubleCoin:
                CollectDoubleCoinEvent -= action;
                break;
            case MissionType.CollectAccelerator:
                CollectAcceleratorEvent -= action;
                break;
            case MissionType.CollectShield:
                CollectShieldEvent -= action;
                break;
            case MissionType.CollectSuperShield:
                CollectSuperShieldEvent -= action;
                break;
            case MissionType.CollectJetpack:
                CollectJetpackEvent -= action;
                break;
            case MissionType.CollectGiant:
                CollectGiantEvent -= action;
                break;
        }
    }

    /// <summary>
    /// Registering the same handler twice makes it run twice per raise, and a type without a case
    /// here is ignored.
    /// </summary>
    public void RegisterMissionEvent(MissionType type, Action<int> action)
    {
        switch (type)
        {
            case MissionType.RunDistance:
                RunDistanceEvent += action;
                break;
            case MissionType.GetScore:
                GetScoreEvent += action;
                break;
            case MissionType.CollectCoins:
                CollectCoinsEvent += action;
                break;
            case MissionType.CollectPowerUps:
                CollectPowerUpsEvent += action;
                break;
            case MissionType.CollectMagnet:
                CollectMagnetEvent += action;
                break;
            case MissionType.CollectDoubleCoin:
                CollectDoubleCoinEvent += action;
                break;
            case MissionType.CollectAccelerator:
                CollectAcceleratorEvent += action;
                break;
            case MissionType.CollectShield:
                CollectShieldEvent += action;
                break;
            case MissionType.CollectSuperShield:
                CollectSuperShieldEvent += action;
                break;
            case MissionType.CollectJetpack:
                CollectJetpackEvent += action;
                break;
            case MissionType.CollectGiant:
                CollectGiantEvent += action;
                break;
        }
    }

    #endregion
}
