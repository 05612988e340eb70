/// <summary>
/// Marks a segment's place in a sequence: none, begin, continue or end.
/// </summary>
internal enum SegmentKind2
{
    None = 0,
    Begin = 1,
    Continue = 2,
    End = 3
}
