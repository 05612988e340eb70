/// <summary>
/// Segment that can test a double against its range and normalize a value, given a default.
/// </summary>
internal interface CurveBase : ISegment
{
    bool IsInRange(double value);

    double Normalize(double defaultValue);
}
