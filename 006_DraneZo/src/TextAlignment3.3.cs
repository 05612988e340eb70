/// <summary>
/// Text alignment: centered, or left, right or fully justified, numbered 0 to 3.
/// </summary>
internal enum TextAlignment3
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}
