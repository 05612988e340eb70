/// <summary>
/// Line spacing choices; No, at zero, is the default value.
/// </summary>
internal enum LineSpacing
{
    No = 0,
    Single = 1,
    Double = 2,
}
