/// <summary>
/// Four quality grades, from Trash at 0 up to Epic at 3.
/// </summary>
public enum QualityType
{
	Trash,
	Normal,
	Excellent,
	Epic
}
