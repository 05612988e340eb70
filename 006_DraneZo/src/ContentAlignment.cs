/// <summary>
/// Names content alignment modes. Center is zero, so it is the default value.
/// </summary>
internal enum ContentAlignment
{
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4
}
