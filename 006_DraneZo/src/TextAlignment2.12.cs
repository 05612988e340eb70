/// <summary>
/// Alignment modes numbered 0 to 4, with default value 0 being NormalHorizontal.
/// </summary>
internal enum TextAlignment2 : int
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4
}
