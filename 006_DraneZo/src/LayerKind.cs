/// <summary>
/// Layer ranks numbered from Default at 0 through Tertiary at 3.
/// </summary>
internal enum LayerKind : int
{
    Default = 0,
    Primary = 1,
    Secondary = 2,
    Tertiary = 3,
}
