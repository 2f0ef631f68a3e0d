/*
 * Runs the countdown pop-up for trying a hero or pet during a run. ShowTryUseStart counts down
 * from 5 and then applies the trial hero or pet. ShowTryUseEnd counts down from 3 and then pauses
 * the game and opens the hero or pet purchase UI. Both counters tick once a second through
 * InvokeRepeating, but only during active play with the player alive. Either counter closes the
 * pop-up at once if UIControl.ISGameUI turns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITryUse : MonoBehaviourSingleton<UITryUse> {
    /// <summary>
    /// Holds the value shown in timeNum. Each method that starts a countdown sets it to 5 or 3
    /// first.
    /// </summary>
    int StartTime = 5;
    /// <summary>
    /// Public and static, so it is shared by all instances. It is set when a countdown starts and
    /// cleared when one finishes or aborts.
    /// </summary>
    public static bool Show_Try = false;
    /// <summary>
    /// 1-based ids copied from GameUIController in ShowTryUseStart. Array lookups and data reads
    /// subtract 1.
    /// </summary>
    int Try_Hero_Use,Try_Pet_Use;
    Text _time;


    public void ShowTryUseStart()
    {
        Show_Try = true;
        if (GameUIController.tryType.Equals(TryType.Hero))
        {
            Try_Hero_Use = GameUIController.TryHero_Use;
            transform.Find("heroName").gameObject.SetActive(true);
            transform.Find("petName").gameObject.SetActive(false);
            // Name sprites come from the ResourseImage prefab loaded from Resources; hero id n
            // uses PlayerName_Pay[n - 1].
            transform.Find("heroName").GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").GetComponent<ResourseImage>().PlayerName_Pay[Try_Hero_Use-1];
        }
        else
        {
            Try_Pet_Use = GameUIController.TryPet_Use;
            transform.Find("heroName").gameObject.SetActive(false);
            transform.Find("petName").gameObject.SetActive(true);
            transform.Find("petName").GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").GetComponent<ResourseImage>().PetName_Pay[Try_Pet_Use - 1];
        }
        StartTime = 5;
        _time = transform.Find("timeNum").GetComponent<Text>();
        _time.text = StartTime.ToString();
        // The first tick after 0.1 s already decrements, so 5 reaches 0 after five counted ticks,
        // about 4.1 s of active play.
        InvokeRepeating("UpdateStartTime", 0.1f, 1f);
    }

    public void ShowTryUseEnd(){
        Show_Try = true;
        StartTime = 3;
        _time = transform.Find("timeNum").GetComponent<Text>();
        _time.text = StartTime.ToString();
        InvokeRepeating("UpdateEndTime", 0.1f, 1f);
    }


    void UpdateEndTime()
    {
        if (UIControl.ISGameUI)
        {
            // Ticks are skipped rather than cancelled while the level is complete, failed, paused
            // or over, or the player is dead. The count resumes where it stopped.
            if (!MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.LevelComplete) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.LevelFailed) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.GamePasue) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.GameOver) && MonoBehaviourSingleton<PlayerController>.Instance.IsAlive())
            {
                StartTime--;
                if (StartTime <= 0)
                {
                    StartTime = 5;
                    _time.text = StartTime.ToString();
                    CancelInvoke("UpdateEndTime");
                    this.gameObject.SetActive(false);
                    if (!MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.LevelComplete) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.LevelFailed) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.GamePasue) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.GameOver) && MonoBehaviourSingleton<PlayerController>.Instance.IsAlive())
                    {
                        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GamePasue);
                        MonoBehaviourSingleton<GameUIController>.Instance.ShowPayHeroPet();
                    }
                    Show_Try = false;
                    // Hidden first, then destroyed 0.3 s later by CloseUI.
                    Invoke("CloseUI", 0.3f);
                }
                _time.text = StartTime.ToString();
            }
        }
        else
        {
            // Leaving the game UI aborts the countdown without pausing the game or showing any
            // purchase UI.
            Show_Try = false;
            CancelInvoke("UpdateEndTime");
            this.gameObject.SetActive(false);
            Invoke("CloseUI", 0.3f);
        }
    } 

    void UpdateStartTime(){
		if(UIControl.ISGameUI){
	        if (!MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.LevelComplete) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.LevelFailed) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.GamePasue) && !MonoBehaviourSingleton<GameController>.Instance.CurrentState.Equals(GameState.GameOver) && MonoBehaviourSingleton<PlayerController>.Instance.IsAlive())
	        {
	            StartTime--;
	            if (StartTime <= 0)
	            {
	                // Stops the repeating tick before applying the trial, so ShowHeroTry or
	                // ShowPetTry runs only once.
	                CancelInvoke("UpdateStartTime");
	                StartTime = 5;
	                _time.text = StartTime.ToString();
	                if (GameUIController.tryType.Equals(TryType.Hero))
	                {
	                    ShowHeroTry();
	                }
	                else
	                {
	                    ShowPetTry();
	                }
	                this.gameObject.SetActive(false);
	                // Until tutorial step 2 is done, destruction waits 5 s. This leaves time for
	                // the ShowTearcher call that ShowHeroTry schedules at 3 s, which destroying
	                // the object earlier would cancel.
	                if (!PlayData.TearcherStep[2])
	                {
	                    Invoke("CloseUI", 5f);
	                }
	                else
	                {
	                    Invoke("CloseUI", 0.3f);
	                }

	                Show_Try = false;
	            }
	            _time.text = StartTime.ToString();

	        }
		}else{
			// Same abort path as in UpdateEndTime; no trial is applied.
			Show_Try = false;
	        CancelInvoke("UpdateStartTime");
	        this.gameObject.SetActive(false);
	        Invoke("CloseUI", 0.3f);
		}
    }

    void ShowHeroTry()
    {
        // Loads the trial hero's data by its 0-based index before ChangePlayerInGame swaps the
        // in-game player.
        SingletonObject<PlayerDataManager>.Instance.ReadData(Try_Hero_Use - 1);
        MonoBehaviourSingleton<GameUIController>.Instance.ShowSkillButton(false);
        MonoBehaviourSingleton<GameUIController>.Instance.OpenSkillClick(false);
        MonoBehaviourSingleton<GameController>.Instance.ChangePlayerInGame(Try_Hero_Use);
        // The revive particle is placed at the player position offset by +5 on z; the pet version
        // also adds 1 on x.
        MonoBehaviourSingleton<ParticleManager>.Instance.PlayReviveParticle(MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition() + new Vector3(0, 0f, 5f));
        MonoBehaviourSingleton<GameUIController>.Instance.CheckTrySkillButton();
        MonoBehaviourSingleton<GameUIController>.Instance.CheckTryEnd(12);

        // During the tutorial, the pause and skill buttons stay hidden and ShowTearcher runs 3 s
        // later.
        if (!PlayData.TearcherStep[2])
        {
            MonoBehaviourSingleton<GameUIController>.Instance.PauseButton.gameObject.SetActive(false);
            MonoBehaviourSingleton<GameUIController>.Instance.ShowSkillButton(false);
            MonoBehaviourSingleton<GameUIController>.Instance.OpenSkillClick(false);
            Invoke("ShowTearcher" , 3f);
        }   
    }

    void ShowPetTry()
    {
        // Pet data is read with the current hero's index, not a trial hero's.
        SingletonObject<PlayerDataManager>.Instance.ReadPetData(PlayData.Hero_Use - 1, Try_Pet_Use - 1);
        MonoBehaviourSingleton<GameController>.Instance.ChangePetInGame(Try_Pet_Use);
        MonoBehaviourSingleton<ParticleManager>.Instance.PlayReviveParticle(MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition() + new Vector3(1, 0f, 5f));
        MonoBehaviourSingleton<GameUIController>.Instance.CheckTryEnd(12);
    }

    /// <summary>
    /// Relies on Try_Hero_Use still holding the id set in ShowTryUseStart. It switches skills to
    /// that hero, opens tutorial step_3_1 with ClickDoSkill as its callback, and pauses the game.
    /// </summary>
    void ShowTearcher(){
        MonoBehaviourSingleton<PlayerController>.Instance.PlayerAndPetSkill.ChangePlayer(Try_Hero_Use - 1);
        MonoBehaviourSingleton<UITutorialManager>.Instance.LoadTutorial("step_3_1", MonoBehaviourSingleton<GameUIController>.Instance.ClickDoSkill);
        MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GamePasue);
    }


    /// <summary>
    /// Called by Invoke once a countdown ends; destroying the object also ends any Invoke still
    /// pending on it.
    /// </summary>
    public void CloseUI()
    {
        GameObject.Destroy(this.gameObject);
    }
}
