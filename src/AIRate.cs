/// <summary>
/// A serializable pair of an AI count and a float rate, for Unity to store.
/// </summary>
[System.Serializable]
public struct AIRate{
    public int CurrentAICount;
    public float Rate;
}
