/*
 * Wraps the Umeng analytics calls the game uses: session start with a channel ID, paid purchases
 * tagged by the Tool enum, level start, finish and fail, and a death event keyed by DeadEventID.
 */
using UnityEngine;

public class Statistics : MonoBehaviour
{

    public static string DeadEventID = "DeadEvent";//死亡人数统计事件

    /// <summary>
    /// Purchases are reported with ToString, so renaming a member changes the item name in the
    /// reports.
    /// </summary>
    public enum Tool
    {
        Coin,
        Diamond,
        Hero_NGY,
        Hero_MFSN,
        Hero_LNRZ,
        Hero_GDSN,
        Hero_QWGZ,
        Hero_SHTS,
        Survival,
        Gift1,
        Gift2,
        Gift3,
        MaxLevel,
        SuperShiled,
        DoubleScore,
        LifeAdd,
        Pet_MHHS,
        Pet_SHCL,
        MaxPower,
        HeroLevel4,
        HeroLevel6,
        HeroLevel8,
        UseSuperShiled,
        UseShiled,
        UseMagent,
        Gift4,
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public static void StartGame(string channelID)
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", channelID);
    }

    /// <summary>
    /// 付费购买道具
    /// </summary>
    /// <param name="tool"></param>
    public static void PayMoneyAndBuyTool(Tool tool, double price)
    {

        // Sends the same value as both the paid amount and the item price, with a quantity of 1
        // and the fixed PaySource.电信 source. For example, Gift4 at 29 reports 29 twice.
        Umeng.GA.Pay(price, Umeng.GA.PaySource.电信, tool.ToString(), 1, price);
    }

    /// <summary>
    /// 开始每一关
    /// </summary>
    /// <param name="level"></param>
    public static void StartLevel(string level)
    {
        Umeng.GA.StartLevel(level);
    }

    /// <summary>
    /// 完成每一关
    /// </summary>
    /// <param name="level"></param>
    public static void SuccessLevel(string level)
    {
        Umeng.GA.FinishLevel(level);
    }

    /// <summary>
    /// 失败每一关
    /// </summary>
    /// <param name="level"></param>
    public static void FailedLevel(string level)
    {
        Umeng.GA.FailLevel(level);
    }

    /// <summary>
    /// 玩家死亡事件
    /// </summary>
    /// <param name="level"></param>
    public static void DeadEvent(string level)
    {
        // Records the level string under the DeadEventID event, so every death is counted under
        // one event name.
        Umeng.Analytics.Event(DeadEventID, level);
    }
}

public class UseChannelID : MonoBehaviour
{
    public static string ChannelName = "yyh-80001020";
}
