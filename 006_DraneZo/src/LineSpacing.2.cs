/// <summary>
/// Three line-spacing choices, none, single and double, numbered 0 to 2.
/// </summary>
internal enum LineSpacing
{
    No = 0,
    Single = 1,
    Double = 2,
}
