/// <summary>
/// Builds an IEnvelopeSource from a RangeSpec and fetches start points, end points and segments by
/// index.
/// </summary>
internal interface IRangeFactory
{
    IEnvelopeSource CreateRange(RangeSpec p0);
    RangePoint GetStartPoint(int p0);
    RangePoint GetEndPoint(int p0);
    RangeSegment GetSegment(int p0);
}
