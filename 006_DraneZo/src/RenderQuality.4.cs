/// <summary>
/// Lists render quality choices, with -1 standing for Invalid and 0 for Default.
/// </summary>
internal enum RenderQuality : int
{
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4,
}
