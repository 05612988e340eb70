/// <summary>
/// Image metrics contract that also exposes integer start and end indexes.
/// </summary>
internal interface IIndexRange : IImageMetrics
{
    int GetStart();
    int GetEnd();
}
