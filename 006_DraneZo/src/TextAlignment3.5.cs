/// <summary>
/// Integer alignment enum with normal and continuous horizontal plus left, centre and right, valued
/// 0 to 4.
/// </summary>
internal enum TextAlignment3 : int
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}
