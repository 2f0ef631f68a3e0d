/// <summary>
/// Three spawn rules, random, conditional or absolute, with Random as the default.
/// </summary>
public enum SpawnerRule
{
	Random,
	Conditional,
	Absolute
}
