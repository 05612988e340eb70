/// <summary>
/// Eight segment kinds with implicit values 0 through 7.
/// </summary>
internal enum SegmentKind
{
    Kind0,
    Kind1,
    Kind2,
    Kind3,
    Kind4,
    Kind5,
    Kind6,
    Kind7
}
