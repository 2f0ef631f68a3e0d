/*
 * Defines a ScriptableObject asset, created through the Runner/Create Upgrade Data menu, that
 * holds number tables for eight heroes and three pets: life, upgrade cost, score and coin bonuses,
 * and skill cooldown. Each numeric suffix selects one hero or pet, and each array holds one value
 * per entry position. The array sizes set here are only defaults; the lengths saved in the asset
 * decide which index range is valid.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Runner/Create Upgrade Data")]
public class UpgradeData : ScriptableObject
{
    [Space(1)]
    [Header("英雄生命值")]
    public int[] HeroLevel_Life_1 = new int[8];
    public int[] HeroLevel_Life_2 = new int[8];
    public int[] HeroLevel_Life_3 = new int[8];
    public int[] HeroLevel_Life_4 = new int[8];
    public int[] HeroLevel_Life_5 = new int[8];
    public int[] HeroLevel_Life_6 = new int[8];
    public int[] HeroLevel_Life_7 = new int[8];
    public int[] HeroLevel_Life_8 = new int[8];

    [Space(3)]
    [Header("英雄升级消耗")]
    public int[] Hero_NeedMoney_1 = new int[8];
    public int[] Hero_NeedMoney_2 = new int[8];
    public int[] Hero_NeedMoney_3 = new int[8];
    public int[] Hero_NeedMoney_4 = new int[8];
    public int[] Hero_NeedMoney_5 = new int[8];
    public int[] Hero_NeedMoney_6 = new int[8];
    public int[] Hero_NeedMoney_7 = new int[8];
    public int[] Hero_NeedMoney_8 = new int[8];

    [Space(3)]
    [Header("英雄分数加成")]
    public float[] HeroScoreAddition_1 = new float[8];
    public float[] HeroScoreAddition_2 = new float[8];
    public float[] HeroScoreAddition_3 = new float[8];
    public float[] HeroScoreAddition_4 = new float[8];
    public float[] HeroScoreAddition_5 = new float[8];
    public float[] HeroScoreAddition_6 = new float[8];
    public float[] HeroScoreAddition_7 = new float[8];
    public float[] HeroScoreAddition_8 = new float[8];

    [Space(3)]
    [Header("英雄金币加成")]
    public float[] HeroCoinAddition_1 = new float[8];
    public float[] HeroCoinAddition_2 = new float[8];
    public float[] HeroCoinAddition_3 = new float[8];
    public float[] HeroCoinAddition_4 = new float[8];
    public float[] HeroCoinAddition_5 = new float[8];
    public float[] HeroCoinAddition_6 = new float[8];
    public float[] HeroCoinAddition_7 = new float[8];
    public float[] HeroCoinAddition_8 = new float[8];

    [Space(3)]
    [Header("英雄技能CD")]
    public float[] HeroSkillTime_3 = new float[8];
    public float[] HeroSkillTime_4 = new float[8];
    public float[] HeroSkillTime_5 = new float[8];
    public float[] HeroSkillTime_6 = new float[8];
    public float[] HeroSkillTime_7 = new float[8];
    public float[] HeroSkillTime_8 = new float[8];

    [Space(3)]
    [Header("宠物分数加成")]
    public float[] PetScoreAddition_1 = new float[20];
    public float[] PetScoreAddition_2 = new float[20];
    public float[] PetScoreAddition_3 = new float[20];

    [Space(3)]
    [Header("宠物金币加成")]
    public float[] PetCoinAddition_1 = new float[20];
    public float[] PetCoinAddition_2 = new float[20];
    public float[] PetCoinAddition_3 = new float[20];

    [Space(3)]
    [Header("宠物升级消耗")]
    public int[] Pet_NeedMoney_1 = new int[20];
    public int[] Pet_NeedMoney_2 = new int[20];
    public int[] Pet_NeedMoney_3 = new int[20];

    [Space(3)]
    [Header("宠物技能CD")]
    public float[] PetSkillTime_2 = new float[20];
    public float[] PetSkillTime_3 = new float[20];
}
