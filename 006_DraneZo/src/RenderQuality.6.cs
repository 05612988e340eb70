/// <summary>
/// Rendering quality levels whose values, from -1 through 4, line up with
/// System.Drawing.Drawing2D.SmoothingMode.
/// </summary>
internal enum RenderQuality : int
{
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4
}
