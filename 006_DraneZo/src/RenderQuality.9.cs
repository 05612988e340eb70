/// <summary>
/// Rendering quality levels, where -1 marks an invalid value and 0 is the default.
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
