/// <summary>
/// Lists render-quality modes, with Invalid at -1 and Default at zero.
/// </summary>
internal enum RenderQuality
{
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4,
}
