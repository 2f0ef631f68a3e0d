/*
 * Bridges the Android activity and the game's purchase flow. Awake fetches the current activity
 * through UnityPlayer, registers the callback class name and hides the splash, then Start asks the
 * activity to check the network. checkNetWork, paySuccess, payCancel and payFailed are public
 * entry points taking one string; nothing in this class calls them itself. paySuccess maps a
 * product ID, in either its seven-digit or its three-digit form, to PlayData rewards, UI changes,
 * a toast through jaro and a Statistics pay record. Cancel and failure share one routing into the
 * CheckNonePieceBuy_ helpers, which restore the screen the purchase interrupted, and every outcome
 * clears UIControl.Click_Buy.
 */
using UnityEngine;

public class PayControl : MonoBehaviour
{

    /// <summary>
    /// Holds the current Android activity, assigned in Awake. Every Java call in this class goes
    /// through it, so it must be set before Start or any callback runs.
    /// </summary>
    public static AndroidJavaObject jaro;

    void Awake()
    {
        //屏幕常亮
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //创建类对象
        jaro = jc.GetStatic<AndroidJavaObject>("currentActivity"); //获取当前activity

        // Passes this class's name to the activity through setCallbackClass; the same string is
        // the tag that Start searches for.
        jaro.Call("setCallbackClass", "PayControl");
        jaro.Call("onHideSplash");


    }

    // Use this for initialization
    void Start()
    {
        // Starts the connectivity check whose "0" or "1" answer is handled by checkNetWork.
        jaro.Call("CheckNetWorkConnnect");

        //unity销毁相同脚本
        GameObject[] objs = GameObject.FindGameObjectsWithTag("PayControl");
        // The Length test is only a guard, because an empty array would skip the loop anyway.
        if (objs.Length > 0)
        {
            foreach (GameObject obj in objs)
            {
                // Keeps just the object running this Start. Every other object tagged PayControl
                // is destroyed, including one carried over from an earlier scene by
                // DontDestroyOnLoad, so the newest copy wins.
                if (obj != this.gameObject)
                {
                    GameObject.DestroyObject(obj);
                }
            }
        }


        //设置游戏不会被销毁
        DontDestroyOnLoad(this.gameObject);

    }

    /// <summary>
    /// 购买赠送的英雄礼包
    /// </summary>
    /// <param name="ID"></param>
    public static void BuyHeroGift(string ID)
    {
        // Grants only the bonus currency that comes with a hero purchase; the hero unlock itself
        // happens in paySuccess through PayHeroLock. For example, "5512836" or Hero_LNRZ_CM adds
        // 68 diamonds, and "5512835" or Hero_MFSN_CM adds 4888 coins. Any other ID, including
        // Hero_NGY's codes, matches no case and grants nothing.
        switch (ID)
        {
            //解锁魔法少年
            case "5512835":    //联调
            // Each pair of case labels shares one body, so the literal seven-digit ID and the
            // PayData CM code give the same reward. The literals equal the matching PayData CT
            // constants, so they must be edited together.
            case PayData.Hero_MFSN_CM:    //正式
                PlayData.UpdateCoinNum(4888);
                break;
            //解锁灵能忍者
            case "5512836":    //联调
            case PayData.Hero_LNRZ_CM:    //正式
                PlayData.UpdateDiamond(68);
                break;
            //解锁古典少女
            case "5512837":    //联调
            case PayData.Hero_GDSN_CM:    //正式
                PlayData.UpdateCoinNum(6888);
                break;
            //解锁蔷薇公主
            case "5512838":    //联调
            case PayData.Hero_QWGZ_CM:    //正式
                PlayData.UpdateCoinNum(10888);
                break;
            //解锁守护天使
            case "5512839":   //联调
            case PayData.Hero_SHTS_CM:    //正式
                PlayData.UpdateDiamond(88);
                break;

        }
    }
    /// <summary>
    /// SDK支付检测是否联网，“0”表示没有联网  “1”表示联网
    /// </summary>
    /// <param name="check"></param>
    public void checkNetWork(string check)
    {
        // Sets ServerData.CanNetWork and chooses the data source: "0" falls back to
        // initDefaultData and "1" loads through InitServerData. Any other string leaves both
        // untouched.
        switch (check)
        {
            case "0":
                Debug.Log(" 未联网 00000");
                ServerData.CanNetWork = false;
                ServerData.Instance.initDefaultData();
                break;

            case "1":
                ServerData.CanNetWork = true;
                ServerData.Instance.InitServerData();
                break;
            default:
                break;
        }

        // Runs for every input, including unknown strings, so SplashControl is enabled even when
        // neither data path ran. This requires an active object named UICamera that carries a
        // SplashControl component.
        GameObject.Find("UICamera").GetComponent<SplashControl>().enabled = true;
    }




    /// <summary>
    /// SDK收费成功回调事件
    /// </summary>
    /// <param name="ID"></param>
    public void paySuccess(string ID)
    {
        // Dispatches on the product ID. Each reward case grants its items, closes or refreshes
        // whichever purchase UI is open, shows a toast through jaro and reports the price to
        // Statistics. IDs that are not listed only reach the Click_Buy reset after the switch.
        switch (ID)
        {
            //超值大礼包
            case "5512857":    //联调
            case PayData.Gift4_CM:    //正式
                PlayData.UpdateCoinNum(48888);
                PlayData.UpdateDiamond(168);
                PlayData.UpdateToolNum(PlayData.ToolID.SuperShield, 10);
                PlayData.UpdateToolNum(PlayData.ToolID.Magnet, 10);
                // The money panel is closed only when the game has not reached its end screen; the
                // currency is granted either way.
                if (!UIControl.ISEndGame)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                //Toast
                jaro.Call("TipPay", " 获得无敌冲刺*10、磁铁*10、金币*48888、钻石*168");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Gift4, PayData.Price_Gift4);
                break;

            //无敌冲刺*3
            case "5512854":    //联调
            case PayData.Use_SuperShield_CM:    //正式
                // The three consumable-tool cases share this shape. BuyTool is called first. With
                // NonePieceBuyUI, the tool-buy panel is closed; otherwise the tool counts are
                // redrawn and the game is set to GameResume.
                GameUIController.Instance.BuyTool();
                if (ServerData.NonePieceBuyUI)
                {
                    UIToolBuy.Instance.EndUI();
                }
                else
                {
                    GameUIController.Instance.RefreshToolNum();
                    GameController.Instance.SetState(GameState.GameResume);
                }
                //Toast
                jaro.Call("TipPay", " 获得无敌冲刺*3 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.UseSuperShiled, PayData.Price_UseSuperShield);
                break;

            //护盾*3
            case "5512855":    //联调
            case PayData.Use_Shield_CM:    //正式
                GameUIController.Instance.BuyTool();
                if (ServerData.NonePieceBuyUI)
                {
                    UIToolBuy.Instance.EndUI();
                }
                else
                {
                    GameUIController.Instance.RefreshToolNum();
                    GameController.Instance.SetState(GameState.GameResume);
                }
                //Toast
                jaro.Call("TipPay", " 获得护盾*3 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.UseShiled, PayData.Price_UseShield);
                break;

            //磁铁*3
            case "5512856":    //联调
            case PayData.Use_Magent_CM:    //正式
                GameUIController.Instance.BuyTool();
                if (ServerData.NonePieceBuyUI)
                {
                    UIToolBuy.Instance.EndUI();
                }
                else
                {
                    GameUIController.Instance.RefreshToolNum();
                    GameController.Instance.SetState(GameState.GameResume);
                }
                //Toast
                jaro.Call("TipPay", " 获得磁铁*3 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.UseMagent, PayData.Price_UseMagent);
                break;

            //升级到4级
            case "5512851":   //联调
            case PayData.HeroLevel4_CM:   //正式
                ExternalUIController.Instance.BuyHeroLevel();
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.HeroLevel4, PayData.Price_HeroLevel4);
                break;

            //升级到6级
            case "5512852":   //联调
            case PayData.HeroLevel6_CM:    //正式
                ExternalUIController.Instance.BuyHeroLevel();
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.HeroLevel6, PayData.Price_HeroLevel6);
                break;

            //升级到8级
            case "5512853":    //联调
            case PayData.HeroLevel8_CM:    //正式
                ExternalUIController.Instance.BuyHeroLevel();
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.HeroLevel8, PayData.Price_HeroLevel8);
                break;

            //金币*50000
            case PayData.Coin_CT:    //联调
            case PayData.Coin_CM:    //正式
                // Currency packs choose their refresh by context. With NonePieceBuyUI, the money
                // panel closes unless the game is at its end screen. Otherwise, outside the game
                // UI, CheckInfoShow refreshes the info display.
                PlayData.UpdateCoinNum(50000);

                if (ServerData.NonePieceBuyUI)
                {
                    if (!UIControl.ISEndGame)
                    {
                        PayUIMoney.Instance.EndPayUI();
                    }
                }
                else if (!UIControl.ISGameUI)
                {
                    //外部UI
                    ExternalUIController.Instance.CheckInfoShow();
                }

                //Toast
                jaro.Call("TipPay", " 获得金币*50000 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Coin, PayData.Price_Coin);
                break;

            //钻石*200
            case PayData.Diamond_CT:    //联调
            case PayData.Diamond_CM:    //正式
                // Follows the same routing as the coin pack, with the diamond amount.
                PlayData.UpdateDiamond(200);
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                else if (!UIControl.ISGameUI)
                {
                    ExternalUIController.Instance.CheckInfoShow();
                }

                //Toast
                jaro.Call("TipPay", " 获得钻石*200 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Diamond, PayData.Price_Diamond);
                break;

            //解锁魔法少年
            case "5512835":    //联调
            case PayData.Hero_MFSN_CM:    //正式
                // Hero cases first credit the bonus through BuyHeroGift(ID), which switches on the
                // same ID. The hero is then unlocked in whichever controller is active:
                // GameUIController when ISGameUI is set, otherwise ExternalUIController.
                BuyHeroGift(ID);
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayHeroLock();
                }
                else
                {
                    ExternalUIController.Instance.PayHeroLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    // The hero and pet purchase panel is closed only in NonePieceBuyUI mode.
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得魔法少年角色*1,金币*4888 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Hero_MFSN, PayData.Price_Hero_MFSN);
                break;
            //解锁灵能忍者
            case "5512836":    //联调
            case PayData.Hero_LNRZ_CM:    //正式
                BuyHeroGift(ID);
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayHeroLock();
                }
                else
                {
                    ExternalUIController.Instance.PayHeroLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得灵能忍者角色*1,钻石*68 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Hero_LNRZ, PayData.Price_Hero_LNRZ);
                break;
            //解锁古典少女
            case "5512837":    //联调
            case PayData.Hero_GDSN_CM:    //正式
                BuyHeroGift(ID);
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayHeroLock();
                }
                else
                {
                    ExternalUIController.Instance.PayHeroLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得古典少女角色*1,金币*6888 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Hero_GDSN, PayData.Price_Hero_GDSN);
                break;
            //解锁蔷薇公主
            case "5512838":    //联调
            case PayData.Hero_QWGZ_CM:    //正式
                BuyHeroGift(ID);
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayHeroLock();
                }
                else
                {
                    ExternalUIController.Instance.PayHeroLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得蔷薇公主角色*1,金币*10888 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Hero_QWGZ, PayData.Price_Hero_QWGZ);
                break;
            //解锁守护天使
            case "5512839":    //联调
            case PayData.Hero_SHTS_CM:    //正式
                BuyHeroGift(ID);
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayHeroLock();
                }
                else
                {
                    ExternalUIController.Instance.PayHeroLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得守护天使角色*1,钻石*88 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Hero_SHTS, PayData.Price_Hero_SHTS);
                break;

            //死亡复活
            case "5512840":    //联调
            case PayData.Survival_CM:    //正式
                // Revive changes only UI and game state. It closes the survival panel when needed
                // and sets GameState.GameRevive after the toast.
                if (ServerData.NonePieceBuyUI)
                {
                    PayUISurvival.Instance.UIOut();
                }

                //Toast
                jaro.Call("TipPay", "死亡复活 ");
                GameController.Instance.SetState(GameState.GameRevive);
                break;
            //新手礼包
            case "5512841":    //联调
            case PayData.Gift1_CM:
                // Gift packs first call their own PlayData.UpdateGift method and then grant
                // currency. Outside the end screen, the gift buttons under SelectButton and MapUI
                // are rechecked. At the end screen, the success or failure panel, chosen by
                // UIControl.IsSuccess, refreshes its gift button.
                PlayData.UpdateGift1();
                PlayData.UpdateCoinNum(10888);
                PlayData.UpdateDiamond(48);
                if (!UIControl.ISEndGame)
                {
                    PayUIMoney.Instance.EndPayUI();

                    ExternalUIController.Instance.CheckGiftButton(ExternalUIController.Instance.SelectButton.Find("Button"));
                    ExternalUIController.Instance.CheckGiftButton(ExternalUIController.Instance.MapUI.Find("Button"));
                }
                else if (UIControl.IsSuccess)
                {
                    UISuccess.Instance.ShowButtonGift();
                }
                else
                {
                    UIFailed.Instance.ShowButtonGift();
                }
                //Toast
                jaro.Call("TipPay", " 获得金币*10888,钻石*48 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Gift1, PayData.Price_Gift1);
                break;

            //角色大礼包
            case "5512850":   //联调
            case PayData.Gift2_CM:    //正式
                PlayData.UpdateGift2();
                PlayData.UpdateCoinNum(18888);
                PlayData.UpdateDiamond(188);
                // Sets every hero whose level is 0 or below to level 1, skipping index 3; the code
                // passes i + 1, so index i is hero number i + 1. For example, with HeroLevel {1,
                // 0, 0, 0, 0, 0}, indexes 1, 2 and 4 and 5 become heroes 2, 3, 5 and 6 at level 1,
                // and index 3 stays at 0.
                for (int i = 0; i < PlayData.HeroLevel.Length; i++)
                {
                    if (PlayData.HeroLevel[i] <= 0 && i != 3)
                    {
                        PlayData.UpdateHeroLevel(i + 1, 1);
                    }
                }

                if (!UIControl.ISEndGame)
                {
                    PayUIMoney.Instance.EndPayUI();
                    //解锁除了守护天使之外其他所有英雄
                    ExternalUIController.Instance.PayGift2HeroLock();
                    ExternalUIController.Instance.CheckHeroLockButton();
                }
                else if (UIControl.IsSuccess)
                {
                    UISuccess.Instance.ShowButtonGift();
                }
                else
                {
                    UIFailed.Instance.ShowButtonGift();
                }
                //Toast
                jaro.Call("TipPay", "获得金币*18888,钻石*188,解锁全部付费角色");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Gift2, PayData.Price_Gift2);
                break;
            //宠物大礼包
            case "5512842":   //联调
            case PayData.Gift3_CM:    //正式
                PlayData.UpdateGift3();
                PlayData.UpdateCoinNum(28888);
                PlayData.UpdateDiamond(88);
                // Sets pets 2 and 3 to lock level 1, matching the two pets named in this pack's
                // toast.
                PlayData.UpdatePetLockLevel(2, 1);
                PlayData.UpdatePetLockLevel(3, 1);
                if (!UIControl.ISEndGame)
                {
                    PayUIMoney.Instance.EndPayUI();

                    ExternalUIController.Instance.CheckGiftButton(ExternalUIController.Instance.SelectButton.Find("Button"));
                    ExternalUIController.Instance.CheckGiftButton(ExternalUIController.Instance.MapUI.Find("Button"));
                }
                else if (UIControl.IsSuccess)
                {
                    UISuccess.Instance.ShowButtonGift();
                }
                else
                {
                    UIFailed.Instance.ShowButtonGift();
                }
                //Toast
                jaro.Call("TipPay", "获得金币*28888,钻石*88,魅惑海神宠物*1,深海沧龙宠物*1 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Gift3, PayData.Price_Gift3);
                break;
            //满级所有人物
            case PayData.MaxLevel_CT:    //联调
            case PayData.MaxLevel_CM:    //正式
                // This case shows no toast. It plays the UpgradeMax sound and delegates the
                // levelling to UISelect.ClickMaxLevel.
                SoundController.Instance.PlaySoundFromName("UpgradeMax");
                UISelect.Instance.ClickMaxLevel();
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                else if (!UIControl.ISGameUI)
                {
                    ExternalUIController.Instance.CheckInfoShow();
                }
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.MaxLevel, PayData.Price_MaxLevel);
                break;
            //开场无敌冲刺
            case "5512844":   //联调
            case PayData.SuperShiled_CM:    //正式
                PlayData.UpdateSuperShiledLock();
                // Permanent run perks test HavePieceBuyUI rather than NonePieceBuyUI to choose
                // between closing the money panel and refreshing the ready screen's item buttons.
                if (ServerData.HavePieceBuyUI)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                else
                {
                    UIGameReady.Instance.CheckButtonItem();
                }
                // Besides storing the unlock, this starts the sprint at once through
                // PlayerController.
                PlayerController.Instance.PlaySuperSprint();

                //Toast
                jaro.Call("TipPay", "解锁开场无敌冲刺 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.SuperShiled, PayData.Price_SuperShiled);
                break;
            //得分分数*2
            case "5512845":    //联调
            case PayData.DoubleScore_CM:    //正式
                PlayData.UpdateDoubleScore();
                // Besides saving the unlock, this sets both the score and coin multipliers of the
                // current PlayerDataManager to 2 at once.
                SingletonObject<PlayerDataManager>.Instance.scoreRate = 2;
                SingletonObject<PlayerDataManager>.Instance.coinRate = 2;
                if (ServerData.HavePieceBuyUI)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                else
                {
                    UIGameReady.Instance.CheckButtonItem();
                }

                //Toast
                jaro.Call("TipPay", "解锁每次游戏得分分数*2 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.DoubleScore, PayData.Price_DoubleScore);
                break;
            //生命+1
            case "5512846":   //联调
            case PayData.LifeAdd_CM:    //正式
                PlayData.UpdateLifeAddLock();
                // Besides saving the unlock, this adds one life to the current PlayerDataManager
                // at once.
                SingletonObject<PlayerDataManager>.Instance.AddPlayerLife(1, true);
                if (ServerData.HavePieceBuyUI)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                else
                {
                    UIGameReady.Instance.CheckButtonItem();
                }

                //Toast
                jaro.Call("TipPay", "解锁每次游戏生命+1 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.LifeAdd, PayData.Price_LifeAdd);
                break;
            //魅惑海神
            case "5512847":    //联调
            case PayData.Pet_MHHS_CM:    //正式
                // Pet cases make no PlayData change here. The unlock goes to GameUIController or
                // UISelect, depending on ISGameUI.
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayPetLock();
                }
                else
                {
                    UISelect.Instance.PayPetLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得宠物魅惑海神*1 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Pet_MHHS, PayData.Price_Pet_MHHS);
                break;
            //深海沧龙
            case "5512848":    //联调
            case PayData.Pet_SHCL_CM:    //正式
                if (UIControl.ISGameUI)
                {
                    GameUIController.Instance.PayPetLock();
                }
                else
                {
                    UISelect.Instance.PayPetLock();
                }
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIHeroPet.Instance.OutUI();
                }

                //Toast
                jaro.Call("TipPay", "获得宠物深海沧龙*1 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.Pet_SHCL, PayData.Price_Pet_SHCL);
                break;
            //体力全满
            case "5512849":   //联调
            case PayData.MaxPower_CM:    //正式
                // Refills strength to 100 and restarts its timer from DateTime.Now. It then hides
                // the Time child of MainInfoUI and clears SHOW_TIME so that element stays hidden.
                PlayData.UpdateStrength(100);
                PlayData.UpdateStrengthTime(System.DateTime.Now);
                ExternalUIController.Instance.MainInfoUI.Find("Time").gameObject.SetActive(false);
                ExternalUIController.SHOW_TIME = false;
                if (ServerData.NonePieceBuyUI)
                {
                    PayUIMoney.Instance.EndPayUI();
                }
                else if (!UIControl.ISGameUI)
                {
                    ExternalUIController.Instance.CheckInfoShow();
                }

                //Toast
                jaro.Call("TipPay", "体力全满 ");
                Statistics.PayMoneyAndBuyTool(Statistics.Tool.MaxPower, PayData.Price_MaxPower);
                break;

        }//end switch

        // Runs after every case and also for unknown IDs, releasing the buy flag that cancel and
        // failure also clear.
        UIControl.Click_Buy = false;
    }

    /// <summary>
    /// 支付取消
    /// </summary>
    /// <param name="id"></param>
    public void payCancel(string id)
    {
        // Cleared first, so the buy flag is released whatever ID arrives.
        UIControl.Click_Buy = false;

        // Recovery runs only when NonePieceBuyUI is false; otherwise nothing but the flag changes.
        if (!ServerData.NonePieceBuyUI)
        {
            // Max-level and revive are tested in both code forms. For example, "009" or "5512840"
            // routes to CheckNonePieceBuy_Survival. Any other ID goes through both the money and
            // hero switches, whose ID sets do not overlap, so at most one of them acts.
            if (id.Equals("5512843") || id.Equals("012"))
            {
                CheckNonePieceBuy_MaxLevel();
            }
            else if (id.Equals("5512840") || id.Equals("009"))
            {
                CheckNonePieceBuy_Survival();
            }
            else
            {
                CheckNonePieceBuy_Money(id);
                CheckNonePieceBuy_Hero(id);
            }
        }
    }
    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="id"></param>
    public void payFailed(string id)
    {
        // Uses the same routing as payCancel, so a failed payment restores the UI exactly as a
        // cancellation does.
        UIControl.Click_Buy = false;

        if (!ServerData.NonePieceBuyUI)
        {
            if (id.Equals("5512843") || id.Equals("012"))
            {
                CheckNonePieceBuy_MaxLevel();
            }
            else if (id.Equals("5512840") || id.Equals("009"))
            {
                CheckNonePieceBuy_Survival();
            }
            else
            {
                CheckNonePieceBuy_Money(id);
                CheckNonePieceBuy_Hero(id);
            }
        }
    }
    //死亡复活失败取消
    public void CheckNonePieceBuy_Survival()
    {
        //如果是关卡模式
        if (PlayData.gameMode.Equals(PlayData.GameMode.LevelMode))
        {
            // In level mode, a declined revive ends the run with the failure panel.
            GameUIController.Instance.ShowFailedUI();
        }
        //无限模式
        else
        {
            // In other modes, the run ends with the box draw when GetBoxCount is positive, and
            // otherwise goes straight to the score result.
            if (SingletonObject<PlayerDataManager>.Instance.GetBoxCount() > 0)
            {
                //开奖
                GameUIController.Instance.ShowUIBox();
            }
            else
            {
                //分数结算
                GameUIController.Instance.ShowSuccessUI();
            }
        }//end 死亡复活支付失败
    }
    //满级人物支付失败取消
    public void CheckNonePieceBuy_MaxLevel()
    {
        // Refreshes the info display only outside the game UI; inside the game nothing happens.
        if (!UIControl.ISGameUI)
        {
            //外部UI
            ExternalUIController.Instance.CheckInfoShow();
        }
    }
    //英雄相关支付失败取消
    public void CheckNonePieceBuy_Hero(string ID)
    {
        // Hero and pet IDs share one recovery in either code form; the literals equal the PayData
        // Hero_*_CT constants.
        switch (ID)
        {
            case PayData.Pet_MHHS_CT:    //联调
            case PayData.Pet_SHCL_CT:    //联调
            case "5512834":   //联调
            case "5512835":   //联调
            case "5512836":   //联调
            case "5512837":   //联调
            case "5512838":   //联调
            case "5512839":   //联调
            case PayData.Pet_MHHS_CM:    //正式
            case PayData.Pet_SHCL_CM:    //正式
            case PayData.Hero_NGY_CM:    //正式
            case PayData.Hero_MFSN_CM:    //正式
            case PayData.Hero_LNRZ_CM:    //正式
            case PayData.Hero_GDSN_CM:    //正式
            case PayData.Hero_QWGZ_CM:    //正式
            case PayData.Hero_SHTS_CM:    //正式
                // The UIControl flags are checked in a fixed priority, and only the first one that
                // is set is acted on. Each navigation flag is cleared before its screen is
                // restored, so it cannot fire again. For example, with ISHeroSwitch and ISToMap
                // both set, only the hero tab opens and ISToMap stays set.
                if (UIControl.ISSelectBack)
                {
                    UIControl.ISSelectBack = false;
                    ExternalUIController.Instance.CheckBackStack();
                    ExternalUIController.Instance.SelectUIBack();
                }
                else if (UIControl.ISHeroSwitch)
                {
                    UIControl.ISHeroSwitch = false;
                    UISelect.Instance.ShowSelectItem("Hero_Button");
                }
                else if (UIControl.ISPetSwitch)
                {
                    UIControl.ISPetSwitch = false;
                    UISelect.Instance.ShowSelectItem("Pet_Button");
                }
                else if (UIControl.ISToolSwitch)
                {
                    UIControl.ISToolSwitch = false;
                    UISelect.Instance.ShowSelectItem("Tool_Button");
                }
                else if (UIControl.ISToMap)
                {
                    UIControl.ISToMap = false;
                    ExternalUIController.Instance.StartToMap();
                }
                else if (UIControl.ISGameUI)
                {
                    // Inside the game, play resumes and the try-out goes back to the hero or the
                    // pet according to GameUIController.tryType. Outside level mode,
                    // CheckTryStart_EndLess is then called with PlayData.EneLessTryTime.
                    GameController.Instance.SetState(GameState.GameResume);

                    if (GameUIController.tryType.Equals(TryType.Hero))
                    {
                        GameUIController.Instance.CheckHeroBackToTry();
                    }
                    else
                    {
                        GameUIController.Instance.CheckPetBacktoTry();
                    }
                    if (!PlayData.gameMode.Equals(PlayData.GameMode.LevelMode))
                    {
                        GameUIController.Instance.CheckTryStart_EndLess(PlayData.EneLessTryTime);
                    }
                }
                else if (UIControl.IsGoEndLess)
                {
                    UIControl.IsGoEndLess = false;
                    ExternalUIController.Instance.GoToEndLess();
                }
                break;
        }//end switch case 
    }
    //金钱相关支付失败取消
    public void CheckNonePieceBuy_Money(string ID)
    {
        // Currency and strength IDs continue a pending endless-mode start and refresh the info
        // display outside the game UI. The two checks are independent, so both can run.
        switch (ID)
        {
            case PayData.Coin_CT:    //联调
            case PayData.Diamond_CT:    //联调
            case PayData.MaxPower_CT:    //联调
            case PayData.Coin_CM:    //正式
            case PayData.Diamond_CM:    //正式
            case PayData.MaxPower_CM:    //正式
                if (UIControl.IsGoEndLess)
                {
                    UIControl.IsGoEndLess = false;
                    ExternalUIController.Instance.GoToEndLess();
                }
                if (!UIControl.ISGameUI)
                {
                    //外部UI
                    ExternalUIController.Instance.CheckInfoShow();
                }
                break;
            //使用道具回退
            case PayData.Use_SuperShield_CT:    //联调
            case PayData.Use_Shield_CT:    //联调
            case PayData.Use_Magent_CT:    //联调
            case PayData.Use_SuperShield_CM:    //正式
            case PayData.Use_Shield_CM:    //正式
            case PayData.Use_Magent_CM:    //正式
                // Declined tool purchases only set the game back to GameResume and clear
                // Click_Buy.
                GameController.Instance.SetState(GameState.GameResume);
                UIControl.Click_Buy = false;

                break;
        }//end switch case
    }

}
