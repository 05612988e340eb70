/// <summary>
/// Horizontal line alignment choices: normal, left, centre, right and continuous.
/// </summary>
internal enum LineAlignment
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}
