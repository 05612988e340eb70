/// <summary>
/// Rendering quality modes numbered from Invalid at -1 up to AntiAlias at 4.
/// </summary>
internal enum RenderQuality
{
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4
}
