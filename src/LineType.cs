/// <summary>
/// Two line shapes, straight or curved, with Line as the default.
/// </summary>
public enum LineType
{
    Line,
    Curve,
}
