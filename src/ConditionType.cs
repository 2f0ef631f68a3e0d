/// <summary>
/// Two condition kinds, one based on time and one on distance.
/// </summary>
public enum ConditionType
{
	TimeCondition,
	DistanceCondition
}
