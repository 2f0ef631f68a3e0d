/*
 * Holds the catalog of purchasable items as four parallel constant groups linked by a shared
 * suffix: a display name, a CT code, a CM code and a price. PayControl's switches accept either
 * code of an item and give the same reward for both, and each success reports the matching Price_
 * value to Statistics. PayControl also spells many CT codes as raw literals, so changing a CT
 * constant here does not update those cases.
 */
using UnityEngine;

public class PayData
{
    //*******************
    public const string Coin_Name = "金币*50000";
    public const string Diamond_Name = "钻石*200";

    public const string Hero_NGY_Name = "南宫遥";
    public const string Hero_MFSN_Name = "魔法少年";
    public const string Hero_LNRZ_Name = "灵能忍者";
    public const string Hero_GDSN_Name = "古典少女";
    public const string Hero_QWGZ_Name = "蔷薇公主";
    public const string Hero_SHTS_Name = "守护天使";

    public const string Survival_Name = "死亡复活";
    public const string Gift1_Name = "新手礼包";
    public const string Gift2_Name = "角色大礼包";
    public const string Gift3_Name = "宠物大礼包";
    public const string MaxLevel_Name = "一键满级";
    public const string SuperShiled_Name = "无敌冲刺";
    public const string DoubleScore_Name = "分数*2";
    public const string LifeAdd_Name = "生命+1";
    public const string Pet_MHHS_Name = "魅惑海神";
    public const string Pet_SHCL_Name = "深海沧龙";
    public const string MaxPower_Name = "体力全满";
    public const string HeroLevel4_Name = "升级人物到4级";
    public const string HeroLevel6_Name = "升级人物到6级";
    public const string HeroLevel8_Name = "升级人物到8级";
    public const string Use_SuperShield_Name = "无敌冲刺*3";
    public const string Use_Shield_Name = "护盾*3";
    public const string Use_Magent_Name = "磁铁*3";
    public const string Gift4_Name = "超值大礼包";

    //*******************
    public const string Coin_CT = "5512832";
    public const string Diamond_CT = "5512833";

    public const string Hero_NGY_CT = "5512834";
    public const string Hero_MFSN_CT = "5512835";
    public const string Hero_LNRZ_CT = "5512836";
    public const string Hero_GDSN_CT = "5512837";
    public const string Hero_QWGZ_CT = "5512838";
    public const string Hero_SHTS_CT = "5512839";

    public const string Survival_CT = "5512840";
    public const string Gift1_CT = "5512841";
    public const string Gift2_CT = "5512850";
    public const string Gift3_CT = "5512842";
    public const string MaxLevel_CT = "5512843";
    public const string SuperShiled_CT = "5512844";
    public const string DoubleScore_CT = "5512845";
    public const string LifeAdd_CT = "5512846";
    public const string Pet_MHHS_CT = "5512847";
    public const string Pet_SHCL_CT = "5512848";
    public const string MaxPower_CT = "5512849";
    public const string HeroLevel4_CT = "5512851";
    public const string HeroLevel6_CT = "5512852";
    public const string HeroLevel8_CT = "5512853";
    public const string Use_SuperShield_CT = "5512854";
    public const string Use_Shield_CT = "5512855";
    public const string Use_Magent_CT = "5512856";
    public const string Gift4_CT = "5512857";

    //*******************
    public const string Coin_CM = "001";
    public const string Diamond_CM = "002";

    public const string Hero_NGY_CM = "003";
    public const string Hero_MFSN_CM = "004";
    public const string Hero_LNRZ_CM = "005";
    public const string Hero_GDSN_CM = "006";
    public const string Hero_QWGZ_CM = "007";
    public const string Hero_SHTS_CM = "008";

    public const string Survival_CM = "009";
    public const string Gift1_CM = "010";
    public const string Gift2_CM = "019";
    public const string Gift3_CM = "011";
    public const string MaxLevel_CM = "012";
    public const string SuperShiled_CM = "013";
    public const string DoubleScore_CM = "014";
    public const string LifeAdd_CM = "015";
    public const string Pet_MHHS_CM = "016";
    public const string Pet_SHCL_CM = "017";
    public const string MaxPower_CM = "018";
    public const string HeroLevel4_CM = "020";
    public const string HeroLevel6_CM = "027";
    public const string HeroLevel8_CM = "022";
    public const string Use_SuperShield_CM = "023";
    public const string Use_Shield_CM = "024";
    public const string Use_Magent_CM = "025";
    public const string Gift4_CM = "032";
    //*******************
    public const int Price_Coin = 10;
    public const int Price_Diamond = 10;

    public const int Price_Hero_NGY = 3;
    public const int Price_Hero_MFSN = 5;
    public const int Price_Hero_LNRZ = 15;
    public const int Price_Hero_GDSN = 8;
    public const int Price_Hero_QWGZ = 12;
    public const int Price_Hero_SHTS = 18;

    public const int Price_Survival = 2;
    public const int Price_Gift1 = 1;
    public const int Price_Gift2 = 29;
    public const int Price_Gift3 = 12;
    public const int Price_MaxLevel = 12;
    public const int Price_SuperShiled = 20;
    public const int Price_DoubleScore = 15;
    public const int Price_LifeAdd = 15;
    public const int Price_Pet_MHHS = 5;
    public const int Price_Pet_SHCL = 10;
    public const int Price_MaxPower = 2;
    public const int Price_HeroLevel4 = 3;
    public const int Price_HeroLevel6 = 5;
    public const int Price_HeroLevel8 = 8;
    public const int Price_UseSuperShield = 3;
    public const int Price_UseShield = 3;
    public const int Price_UseMagent = 3;
    public const int Price_Gift4 = 29;

}
