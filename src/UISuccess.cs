/*
 * Builds the end-of-run result panel. Start fills in the score and coin totals, stores the coins
 * and level stars, picks one gift button to offer, and plays Spine clips for a level or an endless
 * result. The values come from PlayData and PlayerDataManager. Level stars come from LevelManager
 * and can lose one on levels 3 and 6 when UIControl.USEITEM is set. The Back button picks the hero
 * the main menu returns with, moves to GameIdle and destroys the panel. The gift buttons start
 * purchases through PayControl, guarded by UIControl.Click_Buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISuccess : MonoBehaviourSingleton<UISuccess> {
	
    /// <summary>
    /// Cached in Awake, so it is set before Start runs ShowSuccess. Every child lookup goes through
    /// it.
    /// </summary>
    Transform SuccessUI;

    /// <summary>
    /// Filled by initSpineGameobject before its Invokes are scheduled, so the delayed PlaySpine
    /// methods find spine_Success already set.
    /// </summary>
    GameObject spine_Star , spine_ScoreBonus, spine_CoinBonus, spine_Success;

    /// <summary>
    /// Stays at its default 0 in endless mode, where ShowSuccess never sets it. The endless branch
    /// of initSpineGameobject does not read it.
    /// </summary>
    int StarNum;

    void Awake()
    {
        SuccessUI = this.transform;
    }

    void Start()
    {
        ShowSuccess();
        UIControl.IsSuccess = true;
    }

    public void ShowSuccess()
    {
        MonoBehaviourSingleton<GameController>.Instance.ShowEnd(true);
        SuccessUI.gameObject.SetActive(true);
        ShowButtonGift();
        // The cast truncates toward zero: addScore 1000 with successScoreRate 1.25 shows 1250.
        int ScoreNum = (int)(PlayData.addScore * SingletonObject<PlayerDataManager>.Instance.successScoreRate);
        SuccessUI.Find("ScoreNum").GetComponent<Text>().text = ScoreNum.ToString();

        // The label includes GiftNum, but only addCoin is passed to UpdateCoinNum below.
        int CoinNum = PlayData.addCoin + PlayData.GiftNum;
        SuccessUI.Find("CoinNum").GetComponent<Text>().text = CoinNum.ToString();
        PlayData.UpdateCoinNum(PlayData.addCoin);

        if(PlayData.gameMode.Equals(PlayData.GameMode.LevelMode)){
            StarNum = MonoBehaviourSingleton<LevelManager>.Instance.GetStar();

            // Both branches write the same two entries. Levels 3 and 6 differ only in first
            // passing the star count through CheckStarSpecial.
            if(((PlayData.Level_Use == 3) || PlayData.Level_Use == 6)){
                StarNum = CheckStarSpecial(StarNum);
                PlayData.UpdateLevelStar(PlayData.Level_Use - 1, StarNum);
                PlayData.UpdateLevelStar(PlayData.Level_Use, 0);
            }else{
                PlayData.UpdateLevelStar(PlayData.Level_Use - 1, StarNum);
                PlayData.UpdateLevelStar(PlayData.Level_Use, 0);
            }
        }

        // Runs after the star count is final, so the star clip matches the stored value in level
        // mode.
        initSpineGameobject(StarNum);
    }

    /// <summary>
    /// Returns one star fewer on level 3 or 6 when UIControl.USEITEM is set, so 3 becomes 2. A
    /// count of 1 becomes 0, which initSpineGameobject still shows as one star. USEITEM is cleared
    /// on every path, so the penalty counts only once per flag.
    /// </summary>
    int CheckStarSpecial(int starNum){
        int _starNum = starNum;
        switch(PlayData.Level_Use){
            case 3 :
                if(UIControl.USEITEM){
                    UIControl.USEITEM = false;
                    return (_starNum - 1);
                }
                break;
            case 6 :
                if(UIControl.USEITEM){
                    UIControl.USEITEM = false;
                    return (_starNum - 1);
                }
                break;
        }
        UIControl.USEITEM = false;
        return _starNum;
    }

    void initSpineGameobject(int starNum){
        spine_ScoreBonus = SuccessUI.Find("spine_ScoreBonus").gameObject;
        spine_CoinBonus = SuccessUI.Find("spine_CoinBonus").gameObject;
        spine_Success = SuccessUI.Find("spine_Success").gameObject;

        if(PlayData.gameMode.Equals(PlayData.GameMode.LevelMode)){
            Statistics.SuccessLevel("Level" + PlayData.Level_Use.ToString());
            SpineControler.PlaySpineAnimator(spine_Success, 1f, "success_1_1", false);
            // Invoke finds the method by name, so renaming PlaySpine_SuccessLevel silently stops
            // the looping clip. The looping clip follows the one-shot clip after 0.67 s.
            Invoke("PlaySpine_SuccessLevel", 0.67f);
            spine_Star = SuccessUI.Find("spine_Star").gameObject;
            // A zero or negative count shows the one-star clip. Only this local copy changes; the
            // value already stored stays as it was.
            if(starNum <= 0){
                starNum = 1;
            }
            // For example, 2 stars plays the clip star_2_1.
            string star = "star_" + starNum.ToString() + "_1";
            SpineControler.PlaySpineAnimator(spine_Star, 1f, star, false);
        }else{
            Statistics.SuccessLevel("Level_EndLess");
            SpineControler.PlaySpineAnimator(spine_Success, 1f, "clearing_1_1", false);
            // Endless mode has no star clip. It plays the clearing clips in the same
            // one-shot-then-loop order as the level branch.
            Invoke("PlaySpine_SuccessEnd", 0.67f);
        }

        SpineControler.PlaySpineAnimator(spine_ScoreBonus, 1f, "ScoreBonus_1", false);
        SpineControler.PlaySpineAnimator(spine_CoinBonus, 1f, "CoinBonus_1", false);

        // Percent labels are (successScoreRate - 1) * 100 plus the hero and pet bonuses. For
        // example, a rate of 1.2 with bonuses 5 and 3 gives 20 + 8 = 28. Both figures start from
        // successScoreRate.
        float ScoreAddition = ((SingletonObject<PlayerDataManager>.Instance.successScoreRate - 1) * 100) + PlayData.Hero_ScoreAddition + PlayData.Pet_ScoreAddition;
        float CoinAddition = ((SingletonObject<PlayerDataManager>.Instance.successScoreRate - 1) * 100) + PlayData.Hero_CoinAddition + PlayData.Pet_CoinAddition;

        // Rounding through the "#0.00" string turns float noise such as 27.99999 into 28. The
        // later ToString drops trailing zeros, so 28.50 shows as 28.5.
        ScoreAddition = float.Parse(ScoreAddition.ToString("#0.00"));
        CoinAddition = float.Parse(CoinAddition.ToString("#0.00"));

        SuccessUI.Find("ScoreAdditionNum").GetComponent<Text>().text = ScoreAddition.ToString() + "%";
        SuccessUI.Find("CoinAdditionNum").GetComponent<Text>().text = CoinAddition.ToString() + "%";
    }

    /// <summary>
    /// Called by name from initSpineGameobject; it loops the follow-up level clip on spine_Success.
    /// </summary>
    void PlaySpine_SuccessLevel()
    {
        SpineControler.PlaySpineAnimator(spine_Success, 1f, "success_1_2", true);
    }

    void PlaySpine_SuccessEnd()
    {
        SpineControler.PlaySpineAnimator(spine_Success, 1f, "clearing_1_2", true);
    }

    public void ShowButtonGift()
    {
        // Needs at least five children under Button. All of them are hidden first, and then
        // exactly one is shown.
        Transform buttonList = SuccessUI.Find("Button");
        for (int i = 0; i < buttonList.childCount; i++)
        {
            buttonList.GetChild(i).gameObject.SetActive(false);
        }

        if (PlayData.Gift3 && PlayData.Gift2 && PlayData.Gift1)
        {
            // With int bounds, Random.Range excludes 10, so rand is 0 to 9. Values 0 to 7 (80%)
            // show child 4, and 8 or 9 (20%) show child 3.
            int rand = Random.Range(0, 10);
            if (rand < 8)
            {
                buttonList.GetChild(4).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(buttonList.GetChild(4));

            }
            else
            {
                buttonList.GetChild(3).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(buttonList.GetChild(3));
            }
        }
        else
        {
            // Otherwise the first unclaimed gift in the order 1, 2, 3 is offered, at child 0, 1 or
            // 2.
            if (!PlayData.Gift1)
            {
                buttonList.GetChild(0).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(buttonList.GetChild(0));
            }
            else if (!PlayData.Gift2)
            {
                buttonList.GetChild(1).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(buttonList.GetChild(1));
            }
            else if (!PlayData.Gift3)
            {
                buttonList.GetChild(2).gameObject.SetActive(true);
                ServerData.Instance.CheckButton_Get(buttonList.GetChild(2));
            }
        }
    }

    /// <summary>
    /// Counts heroes whose level is above zero, skipping index 3. If fewer than seven are counted,
    /// it picks a random hero that is still at level zero and switches the game player to it.
    /// </summary>
    void AddRandomHero()
    {
        int LockNum = 0;
        for(int i = 0; i < PlayData.HeroLevel.Length; i++){
            if( i != 3 && PlayData.HeroLevel[i] > 0){
                LockNum++;
            }
        }

        if(LockNum < 7){
            // Hero numbers are 1-based, so number n reads HeroLevel[n - 1] and number 4 is index
            // 3, the slot left out of the count. With at least eight entries, LockNum < 7 leaves
            // some index from 0 to 7 other than 3 at zero, so the loop ends.
            int NewHero = Random.Range(1, 9);
            while (PlayData.HeroLevel[NewHero - 1] > 0 || NewHero == 4)
            {
                NewHero = Random.Range(1, 9);
            }
            UIControl.Back_Hero_Use = NewHero;
            MonoBehaviourSingleton<GameController>.Instance.ChangePlayer(NewHero);
        }else{
            UIControl.Back_Hero_Use = PlayData.Hero_Use;
        }
    }

    public void OnClick(GameObject obj)
    {
        MonoBehaviourSingleton<SoundController>.Instance.PlaySoundFromName("Click");
        // Dispatch is by GameObject name, so the button names in the panel must match these case
        // labels.
        switch (obj.name)
        {
            case "Back":
                UIControl.ISEndGame = false;
                UIControl.BackToMain = true;
                // Until tutorial step 1 is done, the current hero is kept. After that, a random
                // locked hero is chosen only when ServerData.CanSwitchHero allows it.
                if(!PlayData.TearcherStep[1])
                {
                    UIControl.Back_Hero_Use = PlayData.Hero_Use;
                }
                else
                {
                    if (ServerData.CanSwitchHero)
                    {//check function change hero
                        AddRandomHero();
                    }
                    else
                    {
                        UIControl.Back_Hero_Use = PlayData.Hero_Use;
                    }
                }

                if(!PlayData.TearcherStep[0]){
                    PlayData.UpdateTearcherStep(0);
                    PlayData.UpdateCGTearch();
                }

                // The state change and GoToMain run before CloseUI, which destroys this panel
                // last.
                MonoBehaviourSingleton<GameController>.Instance.SetState(GameState.GameIdle);
                MonoBehaviourSingleton<UIControl>.Instance.GoToMain();
                CloseUI();
                break;
            case "Gift_1":
                // Click_Buy blocks repeated Pay calls until other code clears it, for example
                // UIToolBuy.EndUI.
                if(!UIControl.Click_Buy){
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512841","010", 1);
                }
                break;
            case "Gift_2":
                if(!UIControl.Click_Buy){
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512850","019", 29);
                }
                break;
            case "Gift_3":
                if(!UIControl.Click_Buy){
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512842","011", 12);
                }
                break;
            case "Gift_4":
                if(!UIControl.Click_Buy){
                    UIControl.Click_Buy = true;
                    PayControl.jaro.Call("Pay", "5512832","001", 10);
                }
                break;
            case "Gift_5" :
                PayControl.jaro.Call("Pay", "5512857","032", 29);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides the camera through GameUIController and destroys the whole panel, which also drops any
    /// pending Invoke on it.
    /// </summary>
    void CloseUI()
    {
        MonoBehaviourSingleton<GameUIController>.Instance.ShowCamera(false);
        GameObject.Destroy(SuccessUI.gameObject);
    }
}
