/*
 * Fetches six feature flags from a server and keeps them in static fields that UI code reads, and
 * starts paid or diamond purchases for items, heroes and pets. InitServerData sends a GET request
 * to URL with Headers and hands the reply to ServerBack. ServerBack either copies the reply's ret
 * array into the flags or restores them through initDefaultData. Every purchase entry point shares
 * UIControl.Click_Buy: each acts only while it is false and sets it to true, and none of them
 * clears it, so a repeated tap does nothing.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using Rallefen.Utils.Singleton;
using UnityEngine.UI;

/// <summary>
/// 将工具获取到的数据汇总发送至各个UI
/// </summary>
public class ServerData : MonoBehaviour
{
    public enum ControlID
    {
        GoToMain,
        BackMain,
        SwitchHero,
        HavePieceBuy,
        NonePieceBuy,
        ButtonGet,
    }
    /// <summary>
    /// Read from the SERVER_URL environment variable once, when the class is first used, with a
    /// fixed fallback when the variable is unset.
    /// </summary>
    public static String URL = Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://203.0.113.10:3002/stg03/get";
    /// <summary>
    /// Empty here and passed unchanged with each request InitServerData sends.
    /// </summary>
    public static Dictionary<string, string> Headers = new Dictionary<string, string>();
    public static bool CanNetWork = false;//服务器是否可连接
    //主界面开始后，显示评价界面（死活不点评价等了8秒）后再显示进入主界面奖励按钮，进入主界面时，如果需要再显示死活不点等八秒弹窗
    //设置为0不显示奖励，死活不点
    //设置为1显示奖励，不显示死活不点
    //设置为2显示奖励，显示死活不点
    public static int GoToMainUI_GiftNum = 0;//主界面开始后，未进入主界面前，额外奖励是否显示死活不点
    public static int EndToMain_GiftNum = 0;//在主界面点击退出按钮时，额外奖励是否显示死活不点
    public static bool CanSwitchHero = false;//是否允许使用角色角色碎片（通用碎片）：进入主界面后，再开始游戏前，所有并未拥有的角色（宠物）对应碎片需不需要隐藏
    public static bool HavePieceBuyUI = true;//主界面，角色角色，碎片不足状态下购买界面的额外奖励是否显示死活不点
    public static bool NonePieceBuyUI = true;//主界面，角色角色，碎片为0状态下购买界面是否显示
    public static bool ShowButton_Get = false;//碎片不足在主界面角色角色界面，点击开始游戏按钮后的弹窗的购买按钮是否需要显示为获取按钮

    private static ServerData _Instance;

    public static ServerData Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so a destroyed instance
            // triggers a fresh scene search rather than being returned.
            if(_Instance == null)
            {
                _Instance = FindObjectOfType<ServerData>();
                // With none in the scene, a new GameObject named ServerData is created to hold
                // one, and later calls reuse it.
                if(_Instance == null)
                    _Instance = new GameObject("ServerData").AddComponent<ServerData>();
            }
            return _Instance;
        }
    }

    public void InitServerData()
    {
        // The flags keep their current values until the reply reaches ServerBack.
        HttpHelper.Instance.GetRequest(URL, ServerBack, Headers);
    }

    public void ServerBack(string str)
    {
        // Example: the reply {"ok":1,"ret":[2,0,1,0,1,0]} sets GoToMainUI_GiftNum 2,
        // EndToMain_GiftNum 0, CanSwitchHero true, HavePieceBuyUI true, NonePieceBuyUI false and
        // ShowButton_Get false.
        var data = JsonMapper.ToObject(str);
        if((int) data["ok"] == 1)
        {
            var ret = data["ret"];
            // Exactly six entries are required; a longer or shorter list falls back to the
            // defaults.
            if(ret.Count == 6)
            {
                GoToMainUI_GiftNum = (int) ret[0];
                EndToMain_GiftNum = (int) ret[1];
                CanSwitchHero = (((int) ret[2]) == 0) ? false : true;
                // ret[3] and ret[4] map the other way round from ret[2] and ret[5]: 0 gives true
                // and any other value gives false.
                HavePieceBuyUI = (((int) ret[3]) == 0) ? true : false;
                NonePieceBuyUI = (((int) ret[4]) == 0) ? true : false;
                ShowButton_Get = (((int) ret[5]) == 0) ? false : true;
            }
            else
            {
                initDefaultData();
                Debug.Log(" Data Error ");
            }
        }
        else
        {
            initDefaultData();
            Debug.Log(" Data Error ");
        }
    }

    /// <summary>
    /// These match the field initializers, so a rejected reply leaves the same state as one never
    /// received.
    /// </summary>
    public void initDefaultData()
    {
        GoToMainUI_GiftNum = 0;
        EndToMain_GiftNum = 0;
        CanSwitchHero = false;
        HavePieceBuyUI = true;
        NonePieceBuyUI = true;
        ShowButton_Get = false;
    }

    /// <summary>
    /// Exactly one of the two children is active: Get when ShowButton_Get is true, Buy otherwise.
    /// Find returns null for a missing path, so both Buy_Button/Buy and Buy_Button/Get must exist
    /// under button.
    /// </summary>
    public void CheckButton_Get(Transform button)
    {
        button.Find("Buy_Button/Buy").gameObject.SetActive(!ShowButton_Get);
        button.Find("Buy_Button/Get").gameObject.SetActive(ShowButton_Get);
    }

    public void CheckNonePieceBuy_Money(PAYUIID id)
    {
        if (!UIControl.Click_Buy)
        {
            UIControl.Click_Buy = true;
            // Each listed item maps to a fixed set of Pay arguments; any other id starts no
            // purchase but still leaves Click_Buy set.
            switch (id)
            {
                case PAYUIID.PayUICoin:
                    PayControl.jaro.Call("Pay", "5512832", "001", 10);
                    break;
                case PAYUIID.PayUIDiamond:
                    PayControl.jaro.Call("Pay", "5512833", "002", 10);
                    break;
                case PAYUIID.PayUIStrength:
                    PayControl.jaro.Call("Pay", "5512849", "018", 2);
                    break;
                case PAYUIID.PaySuperShieldUse:
                    PayControl.jaro.Call("Pay", "5512854", "023", 3);
                    break;
                case PAYUIID.PayShieldUse:
                    PayControl.jaro.Call("Pay", "5512855", "024", 3);
                    break;
                case PAYUIID.PayMagentUse:
                    PayControl.jaro.Call("Pay", "5512856", "025", 3);
                    break;
                default:break;
            }
        }
    }
    /// <summary>
    /// 可能两处调用，1处GameUIController，1处UISelect
    /// </summary>
    public void CheckNonePieceBuy_Hero(int use)
    {
        if (!UIControl.Click_Buy)
        {
            UIControl.Click_Buy = true;
            Pay_HeroUse();
        }
    }

    private int HeroUse;
    private void Pay_HeroUse()
    {
        // The hero number comes from GameUIController.TryHero_Use in the game UI and from
        // ExternalUIController.Instance.Hero_Use elsewhere.
        if (UIControl.ISGameUI)
            HeroUse = GameUIController.TryHero_Use;
        else
            HeroUse = ExternalUIController.Instance.Hero_Use;
        switch (HeroUse)
        {
            case 2://南宫遥
                // The price comes from row HeroUse - 1, so hero 2 reads row 1, column 0.
                int Money = AdditionData.Hero_NeedMoney[HeroUse - 1, 0];
                // Hero 2 is bought with diamonds on the spot; heroes 3, 5, 6, 7 and 8 go through
                // Pay, and any other number does nothing while Click_Buy stays set.
                if (PlayData.Diamond >= Money)
                {
                    PlayData.UpdateDiamond(-Money);
                    if (UIControl.ISGameUI)
                        GameUIController.Instance.PayHeroLock();
                    else
                        ExternalUIController.Instance.PayHeroLock();

                    // The purchase screen is closed only when NonePieceBuyUI is true.
                    if(NonePieceBuyUI)
                        PayUIHeroPet.Instance.OutUI();
                    PayControl.jaro.Call("TipPay", "获得南宫遥角色*1 ");
                }
                else
                    PayControl.jaro.Call("TipPay", "钻石不足!");
                break;
            case 3://八部众阿修罗，弘法大师
                PayControl.jaro.Call("Pay", "5512835", "004", 5);
                break;
            case 5://花魁
                PayControl.jaro.Call("Pay", "5512836", "005", 15);
                break;
            case 6://重阳胜雪
                PayControl.jaro.Call("Pay", "5512837", "006", 8);
                break;
            case 7://游龙传说
                PayControl.jaro.Call("Pay", "5512838", "007", 12);
                break;
            case 8://绣球
                PayControl.jaro.Call("Pay", "5512839", "008", 18);
                break;
        }
    }

    /// <summary>
    /// Grants coins or diamonds keyed by the same numbers as the Pay branches in Pay_HeroUse; for
    /// example, ID 6 adds 6888 coins, and ID 2 or any unlisted ID grants nothing.
    /// </summary>
    private void BuyHeroGift(int ID)
    {
        switch (ID)
        {
            case 3:
                PlayData.UpdateCoinNum(4888);
                break;
            case 5:
                PlayData.UpdateDiamond(68);
                break;
            case 6:
                PlayData.UpdateCoinNum(6888);
                break;
            case 7:
                PlayData.UpdateCoinNum(10888);
                break;
            case 8:
                PlayData.UpdateDiamond(88);
                break;
        }
    }
    /// <summary>
    /// 可能两处调用，1处GameUIController，1处UISelect
    /// </summary>
    public void CheckNonePieceBuy_Pet(int use)
    {
        if (!UIControl.Click_Buy)
        {
            UIControl.Click_Buy = true;
            Pay_PetUse();
        }
    }

    private int PetUse;
    private void Pay_PetUse()
    {
        // Outside the game UI the pet number comes from UISelect, not from ExternalUIController as
        // heroes do.
        if (UIControl.ISGameUI)
            PetUse = GameUIController.TryPet_Use;
        else
            PetUse = UISelect.Instance.Pet_Use;
        switch (PetUse)
        {
            case 2://金蝉子----钻石
                // Same flow as hero 2: a diamond price from row PetUse - 1, a local unlock and a
                // tip, while pet 3 goes through Pay.
                int Money = AdditionData.Pet_NeedMoney[PetUse - 1, 0];
                if (PlayData.Diamond >= Money)
                {
                    PlayData.UpdateDiamond(-Money);
                    if (UIControl.ISGameUI)
                        GameUIController.Instance.PayPetLock();
                    else
                        UISelect.Instance.PayPetLock();

                    if (NonePieceBuyUI)
                        PayUIHeroPet.Instance.OutUI();
                    PayControl.jaro.Call("TipPay", "获得宠物魅惑海神*1 ");
                }
                else
                    PayControl.jaro.Call("TipPay", "钻石不足!");
                break;
            case 3://福尔摩斯
                PayControl.jaro.Call("Pay", "5512848", "017", 10);
                break;
            default: break;
        }
    }

    /// <summary>
    /// A single fixed Pay call, guarded by the same Click_Buy flag as the other purchases.
    /// </summary>
    public void CheckNonePieceBuy_MaxLevel()
    {
        if (!UIControl.Click_Buy)
        {
            UIControl.Click_Buy = true;
            PayControl.jaro.Call("Pay", "5512843", "012", 12);
        }
    }

    public void CheckNonePieceBuy_Survival()
    {
        if (!UIControl.Click_Buy)
        {
            UIControl.Click_Buy = true;
            PayControl.jaro.Call("Pay", "5512840", "009", 2);
        }
    }
}
