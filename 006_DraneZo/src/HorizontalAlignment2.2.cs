/// <summary>
/// Five horizontal alignment modes, from NormalHorizontal at zero to ContinuousHorizontal at four.
/// </summary>
internal enum HorizontalAlignment2
{
    NormalHorizontal,
    Left,
    Centre,
    Right,
    ContinuousHorizontal
}
