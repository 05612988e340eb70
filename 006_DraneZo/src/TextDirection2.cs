/// <summary>
/// Text direction, with left to right as 0 and therefore the default.
/// </summary>
internal enum TextDirection2
{
    LeftToRight,
    RightToLeft
}
