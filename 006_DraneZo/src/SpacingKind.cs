/// <summary>
/// Three spacing values, No, Single and Double, numbered 0 to 2.
/// </summary>
internal enum SpacingKind
{
    No = 0,
    Single = 1,
    Double = 2
}
