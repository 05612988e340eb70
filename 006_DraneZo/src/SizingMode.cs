/// <summary>
/// Three modes numbered 0 to 2, so Auto is the default value.
/// </summary>
internal enum SizingMode : int
{
    Auto,
    Fixed,
    Fit,
}
