/// <summary>
/// Three game modes, Level, Endless and None, with Level as the default value.
/// </summary>
public enum RGameMode 
{
	Level, Endless, None
}
