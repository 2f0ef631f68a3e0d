/*
 * A singleton game-state machine. SetState records the previous state, stores the new one, and
 * runs its handler. Each handler first raises its own event, then drives the player, camera, curve
 * setter, UI and Time.timeScale. The controller also keeps dictionaries of player and pet models
 * keyed by id. Models for try-on are swapped in during a run, and at game start these are trimmed
 * back to the player's chosen hero and pet.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Game controller.
/// </summary>
public class GameController : MonoBehaviourSingleton<GameController>
{
    //state
    public GameState CurrentState = GameState.GameIdle;
    /// <summary>
    /// SetState writes this before each change; EndTutorial goes back to it.
    /// </summary>
    private GameState _lastGameState = GameState.GameIdle;

    public bool IsGamePaused = false;

    /// <summary>
    /// Paused, over and level-result states all count as not playing.
    /// </summary>
    public bool IsPlaying { get { return CurrentState == GameState.GamePlay || CurrentState == GameState.GameTutorial; } }

    [HideInInspector]
    public RGameMode GameMode = RGameMode.Endless;

    //event
    public event System.Action  OnGameIdleEvent,
    OnGamePlayEvent,
    OnGameStartEvent,
    OnGamePauseEvent,
    OnGameResumeEvent,
    OnGameOverEvent,
    OnGameReviveEvent,
    OnGameTutorialEvent,
    OnLevelCompleteEvent,
    OnLevelFailedEvent;

    //set up player
    Dictionary<int, GameObject> PetList;
    /// <summary>
    /// At most one model is active after ChangePlayer, because HidePlayer turns all of them off
    /// first.
    /// </summary>
    Dictionary<int, GameObject> PlayerList;
    /// <summary>
    /// A yaw of 185° is the facing used for display in the idle scene; newly loaded pets in
    /// ChangePet use 215° instead.
    /// </summary>
    Vector3 ShowAngle = Vector3.up * 185;
    Vector3 ShowAngle_Pet = Vector3.up * 215;
    /// <summary>
    /// Player and pet must be set up before GameIdle, because OnGameIdle reads PetList.
    /// </summary>
    void Start()
    {
        SetUpPlayer(0);
        SetUpPet(PlayData.Pet_Use);

        SetState(GameState.GameIdle);

        MonoBehaviourSingleton<PoolManagerHandler>.Instance.Init();

        SingletonObject<GeneralDataManager>.Instance.Init();
    }

    void OnDisable()
    {
        IsGamePaused = false;
        // Time.timeScale is global, so leaving while paused would otherwise keep the game frozen.
        Time.timeScale = 1;
    }

    void OnGameIdle()
    {
        if (OnGameIdleEvent != null)
        {
            OnGameIdleEvent();
        }

        Time.timeScale = 1;
        IsGamePaused = false;

        // Input and the follow camera stay off until the run starts.
        MonoBehaviourSingleton<InputManager>.Instance.EnableInput = false;
        MonoBehaviourSingleton<PlayerCamera>.Instance.enabled = false;

        MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.localScale = Vector3.one;

        if (PlayData.CGTearch)
        {
            MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.position = Vector3.zero;

            // An empty PetList means the player has no pet to place.
            if (PetList.Count > 0)
            {
                PetList[PlayData.Pet_Use].transform.position = Vector3.zero;
                PetList[PlayData.Pet_Use].transform.eulerAngles = ShowAngle;
            }
            MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.eulerAngles = ShowAngle;
        }



        MonoBehaviourSingleton<PlayerController>.Instance.SetState(PlayerStates.Idle);
        MonoBehaviourSingleton<PlayerCamera>.Instance.SetCameraState(PlayerCamera.CamState.StartingCam);
        MonoBehaviourSingleton<WorldManager>.Instance.ResetWorld();
        MonoBehaviourSingleton<ItemPowerUpManager>.Instance.StopAllPowerUp();

        // This facing is applied after the player state, camera and world resets, so it is the
        // last facing set here: ShowAngle, or a yaw of 250°.
        if (PlayData.CGTearch)
        {
            MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.eulerAngles = ShowAngle;
        }
        else
        {
            MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.eulerAngles = Vector3.up * 250;
        }


        MonoBehaviourSingleton<LevelManager>.Instance.EndLevel();
        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.ChangeToNormalCurve();
    }

    void OnGamePlay()
    {
        if (OnGamePlayEvent != null)
        {
            OnGamePlayEvent();
        }

        MonoBehaviourSingleton<GameUIController>.Instance.openClick();
        
        MonoBehaviourSingleton<PlayerController>.Instance.SetState(PlayerStates.Running);
        MonoBehaviourSingleton<PlayerCamera>.Instance.SetCameraState(PlayerCamera.CamState.NormalCam);
        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(true);
    }

    void OnGameStart()
    {
        if (OnGameStartEvent != null)
        {
            OnGameStartEvent();
        }

        // Level mode reads its mission here, before the world is initialised.
        ReadData();

        // Any try-on models are destroyed, leaving only the chosen hero and pet.
        ClearPet();
        ClearPlayer();


        //WorldManager
        MonoBehaviourSingleton<WorldManager>.Instance.Init();

		//-------------------------diveHero
		MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.DORotate(Vector3.up * 360, 0.5f).OnComplete( StartGame);
        //------------------------------------------------------
        if (PlayData.Pet_Use > 0)
        {
            // The pet spins alongside the player, but only the player's tween triggers StartGame.
            PetList[PlayData.Pet_Use].transform.DORotate(Vector3.up * 360, 0.5f);
        }
    }

    /// <summary>
    /// Called when the 0.5 s spin finishes. If the third star entry is set and any of the three
    /// unlock flags is false, the game pauses one second in, using Invoke with this method's name.
    /// Otherwise the super shield check and tool cooldowns start at once.
    /// </summary>
    public void StartGame()
    {
        MonoBehaviourSingleton<PlayerController>.Instance.StartRun();
        MonoBehaviourSingleton<PlayerCamera>.Instance.enabled = true;

        if (PlayData.Level_Star[2] > 0)
        {
            if (!PlayData.SuperShiledLock || !PlayData.LifeAddLock || !PlayData.DoubleScore)
            {
                Invoke("PauseGame", 1);
            }
            else
            {
                MonoBehaviourSingleton<PlayerController>.Instance.CheckStartSuperShield();
                MonoBehaviourSingleton<GameUIController>.Instance.initToolCd(true);
            }
        }
        else
        {
            MonoBehaviourSingleton<GameUIController>.Instance.initToolCd(true);
        }
    }

    public void PauseGame()
    {
        // This only moves the game to GamePasue and shows the ready UI.
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GamePasue);
        MonoBehaviourSingleton<GameUIController>.Instance.ShowGameReady();
    }


    //-------------wizard Pet-----------------
    public void GetPlayer(int id, out Transform trans)
    {
        // An id that was never loaded makes the Dictionary indexer throw KeyNotFoundException.
        trans = PlayerList[id].transform;
    }

    public void GetPet(int id, out Transform trans)
    {
        trans = PetList[id].transform;
    }

    public void SetUpPlayer(int id)
    {
        // Builds a new dictionary that holds only the model for PlayData.Hero_Use.
        PlayerList = new Dictionary<int, GameObject>();
        PlayerList.Add(PlayData.Hero_Use, MonoBehaviourSingleton<PlayerController>.Instance.SetUpModel(PlayData.Hero_Use));
    }

    public void ChangePlayer(int id)
    {
        // An id whose model is already active needs no work.
        if (PlayerList.ContainsKey(id) && PlayerList[id].activeSelf)
        {
            return;
        }

        HidePlayer();

        // Cached models are reactivated and rebound, and new ids are built by SetUpModel(id).
        if (PlayerList.ContainsKey(id))
        {
            PlayerList[id].SetActive(true);
            MonoBehaviourSingleton<PlayerController>.Instance.SetUpModel(PlayerList[id]);
            PlayerList[id].transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            PlayerList.Add(id, MonoBehaviourSingleton<PlayerController>.Instance.SetUpModel(id));
        }

    }

    public void ChangePlayerInGame(int id)
    {
        ResetPlayer(id);

        // Skill ids are offset by one here, so hero id 2 uses skill index 1.
        MonoBehaviourSingleton<PlayerController>.Instance.PlayerAndPetSkill.ChangePlayer(id - 1);

    }


    //恢复原来主角模型
    public void ChangeBackPlayerInGame()
    {
        // Uses the same swap path as a try-on, with the owned hero's id.
        ResetPlayer(PlayData.Hero_Use);

        MonoBehaviourSingleton<PlayerController>.Instance.PlayerAndPetSkill.ChangeBackPlayer();
    }

    //切换角色
    private void ResetPlayer(int playerId)
    {
        // After the swap, the model references are refreshed so the right animation can be set for
        // the current state.
        ChangePlayer(playerId);

        MonoBehaviourSingleton<PlayerController>.Instance.SetplayerModelRef();

        // A flying player keeps the jetpack pose; any other state goes back to running.
        if (MonoBehaviourSingleton<PlayerController>.Instance.IsInState(PlayerStates.Fly))
        {
            MonoBehaviourSingleton<PlayerController>.Instance._playerModelRefs.OnJetpackEvent();
            MonoBehaviourSingleton<PlayerController>.Instance.MAnimatorManager.SetState(PlayerAnimatorState.JetPackFly);
        }
        else
        {
            MonoBehaviourSingleton<PlayerController>.Instance.MAnimatorManager.SetState(PlayerAnimatorState.Run);
            MonoBehaviourSingleton<PlayerController>.Instance.MAnimatorManager.SetState(PlayerAnimatorState.Run);
        }
    }

    public void ChangePetInGame(int id)
    {
        ChangePet(id);

        // A zero local rotation overrides the 215° facing given on first load.
        PetList[id].transform.localEulerAngles = Vector3.zero;
  
        MonoBehaviourSingleton<PlayerController>.Instance.PlayerAndPetSkill.ChangePet(id - 1);
    }

    public void ChangeBackPetInGame()
    {
        // The try-on pet, if loaded, is turned back to the display facing before pets are
        // switched.
        if (PetList.ContainsKey(GameUIController.TryPet_Use))
        {
            PetList[GameUIController.TryPet_Use].transform.localEulerAngles = ShowAngle;
        }
        // A player who owns no pet only has the try-on pet hidden.
        if (PlayData.Pet_Use > 0)
            ChangePet(PlayData.Pet_Use);
        else
            HidePet();

        MonoBehaviourSingleton<PlayerController>.Instance.PlayerAndPetSkill.ChangeBackPet();
    }

    public void HidePlayer()
    {
        foreach (var item in PlayerList)
        {
            item.Value.SetActive(false);
        }
    }

    public void ClearPlayer()
    {
        
        // The chosen hero must already be in the dictionary, or this lookup throws.
        GameObject playerFirst = PlayerList[PlayData.Hero_Use];
        playerFirst.SetActive(true);
        MonoBehaviourSingleton<PlayerController>.Instance.SetUpModel(playerFirst);

        foreach (var item in PlayerList)
        {
            if (item.Key != PlayData.Hero_Use)
            {
                Destroy(item.Value);
            }
        }
        // Destroy does not change the dictionary, so it is cleared only after the loop has
        // finished enumerating it.
        PlayerList.Clear();
        PlayerList.Add(PlayData.Hero_Use, playerFirst);
        PlayerList[PlayData.Hero_Use].transform.localEulerAngles = Vector3.zero;
    }

    //-------------------pet-------------------

    public void SetUpPet(int id)
    {
        // An id of zero or less means no pet. Otherwise the prefab is loaded from Resources, for
        // example id 3 loads "Pets/Pet3".
        PetList = new Dictionary<int, GameObject>();
        if (id > 0)
        {
            GameObject pet = Instantiate(Resources.Load("Pets/Pet" + id)) as GameObject;
            PetList.Add(id, pet);
            PetList[id].transform.localEulerAngles = ShowAngle;
        }
    }

    public void ChangePet(int id)
    {
        // Uses the same show-or-create pattern as ChangePlayer.
        if (PetList.ContainsKey(id) && PetList[id].activeSelf)
        {
            return;
        }

        HidePet();

        if (PetList.ContainsKey(id))
        {
            PetList[id].SetActive(true);
        }
        else
        {
            GameObject pet = Instantiate(Resources.Load("Pets/Pet" + id)) as GameObject;
            PetList.Add(id, pet);
            PetList[id].transform.localEulerAngles = ShowAngle_Pet;
        }

    }

    public void HidePet()
    {
        foreach (var item in PetList)
        {
            item.Value.SetActive(false);
        }
    }

    public void ClearPet()
    {
        // When Pet_Use is zero or less, every pet is destroyed and the dictionary stays empty.
        GameObject pet = null;
        if (PlayData.Pet_Use > 0)
        {
            pet = PetList[PlayData.Pet_Use];
            pet.SetActive(true);
        }
        foreach (var item in PetList)
        {
            if (item.Key != PlayData.Pet_Use)
            {
                Destroy(item.Value);
            }
        }
        PetList.Clear();
        if (PlayData.Pet_Use > 0)
        {
            PetList.Add(PlayData.Pet_Use, pet);
            PetList[PlayData.Pet_Use].transform.localEulerAngles = ShowAngle;
        }
    }

    //-----------end
    public void ShowEnd(bool win)
    {
        // The player is moved 1000 units to the left for the result screen.
        MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.position = Vector3.left * 1000;
        if (PlayData.Pet_Use > 0 && PetList[PlayData.Pet_Use] != null)
        {
            // The pet is placed one unit along each axis from GetPlayerPosition and faces forward
            // in local space.
            PetList[PlayData.Pet_Use].transform.position = MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition() + Vector3.one;
            PetList[PlayData.Pet_Use].transform.localEulerAngles = Vector3.zero;
        }
        MonoBehaviourSingleton<PlayerController>.Instance.SetState(win ? PlayerStates.Win : PlayerStates.Faild);

    }

    /// <summary>
    /// Reads the data.
    /// </summary>
    void ReadData()
    {
        // The stored int is cast to the enum; only Level mode builds a LevelMission.
        this.GameMode = (RGameMode)PlayData.gameMode;

        if (this.GameMode == RGameMode.Level)
        {
            LevelMission levelMission = new LevelMission();

            levelMission.InitMission(PlayData.Level_Use);

            MonoBehaviourSingleton<LevelManager>.Instance.SetLevelMission(levelMission);
        }
    }


    void OnGamePause()
    {
        if (OnGamePauseEvent != null)
        {
            OnGamePauseEvent();
        }

        IsGamePaused = true;
        // A time scale of zero stops everything driven by Time.deltaTime, such as the flying
        // enemy's lerp.
        Time.timeScale = 0;

        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(false);
    }

    void OnGameResume()
    {
        if (OnGameResumeEvent != null)
        {
            OnGameResumeEvent();
        }

        IsGamePaused = false;
        Time.timeScale = 1f;

        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(true);
        // This overwrites GameResume with GamePlay so IsPlaying is true again. OnGamePlay is not
        // run, so player and camera states are left as they were.
        CurrentState = GameState.GamePlay;
    }


    void OnGameOver()
    {
        if (OnGameOverEvent != null)
        {
            OnGameOverEvent();
        }

        // The sound is looked up by the name "Faild".
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Faild");

        MonoBehaviourSingleton<GameUIController>.Instance.ShowPaySurvivalUI();
        MonoBehaviourSingleton<PlayerCamera>.Instance.enabled = false;

        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(false);
    }

    void OnGameRevive()
    {
        if (OnGameReviveEvent != null)
        {
            OnGameReviveEvent();
        }

        // The state is forced to GamePlay without running OnGamePlay.
        CurrentState = GameState.GamePlay;

        Ace_IngameUiControl.IsGameEnd = false;
        MonoBehaviourSingleton<InputManager>.Instance.EnableInput = true;
        // Input, the player, the curve and the camera are all turned back on together.
        MonoBehaviourSingleton<PlayerController>.Instance.RevivePlayer();
        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(true);

        MonoBehaviourSingleton<PlayerCamera>.Instance.enabled = true;
    }

    void OnGameTutorial()
    {
        if (OnGameTutorialEvent != null)
        {
            OnGameTutorialEvent();
        }
    }

    #region Interface
    public void SetState(GameState state)
    {
        // The previous state is saved before it is overwritten, even when the new state has no
        // case below.
        _lastGameState = CurrentState;
        CurrentState = state;

        switch (state)
        {
            case GameState.GamePlay:
                OnGamePlay();
                break;

            case GameState.GamePasue:
                OnGamePause();
                break;

            case GameState.GameOver:
                OnGameOver();
                break;

            case GameState.GameStart:
                OnGameStart();
                break;

            case GameState.GameIdle:
                OnGameIdle();
                break;

            case GameState.GameResume:
                OnGameResume();
                break;

            case GameState.GameRevive:
                OnGameRevive();
                break;

            case GameState.LevelComplete:
                OnLevelComplete();
                break;

            case GameState.LevelFailed:
                OnLevelFailed();
                break;

            case GameState.GameTutorial:
                OnGameTutorial();
                break;
        }
    }

    void OnLevelFailed()
    {
        if (OnLevelFailedEvent != null)
        {
            OnLevelFailedEvent();
        }
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Faild");

        // Uses the same steps as OnGameOver, but raises the level-failed event.
        MonoBehaviourSingleton<GameUIController>.Instance.ShowPaySurvivalUI();
        MonoBehaviourSingleton<PlayerCamera>.Instance.enabled = false;

        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(false);
    }

    void OnLevelComplete()
    {
        if (OnLevelCompleteEvent != null)
        {
            OnLevelCompleteEvent();
        }
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Win");

        MonoBehaviourSingleton<PlayerController>.Instance.SetState(PlayerStates.Idle);

        // Any boxes held lead to the box UI first; otherwise the success UI is shown directly.
        if (SingletonObject<PlayerDataManager>.Instance.GetBoxCount() > 0)
        {
            MonoBehaviourSingleton<GameUIController>.Instance.ShowUIBox();
        }
        else
        {
            MonoBehaviourSingleton<GameUIController>.Instance.ShowSuccessUI();
        }

        MonoBehaviourSingleton<PlayerCamera>.Instance.enabled = false;

        MonoBehaviourSingleton<SuperManager>.Instance.CurverSetterIns.SetCurverEnable(false);

        MonoBehaviourSingleton<LevelManager>.Instance.EndLevel();
    }

    public void EndTutorial()
    {
        // Calling this re-enters the saved state and runs its handler again, which records the
        // tutorial as the new previous state.
        SetState(_lastGameState);
    }

    #endregion
}
