/// <summary>
/// Mission goals: run a distance, reach a score, or collect coins or named power-ups.
/// </summary>
public enum MissionType
{
    RunDistance,
    GetScore,
    CollectCoins,
    CollectPowerUps,
    CollectMagnet,
    CollectDoubleCoin,
    CollectAccelerator,
    CollectShield,
    CollectSuperShield,
    CollectJetpack,
    CollectGiant,
}
