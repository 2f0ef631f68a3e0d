/*
 * Drives the in-game HUD and the panels that open during a run. It toggles the HUD canvases, the
 * life icons, the coin and score texts, the hero skill button and the three tool buttons (super
 * shield, shield, magnet). It also offers and reverts timed hero or pet trials, opens pay and
 * end-of-run panels, and plays a white-screen flash. InitGameUI must run first: ShowGameUI caches
 * the root transform and end camera, and initUISourse caches the child transforms and raycaster
 * that most other methods use. Much of the state is static, so other classes can read the life
 * values, trial choice and tool flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameUIController : MonoBehaviourSingleton<GameUIController> {

    /// <summary>
    /// Tool kinds a buy panel can be opened for. BuyTool maps each to a PlayData.ToolID, and the
    /// ShowTool* methods map them to tool-button children 0, 1 and 2.
    /// </summary>
    public enum UseToolID
    {
        SuperShield,Shield,Magent
    }

    /// <summary>
    /// Parent of the life icons; ShowLifeUI tints its first Life children white and the rest black.
    /// </summary>
    public Transform LifeShow;

    /// <summary>
    /// Current and starting life, static so other classes can read them; initData sets both from
    /// the selected hero's HeroLife entry.
    /// </summary>
    public static int Life=0;
    public static int MaxLife=0;

    public Transform UIParent;

    public  Text CoinNum;
    public Text ScoreNum;

    /// <summary>
    /// Full-screen image under GameDataUI used for the flash; it stays inactive except while a
    /// flash coroutine runs.
    /// </summary>
    private Image WhiteScreen;

    /// <summary>
    /// Raycaster on the GameUI canvas, cached in initUISourse; openClick and closeClick toggle it
    /// to block or allow every HUD click at once.
    /// </summary>
    private GraphicRaycaster click;

    private Transform gameUIControlTrans;
    private Transform gameUI;
    private Transform gameInfo;
    public Transform SkillButton;
    public Transform PauseButton;
    public Transform ToolButton;

    /// <summary>
    /// Sibling object named "Camera", looked up in ShowGameUI; ShowCamera needs that lookup to have
    /// run.
    /// </summary>
    private Transform EndCamera;

    /// <summary>
    /// 1-based hero and pet numbers chosen by CheckCanTry for the current trial offer.
    /// </summary>
    public static int  TryHero_Use;
    public static int TryPet_Use;

    /// <summary>
    /// Set by CheckCanTry; a hero trial takes priority, and the pet check only runs when no hero
    /// can be offered.
    /// </summary>
    public static bool CANTRYHEROUSE;
    public static bool CANTRYPET;
    /// <summary>
    /// Which trial is running; CheckTry_GameEnd reads it to decide whether the hero or the pet must
    /// be reverted.
    /// </summary>
    public static TryType tryType = TryType.None;

    public static bool GameBuyButton;
    //-道具:无敌盾-
    public UseToolID useTool;
    /// <summary>
    /// Indexes into PlayData.ToolNum, assigned in ShowToolButton; they don't match the button order
    /// (super shield 2, shield 5, magnet 0).
    /// </summary>
    private int SuperShieldID;
    private int ShieldID;
    private int MagnetID;

    /// <summary>
    /// Per-run flags that block re-using a tool while its effect is active; ShowToolButton resets
    /// all four at run start.
    /// </summary>
    public static bool SuperShiled_Use=false;
    public static bool Shield_Use = false;
    public static bool Magent_Use = false;
    /// <summary>
    /// Shield_End is only cleared here, when the shield starts, and must be set true elsewhere
    /// before ShowShield_CD frees the shield button again.
    /// </summary>
    public static bool Shield_End = true;
    /// <summary>
    /// The new keyword hides the base Awake, so base.Awake is called explicitly to keep the
    /// singleton's own start-up.
    /// </summary>
    public new void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Subscribes the giant tip only if it has not been taught; ShowGiantTip unsubscribes itself,
    /// so it appears at most once per subscription.
    /// </summary>
    void Start()
    {
        if (!PlayData.TearchGiant)
        {
            PlayerController.Instance.OnGiantEvent += ShowGiantTip;
        }
    }
   
    /// <summary>
    /// EndCamera is null until ShowGameUI has run at least once.
    /// </summary>
    public void ShowCamera(bool show)
    {
        EndCamera.gameObject.SetActive(show);
    }

    /// <summary>
    /// 游戏UI
    /// </summary>
    public void ShowGameUI(bool show)
    {
        // Every direct child must carry a Canvas, or GetComponent returns null and the loop
        // throws.
        gameUIControlTrans = this.transform;
        for (int i = 0; i <gameUIControlTrans.childCount; i++)
        {
            gameUIControlTrans.GetChild(i).GetComponent<Canvas>().enabled = show;
        }

        // The end camera is hidden on both show and hide; only the end-of-run panels turn it back
        // on.
        EndCamera = gameUIControlTrans.parent.Find("Camera");

        ShowCamera(false);
        if (show)
        {
            UIMission.Instance.initMissionUI();
        }
        
    }

    /// <summary>
    /// The order below matters: ShowGameUI caches gameUIControlTrans, which CheckUI and
    /// initUISourse need, and initUISourse caches the raycaster that closeClick disables.
    /// </summary>
    public void InitGameUI()
    { 
        ShowGameUI(true);

        // On level 1, before tutorial step 0 and the CG tutorial, the first two HUD canvases are
        // hidden so the tutorial owns the screen.
        if (!PlayData.TearcherStep[0] && PlayData.Level_Use == 1 && !PlayData.CGTearch)
        {
            CheckUI(false);
        }
        initUISourse();
        closeClick();
        initData();
        CheckGameInFo();
        UIToolBuff.Instance.initBuffUI();
        tryType = TryType.None;
        // tryType is reset first, so it stays None when neither a hero nor a pet can be offered.
        CheckCanTry();
        if (CANTRYHEROUSE)
        {
            tryType = TryType.Hero;

            // A hero trial is only scheduled when PlayData.Tearcher is set. It opens after 8 s in
            // level mode while tutorial step 2 is open, and after 10 s in every other case; a pet
            // trial always waits 10 s.
            if (PlayData.Tearcher)
            {
                if (PlayData.gameMode.Equals(PlayData.GameMode.LevelMode))
                {
                    if (!PlayData.TearcherStep[2])
                    {
                        Invoke("ShowTryUIStart", 8.0f);
                    }
                    else
                    {
                        Invoke("ShowTryUIStart", 10.0f);
                    }
                }
                else
                {
                    Invoke("ShowTryUIStart", 10.0f);
                }
            }
        }
        else if (CANTRYPET)
        {
            tryType = TryType.Pet;
            Invoke("ShowTryUIStart", 10.0f);
        }
	}
    /// <summary>
    /// Runs from Invoke; if the game is not in the HUD or not playing or resumed at that moment,
    /// the offer is dropped rather than retried.
    /// </summary>
    void ShowTryUIStart()
    {
        if (UIControl.ISGameUI)
        {
            if (GameController.Instance.IsPlaying || GameController.Instance.CurrentState.Equals(GameState.GameResume))
            {
                GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_TryStart), UIParent);
                go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
                UITryUse.Instance.ShowTryUseStart();
            }
        }
    }

    /// <summary>
    /// PlayerSkill is indexed by hero number minus 2, so hero 2 uses entry 0 and hero 1 has no
    /// sprite; a TryHero_Use of 1 would give index -1.
    /// </summary>
    public void CheckTrySkillButton()
    {
        SkillButton.GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").GetComponent<ResourseImage>().PlayerSkill[TryHero_Use-2];
    }

    public void CheckTryEnd(float time)
    {
        Invoke("ShowTryUIEnd", time);
    }
    
    /// <summary>
    /// Re-rolls the trial choice and schedules the offer after the given delay; used in non-level
    /// modes after a trial item is bought.
    /// </summary>
    public void CheckTryStart_EndLess(float time)
    {
        CheckCanTry();
        if (CANTRYHEROUSE)
        {
            tryType = TryType.Hero;
            Invoke("ShowTryUIStart", time);
        }
        else if (CANTRYPET)
        {
            tryType = TryType.Pet;
            Invoke("ShowTryUIStart", time);
        }
    }

    /// <summary>
    /// Unlike the start offer, the end panel is retried every second until the game is playing or
    /// resumed, so a pause only delays it.
    /// </summary>
    void ShowTryUIEnd()
    {
        if (GameController.Instance.IsPlaying || GameController.Instance.CurrentState.Equals(GameState.GameResume))
        {
            GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_TryEnd), UIParent);
            go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
            UITryUse.Instance.ShowTryUseEnd();
        }
        else
        {
            Invoke("ShowTryUIEnd", 1.0f);
        }
    }
    /// <summary>
    /// Restores the player's own hero after a trial. Heroes 1, 2, 4 and 8 get no skill button; the
    /// others show it but leave it unclickable until their skill is ready again.
    /// </summary>
    public void CheckHeroBackToTry()
    {
       if(PlayData.Hero_Use==1 || PlayData.Hero_Use==2 || PlayData.Hero_Use==4 || PlayData.Hero_Use ==8)
        {
           ShowSkillButton(false);
           OpenSkillClick(false);
        }
       else
       {
           ShowSkillButton(true);
           OpenSkillClick(false);
       }

       // Auto-revive is switched off unless the restored hero is hero 8.
       if (PlayData.Hero_Use !=8 && PlayerDataManager.Instance.IsActiveAutoRevive())
       {
           PlayerDataManager.Instance.DisActiveAutoRevive();
       }
       // Hero data is read by 0-based index, so hero number 1 reads entry 0.
       PlayerDataManager.Instance.ReadData(PlayData.Hero_Use - 1);
       GameController.Instance.ChangeBackPlayerInGame();
       CheckSkillButton();
    }

    /// <summary>
    /// Reloads the selected hero's data together with the owned pet (both converted to 0-based
    /// indexes) and swaps the pet back into the scene.
    /// </summary>
    public void CheckPetBacktoTry()
    {
        PlayerDataManager.Instance.ReadPetData(PlayData.Hero_Use - 1, PlayData.Pet_Use-1);
        GameController.Instance.ChangeBackPetInGame();
    }
    
    /// <summary>
    /// With NonePieceBuyUI set, the pay panel is built here and its buttons are routed to
    /// PayUIHeroPet; otherwise ServerData handles the purchase. tryType picks hero or pet; any
    /// value other than Hero is treated as a pet.
    /// </summary>
    public void ShowPayHeroPet()
    {
        // Every child of UI/Button gets the same click handler, which has to tell the buttons
        // apart by object.
        if (ServerData.NonePieceBuyUI)
        {
            GameObject PayUI = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.path_PayHeroPet), UIParent);
            Transform buttonTrans = PayUI.transform.Find("UI/Button");
            for (int i = 0; i < buttonTrans.childCount; i++)
            {
                Button button = buttonTrans.GetChild(i).GetComponent<Button>();
                EventTriggerListener.Get(button.gameObject).onClick = PayUIHeroPet.Instance.OnClick;
            }
            ServerData.Instance.CheckButton_Get(buttonTrans);
            if (tryType.Equals(TryType.Hero))
            {
                PayUIHeroPet.Instance.ShowPayHero(TryHero_Use);
            }
            else
            {
                PayUIHeroPet.Instance.ShowPayPet(TryPet_Use);
            }
        }
        else
        {
            if (tryType.Equals(TryType.Hero))
            {
                ServerData.Instance.CheckNonePieceBuy_Hero(TryHero_Use);
            }
            else
            {
                ServerData.Instance.CheckNonePieceBuy_Pet(TryPet_Use);
            }
        }
    }

    /// <summary>
    /// 英雄解锁成功
    /// </summary>
    public void PayHeroLock()
    {
        // Unlocks the trial hero at level 1, selects it and resumes the run; outside level mode a
        // new trial offer is scheduled after PlayData.EneLessTryTime.
        PlayData.UpdateHeroLevel(TryHero_Use, 1);
        PlayData.UpdateHeroUse(TryHero_Use);
        GameController.Instance.SetState(GameState.GameResume);
        if (!PlayData.gameMode.Equals(PlayData.GameMode.LevelMode))
        {
            CheckTryStart_EndLess(PlayData.EneLessTryTime);
        }
    }

    /// <summary>
    /// 战宠解锁成功
    /// </summary>
    public void PayPetLock()
    {
        // Same flow as PayHeroLock for the trial pet.
        PlayData.UpdatePetLockLevel(TryPet_Use, 1);
        PlayData.UpdatePetUse(TryPet_Use);
        GameController.Instance.SetState(GameState.GameResume);
        if (!PlayData.gameMode.Equals(PlayData.GameMode.LevelMode))
        {
            CheckTryStart_EndLess(PlayData.EneLessTryTime);

        }
    }

    /// <summary>
    /// Chooses the next trial, storing the result in the static CANTRY* flags and Try*_Use numbers.
    /// </summary>
    public void CheckCanTry()
    {
        //-先判断是否有可解锁的英雄-
        int ownedCount = 0;
        // Heroes with level above 0 are counted as owned; index 3 (hero 4) is never counted and is
        // never offered.
        for (int i = 0; i < PlayData.HeroLevel.Length; i++)
        {
            if (i !=3 && PlayData.HeroLevel[i] > 0)
            {
                ownedCount++;
            }
        }
        // Example: heroes 1, 2, 3, 5, 6 and 7 owned gives a count of 6, so a trial is offered and
        // the loop below can only settle on hero 8.
        if (ownedCount < 7)
        {
            // Random.Range with ints excludes the upper bound: the first draw gives 2 to 8, the
            // retries 1 to 8.
            int tryHero = Random.Range(2, 9);
            // Re-draws until it hits a hero numbered other than 4 whose level is 0; it can only
            // stop when such a hero exists.
            while (PlayData.HeroLevel[tryHero - 1] > 0 || tryHero == 4)
            {
                tryHero = Random.Range(1, 9);
            }
            TryHero_Use = tryHero;
            // While tutorial step 2 is open and hero 5 (HeroLevel[4]) is still locked, hero 5 is
            // forced as the trial.
            if (!PlayData.TearcherStep[2] && PlayData.HeroLevel[4] < 1)
            {
                TryHero_Use = 5;
            }
            CANTRYHEROUSE = true;
        }
        else
        {
            // CANTRYPET is only assigned in this branch, so it keeps its old value when a hero
            // trial is chosen; callers check CANTRYHEROUSE first.
            CANTRYHEROUSE = false;

            //-判断是否有可以解锁的战宠-
            ownedCount = 0;
            // Index 0 is not counted as an owned pet, and the draw below only picks pet 2 or 3.
            for (int i = 0; i < PlayData.PetLockLevel.Length; i++)
            {
                if (i !=0 && PlayData.PetLockLevel[i] > 0)
                {
                    ownedCount++;
                }
            }
            // Example: PetLockLevel of {1, 1, 0} counts one owned pet, so the loop settles on pet
            // 3.
            if (ownedCount < 2)
            {
                int tryPet = Random.Range(2, 4);
                while (PlayData.PetLockLevel[tryPet - 1] > 0)
                {
                    tryPet = Random.Range(2, 4);
                }
                TryPet_Use = tryPet;
                CANTRYPET = true;
            }
            else
            {
                CANTRYPET = false;
            }
        }
    }

    /// <summary>
    /// Caches the HUD transforms by hierarchy path, so renaming GameUI, GameDataUI or their
    /// children breaks these lookups.
    /// </summary>
    void initUISourse()
    {
        gameUI = gameUIControlTrans.Find("GameUI");
        gameInfo = gameUIControlTrans.Find("GameDataUI");
        ToolButton = gameUI.Find("ToolButton");
        SkillButton= gameUI.Find("SkillButton/Skill_1");
        PauseButton = gameUI.Find("PauseButton");
        // The pause button ignores clicks for the first 4 seconds of a run, until OpenPauseClick
        // runs.
        PauseButton.GetComponent<Image>().raycastTarget = false;
        Invoke("OpenPauseClick", 4.0f);
        // The skill button starts hidden and unclickable; CheckSkillButton only swaps its sprite.
        ShowSkillButton(false);
        OpenSkillClick(false);
        CheckSkillButton();
        ShowToolButton();
        click = gameUI.GetComponent<GraphicRaycaster>();
        // Mission progress is shown in every mode except endless.
        gameUI.Find("MissionProgress").gameObject.SetActive(!PlayData.gameMode.Equals(PlayData.GameMode.EndlessMode));
        WhiteScreen = gameInfo.Find("WhiteScreen").GetComponent<Image>();
        WhiteScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hero 1 keeps the prefab's default sprite; from hero 2 up the sprite comes from
    /// PlayerSkill[hero − 2].
    /// </summary>
    void CheckSkillButton()
    {
        if (PlayData.Hero_Use > 1)
        {
            SkillButton.GetComponent<Image>().sprite = Resources.Load<GameObject>("UI/ResourseImage").GetComponent<ResourseImage>().PlayerSkill[PlayData.Hero_Use-2];
        }
    }

    /// <summary>
    /// 引导开关界面
    /// </summary>
    /// <param name="show"></param>
    public void CheckUI(bool show)
    {
        // Only the first two children of the HUD root are toggled, which are the canvases that
        // ShowGameUI enables.
        for (int i = 0; i < 2; i++)
        {
            gameUIControlTrans.GetChild(i).GetComponent<Canvas>().enabled = show;
        }
    }

    void OpenPauseClick()
    {
        PauseButton.GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// 开关技能按钮
    /// </summary>
    /// <param name="show"></param>
    public void ShowSkillButton(bool show)
    {
        // Resets the "cd" overlay to full (1) whenever the button is shown or hidden;
        // CheckSkillCdTime lowers it as the cooldown runs.
        SkillButton.gameObject.SetActive(show);
        SkillButton.transform.Find("cd").GetComponent<Image>().fillAmount = 1.0f;
    }

    /// <summary>
    /// CD时间
    /// </summary>
    /// <param name="value"></param>
    public void CheckSkillCdTime(float value)
    {
        // fillAmount runs from 0 (empty) to 1 (fully covered).
        SkillButton.transform.Find("cd").GetComponent<Image>().fillAmount = value;
    }

    /// <summary>
    /// 开关技能的点击
    /// </summary>
    /// <param name="open"></param>
    public void OpenSkillClick(bool open)
    {
        // Toggles raycastTarget rather than Button.interactable, so the button keeps its look
        // while clicks pass through it.
        SkillButton.GetComponent<Image>().raycastTarget = open;
    }
    
    /// <summary>
    /// Shows the coin and score already kept in PlayData, so values added before the HUD opened
    /// appear at once.
    /// </summary>
    void CheckGameInFo()
    {
        CoinNum.text = PlayData.addCoin.ToString();
        ScoreNum.text = PlayData.addScore.ToString();
    }

    /// <summary>
    /// 刷新金币显示
    /// </summary>
    /// <param name="coins"></param>
    public void UpdateCoinText(int coins)
    {
        // Writes both the text and PlayData.addCoin, keeping them in step for the next
        // CheckGameInFo.
        CoinNum.text = coins.ToString();
        PlayData.addCoin = coins;
    }

    /// <summary>
    /// 刷新分数显示
    /// </summary>
    /// <param name="score"></param>
    public void UpdateScoreText(int score)
    {
        ScoreNum.text = "" + score;
        PlayData.addScore = score;
    }

    /// <summary>
    /// 刷新生命值
    /// </summary>
    /// <param name="life"></param>
    public void UpdateLife(int life)
    {
        // Life is not clamped; values above the number of icons light every icon, and 0 or less
        // hides the row.
        Life = life;
        ShowLifeUI();
    }

    private void initData()
    {
        // HeroLife is indexed by hero number minus 1.
        MaxLife = PlayData.HeroLife[PlayData.Hero_Use - 1];

        Life =MaxLife;
        ShowLifeUI();
    }

    /// <summary>
    /// Example: Life 3 with 5 icons tints icons 0 to 2 white and icons 3 and 4 black.
    /// </summary>
    private void ShowLifeUI()
    {
        if (Life > 0)
        {
            if (!LifeShow.gameObject.activeInHierarchy)
            {
                LifeShow.gameObject.SetActive(true);
            }

            for (int i = 0; i < LifeShow.childCount; i++)
            {
                Image image = LifeShow.GetChild(i).GetComponent<Image>();
                if (i < Life)
                {
                    image.color = Color.white;
                }
                else
                {
                    image.color = Color.black;
                }
            }
        }
        else
        {
            LifeShow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fires the hero skill from the skill button, then locks the button and refills its cooldown
    /// overlay.
    /// </summary>
    public void ClickDoSkill()
    {
        // The first skill use while tutorial step 2 is open completes that step: the pause button
        // returns, the tutorial overlay is cleared and the run resumes.
        if (!PlayData.TearcherStep[2])
        {
            GameUIController.Instance.PauseButton.gameObject.SetActive(true);
            PlayData.UpdateTearcherStep(2);
            UITutorialManager.Instance.Clear();
            GameController.Instance.SetState(GameState.GameResume);
        }
        PlayerController.Instance.PlayerAndPetSkill.DoPlayerSkill();
        OpenSkillClick(false);
        ShowSkillButton(true);
    }


    /// <summary>
    /// Adds 3 of the tool stored in useTool; the count on the button is refreshed separately by
    /// RefreshToolNum.
    /// </summary>
    public void BuyTool()
    {
        switch (useTool)
        {
            case UseToolID.SuperShield:
                PlayData.UpdateToolNum(PlayData.ToolID.SuperShield, 3);
                break;
            case UseToolID.Shield:
                PlayData.UpdateToolNum(PlayData.ToolID.Shield, 3);
                break;
            case UseToolID.Magent:
                PlayData.UpdateToolNum(PlayData.ToolID.Magnet, 3);
                break;
        }
    }

    /// <summary>
    /// Every HUD button is routed here and told apart by GameObject name, so the names in the scene
    /// must match these cases exactly.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        SoundController.Instance.PlaySoundFromName("Click");
        switch (obj.name)
        {
            case "PauseButton":
                GameController.Instance.SetState(GameState.GamePasue);
                ShowPauseUI();
                break;
            case "Skill_1":
                ClickDoSkill();
                break;
            case "Button_1":
                //超级护盾
                if (PlayData.ToolNum[SuperShieldID] <= 0)
                {
                    // With none left, the payment tip is shown and ShowToolBuy pauses the run and
                    // opens the buy panel.
                    PayControl.jaro.Call("TipPay", "道具已用完");
                    ShowToolBuy(UseToolID.SuperShield, PAYUIID.PaySuperShieldUse);
                }
                else if (!SuperShiled_Use)
                {
                    // The use flag is set before the effect starts, so a second click during the
                    // effect does nothing; the CD overlay is filled to 1.
                    SuperShiled_Use = true;
                    CheckClick(obj, false, 1.0f);
                    PlayerController.Instance.PlaySuperSprint();
                    PlayData.UpdateToolNum(PlayData.ToolID.SuperShield, -1);
                    ShowToolSuperShield();
                }
                break;
            case "Button_2":
                //护盾
                if (PlayData.ToolNum[ShieldID] <= 0)
                {
                    PayControl.jaro.Call("TipPay", "道具已用完");
                    ShowToolBuy(UseToolID.Shield, PAYUIID.PayShieldUse);
                }
                else if (Shield_End && !Shield_Use)
                {
                    // The shield needs both flags: Shield_Use blocks re-use while its cooldown
                    // drains, and Shield_End blocks it until the effect is reported over.
                    Shield_End = false;
                    Shield_Use = true;
                    CheckClick(obj, false, 1.0f);
                    PlayerController.Instance.PlayShield();
                    PlayData.UpdateToolNum(PlayData.ToolID.Shield, -1);
                    ShowToolShield();
                }
                break;
            case "Button_3":
                //磁铁
                if (PlayData.ToolNum[MagnetID] <= 0)
                {
                    PayControl.jaro.Call("TipPay", "道具已用完");
                    ShowToolBuy(UseToolID.Magent, PAYUIID.PayMagentUse);
                }
                else if (!Magent_Use)
                {
                    Magent_Use = true;
                    CheckClick(obj, false, 1.0f);
                    PlayerController.Instance.PlayMagnet();
                    PlayData.UpdateToolNum(PlayData.ToolID.Magnet, -1);
                    ShowToolMagent();
                }
                break;
            default:
                Debug.Log(" UKonw Click Button ");
                break;
        }
    }

    #region 道具

    /// <summary>
    /// Resets the tool flags and counts at run start and leaves every tool button unclickable with
    /// an empty CD overlay until EndTool_CD frees it.
    /// </summary>
    private void ShowToolButton()
    {
        Shield_End = true;
        SuperShiled_Use = false;
        Shield_Use = false;
        Magent_Use = false;

        // Maps each tool to its slot in PlayData.ToolNum; these must be set before the ShowTool*
        // calls below read them.
        SuperShieldID = 2;
        ShieldID = 5;
        MagnetID = 0;
        ShowToolSuperShield();
        ShowToolShield();
        ShowToolMagent();
        initToolCd(false);
    }

    /// <summary>
    /// 控制CD
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="OpenClick">点击关闭</param>
    /// <param name="value">cd</param>
    private void CheckClick(GameObject obj, bool OpenClick, float value)
    {
        // Sets the fill of the button's own "CD" child image.
        obj.transform.Find("CD").GetComponent<Image>().fillAmount = value;
    }

    /// <summary>
    /// 道具CD结束
    /// </summary>
    /// <param name="ID"></param>
    public void EndTool_CD(int ID)
    {
        // ID is the child index under ToolButton: 0 super shield, 1 shield, 2 magnet.
        ToolButton.GetChild(ID).GetComponent<Button>().interactable = true;
        ToolButton.GetChild(ID).Find("CD").GetComponent<Image>().fillAmount =0;
    }
   
    /// <summary>
    /// 显示cd
    /// </summary>
    public void ShowSuperShield_CD(float value)
    {
        // Child 0 is the super shield and child 2 is the magnet; each takes a fill fraction from 0
        // to 1.
        ToolButton.GetChild(0).Find("CD").GetComponent<Image>().fillAmount = value;

    }
    public void ShowMagent_CD(float value)
    {
        ToolButton.GetChild(2).Find("CD").GetComponent<Image>().fillAmount = value;
    }
    /// <summary>
    /// Called every frame by Update while Shield_Use is set. It drains the overlay by 2 ×
    /// deltaTime, so a full fill empties in about 0.5 s (around 30 frames at 60 fps).
    /// </summary>
    public void ShowShield_CD()
    {
        Image cdImage = ToolButton.GetChild(1).Find("CD").GetComponent<Image>();
        // Once the fill reaches 0 it stays there, and the else branch keeps checking each frame
        // until Shield_End turns true; only then is the shield button freed.
        if (cdImage.fillAmount > 0)
        {
            cdImage.fillAmount -= Time.deltaTime * 2;
            if (cdImage.fillAmount <= 0)
            {
                cdImage.fillAmount = 0;
                if (Shield_End)
                {
                    Shield_Use = false;
                    EndTool_CD(1);
                }
            }
        }
        else
        {
            if (Shield_End)
            {
                Shield_Use = false;
                EndTool_CD(1);
            }
        }
       
    }

    /// <summary>
    /// Only the shield's cooldown is driven here; the super shield and magnet fills come from
    /// ShowSuperShield_CD and ShowMagent_CD.
    /// </summary>
    public void Update()
    {
        if (Shield_Use)
        {
            ShowShield_CD();
        }
    }

    /// <summary>
    /// Applies the same interactable state to every tool button and clears all their CD overlays.
    /// </summary>
    public void initToolCd(bool click)
    {
        for (int i = 0; i < ToolButton.childCount; i++)
        {
            ToolButton.GetChild(i).GetComponent<Button>().interactable = click;
            ToolButton.GetChild(i).Find("CD").GetComponent<Image>().fillAmount = 0.0f;
        }
    }

    /// <summary>
    /// Refreshes only the count of the tool last offered for sale, which is what BuyTool changed.
    /// </summary>
    public void RefreshToolNum()
    {
        switch (useTool)
        {
            case UseToolID.SuperShield:
                ShowToolSuperShield();
                break;
            case UseToolID.Shield:
                ShowToolShield();
                break;
            case UseToolID.Magent:
                ShowToolMagent();
                break;
        }
    }

    /// <summary>
    /// 超级护盾
    /// </summary>
    private void ShowToolSuperShield()
    {
        ToolButtonItem(ToolButton.GetChild(0), SuperShieldID);
    }

    private void ShowToolShield()
    {
        ToolButtonItem(ToolButton.GetChild(1), ShieldID);
    }

    private void ShowToolMagent()
    {
        ToolButtonItem(ToolButton.GetChild(2), MagnetID);
    }

    /// <summary>
    /// Shows the ToolNum entry for the given slot in the item's "Num" text.
    /// </summary>
    private void ToolButtonItem(Transform item, int ID)
    {
        item.Find("Num").GetComponent<Text>().text = PlayData.ToolNum[ID].ToString();
    }

    #endregion

    /// <summary>
    /// Button_1 starts a super sprint, Button_2 adds one life, and any other name doubles both the
    /// score and the coin rate.
    /// </summary>
    private void DoBuyButton(GameObject obj)
    {
        if (obj.name.Equals("Button_1"))
        {
            PlayerController.Instance.PlaySuperSprint();
        }
        else if (obj.name.Equals("Button_2"))
        {
            PlayerDataManager.Instance.AddPlayerLife(1, true);
        }
        else
        {
            PlayerDataManager.Instance.scoreRate = 2.0f;
            PlayerDataManager.Instance.coinRate = 2.0f;
        }
    }

    /// <summary>
    /// Enable or disable every click on the GameUI canvas through its raycaster.
    /// </summary>
    public void openClick()
    {
        click.enabled = true;
    }

    public void closeClick()
    {
        click.enabled = false;
    }


    /// <summary>
    /// 购买金币和钻石
    /// </summary>
    /// <param name="id"></param>
    public void ShowPayMoney(PAYUIID id)
    {
        // These ids always open the in-game panel; coin, diamond, coin-score and life purchases
        // open it only when NonePieceBuyUI is set, and otherwise go to ServerData.
        if (ServerData.NonePieceBuyUI || id.Equals(PAYUIID.PayUIGift1) || id.Equals(PAYUIID.PayUIGift2) || id.Equals(PAYUIID.PayUIGift3) || id.Equals(PAYUIID.PaySuperShiled) || id.Equals(PAYUIID.PayLifeAdd) || id.Equals(PAYUIID.PayDoubleScore))
        {
            // Ids not listed in the switch fall back to the coin panel path.
            string path = UISourse.path_PayCoin;
            switch (id)
            {
                case PAYUIID.PayUICoin:
                    path = UISourse.path_PayCoin;
                    break;
                case PAYUIID.PayUIDiamond:
                    path = UISourse.path_PayDiamond;
                    break;
                case PAYUIID.PayUIGift1:
                    path = UISourse.path_PayGift1;
                    break;
                case PAYUIID.PayUIGift2:
                    path = UISourse.path_PayGift2;
                    break;
                case PAYUIID.PayUIGift3:
                    path = UISourse.path_PayGift3;
                    break;
                case PAYUIID.PayCoinScore:
                    path = UISourse.path_PayCoinScore;
                    break;
                case PAYUIID.PayLife:
                    path = UISourse.path_PayLife;
                    break;
                case PAYUIID.PaySuperShiled:
                    path = UISourse.path_PaySuperShiled;
                    break;
                case PAYUIID.PayLifeAdd:
                    path = UISourse.path_PayLifeAdd;
                    break;
                case PAYUIID.PayDoubleScore:
                    path = UISourse.path_PayDoubleScore;
                    break;
            }
            // The panel is wired after ShowPayUI, and ServerData then adjusts the buttons under
            // UI/Button.
            GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(path), UIParent);
            go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
            PayUIMoney.Instance.ShowPayUI();

            Transform buttonTrans = go.transform.Find("UI/Button");
            for (int i = 0; i < buttonTrans.childCount; i++)
            {
                Button button = buttonTrans.GetChild(i).GetComponent<Button>();
                EventTriggerListener.Get(button.gameObject).onClick = PayUIMoney.Instance.OnClick;
            }
            ServerData.Instance.CheckButton_Get(buttonTrans);
        }
        else
        {
            ServerData.Instance.CheckNonePieceBuy_Money(id);
        }
    }
   
    /// <summary>
    /// Ends any trial: pending offer and end panels are cancelled so they can't open after the run,
    /// the trial hero or pet is reverted, and an open trial panel is closed.
    /// </summary>
    public void CheckTry_GameEnd()
    {
        CancelInvoke("ShowTryUIStart");
        CancelInvoke("ShowTryUIEnd");
        if (tryType.Equals(TryType.Hero))
        {
            CheckHeroBackToTry();
        }
        else if (tryType.Equals(TryType.Pet))
        {
            CheckPetBacktoTry();
        }
        if (UITryUse.Show_Try)
        {
            UITryUse.Show_Try = false;
            UITryUse.Instance.CloseUI();
        }
    }

    /// <summary>
    /// The quality, shake and music sliders report on pointer-up, so one change is sent per drag
    /// rather than per frame.
    /// </summary>
    private void ShowPauseUI()
    {
        GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_Pause), UIParent);
        go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
        UIPause.Instance.initPauseUI();
        EventTriggerListener.Get(go.transform.Find("UI/Quality").GetComponent<Slider>().gameObject).onUp = UIPause.Instance.OnClick;
        EventTriggerListener.Get(go.transform.Find("UI/ShakeSwitch").GetComponent<Slider>().gameObject).onUp = UIPause.Instance.OnClick;
        EventTriggerListener.Get(go.transform.Find("UI/Music").GetComponent<Slider>().gameObject).onUp = UIPause.Instance.OnClick;
    }

    /// <summary>
    /// Reverts any trial before opening the box panel and showing the end camera.
    /// </summary>
    public void ShowUIBox()
    {
        CheckTry_GameEnd();
        GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_UIBox), UIParent);
        ShowCamera(true);      
    }

    public void ShowGameReady()
    {
        GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_GameReady), UIParent);
        go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
    }

    /// <summary>
    /// A used-up tool offers itself for sale: the run pauses until the panel closes.
    /// </summary>
    private void ShowToolBuy(UseToolID tool, PAYUIID ID)
    {
        useTool = tool;
        GameController.Instance.SetState(GameState.GamePasue);
        ShowToolBuy(ID);
    }

    /// <summary>
    /// Opens the tool buy panel only when NonePieceBuyUI is set; otherwise ServerData handles the
    /// purchase and no panel is built.
    /// </summary>
    public void ShowToolBuy(PAYUIID ID)
    {
        if (ServerData.NonePieceBuyUI)
        {
            GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_ToolBuy), UIParent);
            go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
        }
        else
        {
            ServerData.Instance.CheckNonePieceBuy_Money(ID);
        }
    }

    /// <summary>
    /// Reverts trials, hides both HUD canvases, turns on the main camera and marks the game as
    /// ended before the result panel is built.
    /// </summary>
    public void ShowSuccessUI()
    {
        CheckTry_GameEnd();
        gameUI.GetComponent<Canvas>().enabled = false;
        gameInfo.GetComponent<Canvas>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
        UIControl.ISEndGame = true;
        // GameObjectDo.Clear runs as a coroutine with a 0.5 s argument, so it works alongside the
        // panel set-up below.
        StartCoroutine(GameObjectDo.Clear(0.5f));

        GameObject go=null;
        // Level mode gets the level result panel; every other mode gets the endless one. Both must
        // have Button and Back children.
        if (PlayData.gameMode.Equals(PlayData.GameMode.LevelMode))
        {
            go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_SuccessLevel), UIParent);
        }
        else
        {
            go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_SuccessEnd), UIParent);
        }
        go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
        Transform buttonTrans = go.transform.Find("Button");
        for (int i = 0; i < buttonTrans.childCount; i++)
        {
            Button button = buttonTrans.GetChild(i).GetComponent<Button>();
            EventTriggerListener.Get(button.gameObject).onClick = UISuccess.Instance.OnClick;
        }
        Button closeButton = go.transform.Find("Back").GetComponent<Button>();
        EventTriggerListener.Get(closeButton.gameObject).onClick = UISuccess.Instance.OnClick;
        ShowCamera(true);
    }

    /// <summary>
    /// Same sequence as ShowSuccessUI, except that the main camera is not turned on.
    /// </summary>
    public void ShowFailedUI()
    {
        CheckTry_GameEnd();
        gameUI.GetComponent<Canvas>().enabled = false;
        gameInfo.GetComponent<Canvas>().enabled = false;
        UIControl.ISEndGame = true;
        StartCoroutine(GameObjectDo.Clear(0.5f));
        GameObject go =null;
        go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.Path_Failed), UIParent);
        go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
        Transform buttonTrans = go.transform.Find("Button");
        for (int i = 0; i < buttonTrans.childCount; i++)
        {
            Button button = buttonTrans.GetChild(i).GetComponent<Button>();
            EventTriggerListener.Get(button.gameObject).onClick = UIFailed.Instance.OnClick;
        }
        Button closeButton = go.transform.Find("Back").GetComponent<Button>();
        EventTriggerListener.Get(closeButton.gameObject).onClick = UIFailed.Instance.OnClick;
        ShowCamera(true);
    }

    public void ShowPaySurvivalUI()
    {
        // The revive panel is shown when NonePieceBuyUI is set, while tutorial step 5 is still
        // open, or when auto-revive is active; otherwise ServerData handles the revive purchase.
        if (ServerData.NonePieceBuyUI || !PlayData.TearcherStep[5] || PlayerDataManager.Instance.IsActiveAutoRevive())
        {
            GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.path_PaySurvival), UIParent);
            go.GetComponent<Canvas>().worldCamera = UIControl.Instance.UiCamera;
            Transform buttonTrans = go.transform.Find("UI/Button");
            for (int i = 0; i < buttonTrans.childCount; i++)
            {
                Button button = buttonTrans.GetChild(i).GetComponent<Button>();
                EventTriggerListener.Get(button.gameObject).onClick = PayUISurvival.Instance.OnClick;
            }
            ServerData.Instance.CheckButton_Get(buttonTrans);
        }
        else
        {
            ServerData.Instance.CheckNonePieceBuy_Survival();
        }
    }

    /// <summary>
    /// Handler for PlayerController.OnGiantEvent.
    /// </summary>
    public void ShowGiantTip()
    {
        GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.path_GiantTip), UIParent);
        Button backButton = go.transform.Find("BackButton").GetComponent<Button>();
        EventTriggerListener.Get(backButton.gameObject).onClick = UIGiantTip.Instance.OnClick;
        // Pauses the run while the tip is open, unsubscribes so the tip does not repeat, and
        // records it as shown.
        GameController.Instance.SetState(GameState.GamePasue);
        PlayerController.Instance.OnGiantEvent -= ShowGiantTip;
        PlayData.UpdateGiant();
    }

    /// <summary>
    /// Opens the tutorial panel and tells TearchController to hide its own tutorial display.
    /// </summary>
    public void ShowTearchUI()
    {
        GameObject go = GameObjectDo.initUI(Resources.Load<GameObject>(UISourse.path_Tearch), UIParent);
        TearchController.Instance.CheckTearchShow(false);
    }

    /// <summary>
    /// 全闪屏效果
    /// </summary>
    /// <param name="action"></param>
    public void ShowWhiteScreen(System.Action action)
    {
        // Runs the flash and calls action once the screen is clear again; a null action is
        // allowed.
        StartCoroutine(_ShowWhiteScreen(action));
    }

    /// <summary>
    /// Only fades the image out and deactivates it after 0.5 s plus a 0.5 s fade; it does not
    /// activate it first.
    /// </summary>
    public  void HideWhiteScreen()
    {
        StartCoroutine(_HideWhiteScreen(null,0.5f));
    }

    /// <summary>
    /// Timeline: at 0 s the image turns on, at 0.5 s it fades to full alpha over 0.5 s, at 1.0 s
    /// the hide coroutine starts fading it back, and at 1.5 s it is turned off and action runs.
    /// </summary>
    IEnumerator _ShowWhiteScreen(System.Action action)
    {
        WhiteScreen.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // The third argument makes the fade ignore Time.timeScale, so the fade itself still
        // animates while paused; the WaitForSeconds calls still use scaled time.
        WhiteScreen.CrossFadeAlpha(1, 0.5f, true);
        // Started while the fade-in is still running; its own 0.5 s wait lets the fade-in finish
        // first.
        StartCoroutine(_HideWhiteScreen(action));
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Waits time, fades to transparent over time, waits time again, then hides the image. With the
    /// default of 0.5 it takes 1.5 s in all.
    /// </summary>
    IEnumerator _HideWhiteScreen(System.Action action=null, float time = 0.5f)
    {
        yield return new WaitForSeconds(time);
        WhiteScreen.CrossFadeAlpha(0, time, true);
        yield return new WaitForSeconds(time);
        WhiteScreen.gameObject.SetActive(false);

        // The callback runs only after the image is hidden, so it can safely start another flash.
        if (action != null)
        {
            action();
        }
    }
}
