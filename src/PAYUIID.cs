/// <summary>
/// Seventeen purchase identifiers, numbered 0 to 16 in declaration order, with PayUICoin at 0.
/// </summary>
public enum PAYUIID
{
    PayUICoin,
    PayUIDiamond,
    PayUIStrength,
    PayUIGift1,
    PayUIGift2,
    PayUIGift3,
    PayUIHeroPet,
    PayUIMaxLevel,
    PayCoinScore,
    PayLife,
    PaySuperShiled,
    PayLifeAdd,
    PayDoubleScore,
    PayUIGift4,
    PaySuperShieldUse,
    PayShieldUse,
    PayMagentUse,
}
