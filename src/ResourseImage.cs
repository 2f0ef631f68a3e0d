/*
 * Holds sprites assigned in the Unity inspector for level mission icons, for pet and character
 * name images (plain and paid variants) and for character skills. There is no logic here, so any
 * lookup by index happens elsewhere.
 */
using UnityEngine;

public class ResourseImage : MonoBehaviour {

    [Space(5)]
    [Header("关卡目标")]
    public Sprite Mission_Run;//生存
    public Sprite Mission_Score;//分数
    public Sprite Mission_Magnet;//吸取磁铁
    public Sprite Mission_DoubleCoin;//双倍金币
    public Sprite Mission_Giant;//变身巨人吃书包
    public Sprite Mission_Jetpack;//获得喷气
    public Sprite Mission_Shield;//获得护盾
    public Sprite Mission_SuperShield;//获得超级护盾
    public Sprite Mission_Coins;//获得金币
    public Sprite Mission_PowerUps;//获得道具(磁铁，护盾，双倍金币，喷气，超级护盾，巨人)

    [Space(1)]
    [Header("宠物名称")]
    public Sprite[] PetName = new Sprite[5];

    [Space(5)]
    [Header("宠物名称-计费")]
    public Sprite[] PetName_Pay = new Sprite[5];

    [Space(5)]
    [Header("人物名称")]
    public Sprite[] PlayerName = new Sprite[8];

    [Space(5)]
    [Header("人物名称-计费")]
    public Sprite[] PlayerName_Pay = new Sprite[8];

    [Space(5)]
    [Header("人物技能")]
    public Sprite[] PlayerSkill = new Sprite[7];

}
