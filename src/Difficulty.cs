/// <summary>
/// Four difficulty steps, from Easy at 0 up to Hell at 3.
/// </summary>
public enum Difficulty
{
	Easy,
	Normal,
	Hard,
	Hell
}
