/// <summary>
/// Alignment codes 0 to 4: normal horizontal, left, centre, right and continuous horizontal.
/// </summary>
internal enum TextAlignment3 : int
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}
