/// <summary>
/// What a trial applies to: nothing, a hero or a pet. UITryUse compares against Hero.
/// </summary>
public enum TryType
{
    None,
	Hero,
    Pet
}
