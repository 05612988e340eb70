/// <summary>
/// Returns its segments as a ConvertedValue array.
/// </summary>
internal interface ISegmentProvider
{
    ConvertedValue[] GetSegments();
}
