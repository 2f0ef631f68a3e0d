/// <summary>
/// Three selectable categories, hero, pet and tool, numbered 0 to 2.
/// </summary>
public enum SelectID
{
    HERO,
    PET,
    TOOL,
}
