/// <summary>
/// Four change modes, with None first and so the default, then Random, Keep and Absolutely.
/// </summary>
public enum CurverChangeType
{
	None,
	Random,
	Keep,
	Absolutely
}
