/*
 * Runs one level mission. SetLevelMission links the mission's progress to MissionManager, listens
 * for level completion and copies the level's world piece list. For collect-type missions it also
 * adds a distance condition naming the item to collect. Each such condition carries RefreshItem,
 * which adds the next one at a random distance until the player passes EndCollectItemDis. The end
 * piece is spawned once, either when all three stars are reached or, for levels with a positive
 * LevelMaxDis, when the player passes that distance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LevelManager : MonoBehaviourSingleton<LevelManager>
{
    public LevelMission CurrentLevelMission;
    [HideInInspector]
    public List<string> WorldQueue;
    [HideInInspector]
    public WorldType CurrentWorldType;

    private LevelData _currentLevelData;
    /// <summary>
    /// Shared by CheckLevelEnd and CompleteLevel, so at most one end piece is generated per level.
    /// </summary>
    private bool _endPieceSpawned;
    /// <summary>
    /// Item named by the current condition; stays empty for mission types that the switch does not
    /// list.
    /// </summary>
    private string _collectItem = string.Empty;

    public void SetLevelMission(LevelMission mission)
    {
        _endPieceSpawned = false;
        CurrentLevelMission = mission;
        MissionManager.Instance.RegisterMissionEvent(mission.CurrentMission.Type, mission.UpdateProgress);
        CurrentLevelMission.CompleteLevel += CompleteLevel;

        _currentLevelData = CurrentLevelMission.CurrentLevelData;


        if (_currentLevelData.LevelMaxDis > 0)
        {
            WorldManager.Instance.OnWorldPieceChange += CheckLevelEnd;
        }
        // A copy, so the queue can change without altering the asset's list.
        WorldQueue = new List<string>(_currentLevelData.WorldPieceNameList.ToArray());
        CurrentWorldType = _currentLevelData.CurrentWorld;

        _collectItem = string.Empty;
        // Most collect missions name a fixed item; CollectPowerUps draws one of four at random.
        switch (CurrentLevelMission.CurrentMission.Type)
        {
            case MissionType.CollectPowerUps:
                _collectItem = GetRandomItemString();
                break;
            case MissionType.CollectMagnet:
                _collectItem = ItemType.Magnet.ToString();
                break;
            case MissionType.CollectDoubleCoin:
                _collectItem = ItemType.DoubleCoin.ToString();
                break;
            case MissionType.CollectAccelerator:
                _collectItem = ItemType.Accelerator.ToString();
                break;
            case MissionType.CollectShield:
                _collectItem = ItemType.Shield.ToString();
                break;
            case MissionType.CollectSuperShield:
                _collectItem = ItemType.SuperShield.ToString();
                break;
            case MissionType.CollectJetpack:
                _collectItem = ItemType.Jetpack.ToString();
                break;
            case MissionType.CollectGiant:
                _collectItem = ItemType.Giant.ToString();
                break;
        }
        if (!string.IsNullOrEmpty(_collectItem))
            ConditionManager.Instance.AddCondition(new Condition(_collectItem, false, ConditionType.DistanceCondition, _currentLevelData.StartCollectItemDis, RefreshItem));
    }

    private void CheckLevelEnd()
    {
        // Runs on every world piece change, but spawns only in Level mode once ZOffset exceeds
        // LevelMaxDis.
        if (GameController.Instance.GameMode == RGameMode.Level &&
            PlayerController.Instance.ZOffset > _currentLevelData.LevelMaxDis &&
            !_endPieceSpawned)
        {
            _endPieceSpawned = true;
            // Integer Random.Range excludes the count, so any end piece in the list can be chosen.
            WorldManager.Instance.GenerateLevelEndPiece(_currentLevelData.EndPieceNameList[UnityEngine.Random.Range(0, _currentLevelData.EndPieceNameList.Count)]);
        }
    }

    private string GetRandomItemString()
    {
        ItemType[] typeArr = new ItemType[]
        {
            ItemType.Magnet,
            ItemType.Shield,
            ItemType.SuperShield,
            ItemType.DoubleCoin
        };
        // Picks one of Magnet, Shield, SuperShield and DoubleCoin with equal chance.
        return typeArr[UnityEngine.Random.Range(0, typeArr.Length)].ToString();
    }

    private void RefreshItem()
    {
        // Past EndCollectItemDis no further condition is added, which ends the chain.
        if (PlayerController.Instance.ZOffset > _currentLevelData.EndCollectItemDis)
            return;
        
        if (CurrentLevelMission.CurrentMission.Type == MissionType.CollectPowerUps)
            _collectItem = GetRandomItemString();
        // With the default ItemRange (100, 500), the next condition's distance is a float between
        // 100 and 500.
        ConditionManager.Instance.AddCondition(new Condition(_collectItem, false, ConditionType.DistanceCondition, UnityEngine.Random.Range(_currentLevelData.ItemRange.x, 
            _currentLevelData.ItemRange.y), RefreshItem));
    }

    private void CompleteLevel()
    {
        // Unsubscribes first; LevelMission also clears its event after raising it.
        CurrentLevelMission.CompleteLevel -= CompleteLevel;

        if (!_endPieceSpawned)
        {
            _endPieceSpawned = true;
            WorldManager.Instance.GenerateLevelEndPiece(_currentLevelData.EndPieceNameList[UnityEngine.Random.Range(0, _currentLevelData.EndPieceNameList.Count)]);
        }
    }

    public void EndLevel()
    {
        if (CurrentLevelMission != null)
        {
            CurrentLevelMission.CompleteLevel -= CompleteLevel;
            MissionManager.Instance.RemoveMissionEvent(CurrentLevelMission.CurrentMission.Type, CurrentLevelMission.UpdateProgress);
        }
        // Removing a handler that was never added does nothing in C#, so this line runs even when
        // LevelMaxDis was not positive.
        WorldManager.Instance.OnWorldPieceChange -= CheckLevelEnd;
        // Looks the condition up by item name through ConditionManager.
        ConditionManager.Instance.RemoveCondition(_collectItem);
    }

    public float GetProgress()
    {
        return CurrentLevelMission.GetProgress();
    }
    public int GetStar()
    {
        return CurrentLevelMission.GetStar();
    }

    public void TouchLevelEnd()
    {
        GameController.Instance.SetState(GameState.LevelComplete);
    }
}
