/*
 * Gathers the resource paths of UI prefabs as static strings, grouped into home-screen, in-game,
 * treasure and paid panels, plus a teaching screen. The paths are relative and carry no file
 * extension. The fields are static but not readonly, so any code may reassign one at runtime, and
 * every later read sees the new value.
 */
using UnityEngine;

/// <summary>
/// UI路径
/// </summary>
public class UISourse {

    //---------ExternalUI-----------

    public static string Path_ExternalUI = "UI/ExternalUI/ExternalUI";//外部主页UI预设
    public static string Path_Sign = "UI/ExternalUI/SignUI";//签到弹窗
    public static string Path_Set = "UI/ExternalUI/SettingUI";//设置面板
    public static string Path_ExitUI = "UI/ExternalUI/ExitUI";//退出游戏面板
    public static string Path_ReayUI = "UI/ExternalUI/ReadyUI";//准备面板

    //---------GameUI-----------
    public static string Path_Pause = "UI/GameUI/PauseUI";//游戏暂停面板
    public static string Path_SuccessLevel = "UI/GameUI/SuccessUI_Level";//关卡模式胜利结算面板
    public static string Path_SuccessEnd = "UI/GameUI/SuccessUI_Endless";//无尽模式结算面板
    public static string Path_Failed = "UI/GameUI/FailedUI_Level";//游戏失败结算面板
    public static string Path_GameReady = "UI/GameUI/GameUI_Ready";//游戏准备面板

    public static string Path_UIBox = "UI/Treasure/TreasureUI";//游戏宝箱面板
    public static string Path_Box = "UI/Treasure/Treasure";//游戏宝箱主面板
    public static string Path_BoxCoin = "UI/Treasure/GetCoin";//游戏宝箱金币面板
    public static string Path_BoxDiamond = "UI/Treasure/GetDiamond";//游戏宝箱钻石面板

    //---------PayUI-----------
    public static string path_PaySurvival = "UI/PayUI/PayUI_Revive";//游戏付费复活面板
    public static string path_PayCoin = "UI/PayUI/PayUI_Coin";//游戏付费金币面板
    public static string path_PayDiamond = "UI/PayUI/PayUI_Diamond";//游戏付费钻石面板
    public static string path_PayStrength = "UI/PayUI/PayUI_Strength";//游戏付费精力值面板
    public static string path_PayGift1 = "UI/PayUI/PayUI_Gift_1";//游戏付费巨人礼包面板
    public static string path_PayGift2 = "UI/PayUI/PayUI_Gift_2";//游戏付费钻石礼包
    public static string path_PayGift3 = "UI/PayUI/PayUI_Gift_3";//游戏付费超级大礼包
    public static string path_PayGift4 = "UI/PayUI/PayUI_Gift_4";//付费机器人小礼包
    public static string path_PayHeroPet = "UI/PayUI/PayUI_HeroPet";//游戏付费精灵面板
    public static string path_PayMaxLevel = "UI/PayUI/PayUI_MaxLevel";//付费满级面板
    public static string path_PayCoinScore = "UI/PayUI/PayUI_CoinScore";//付费金币与积分面板
    public static string path_PayLife = "UI/PayUI/PayUI_Life";//付费关卡满血生命
    public static string path_PaySuperShiled = "UI/PayUI/PayUI_StartSkill_1";//付费超级盾开机技能
    public static string path_PayLifeAdd = "UI/PayUI/PayUI_StartSkill_2";//付费加一条命开机技能
    public static string path_PayDoubleScore = "UI/PayUI/PayUI_StartSkill_3";//付费双倍积分开机技能
    /// <summary>
    /// Although it is listed with the paid panels, this path points into the GameUI folder.
    /// </summary>
    public static string path_GiantTip = "UI/GameUI/GiantPotionUI";//游戏组当巨人提示界面
    /// <summary>
    /// Unlike every other path here, this one has no UI prefix and sits under Teach.
    /// </summary>
    public static string path_Tearch = "Teach/Teach";//游戏教学界面
    public static string Path_TryStart = "UI/GameUI/TryUI_Start";//游戏试用面板
    public static string Path_TryEnd = "UI/GameUI/TryUI_End";//游戏试用结束面板
    /// <summary>
    /// The tool purchase panel uses the capitalized Path_ prefix, yet its prefab sits in the PayUI
    /// folder.
    /// </summary>
    public static string Path_ToolBuy = "UI/PayUI/PayUI_Tool";//购买道具
}
