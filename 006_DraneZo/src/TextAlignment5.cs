/// <summary>
/// Five horizontal alignment codes, from normal through left, centre and right to continuous.
/// </summary>
internal enum TextAlignment5 : int {
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}
