/// <summary>
/// Walks segments with current, next, has-next, has-previous and reset operations.
/// </summary>
internal interface ISegmentCursor
{
    lst GetCurrentSegment();

    kda GetNextSegment();

    bool HasNext();

    bool HasPrevious();

    void ResetCursor();
}
