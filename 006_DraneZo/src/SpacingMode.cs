/// <summary>
/// Spacing options numbered 0 through 2: none, single or double.
/// </summary>
internal enum SpacingMode : int
{
    No = 0,
    Single = 1,
    Double = 2,
}
