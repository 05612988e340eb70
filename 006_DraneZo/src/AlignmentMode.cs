/// <summary>
/// Horizontal alignment options stored as ints 0 to 4, including a normal mode and a continuous
/// mode.
/// </summary>
internal enum AlignmentMode : int
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}
