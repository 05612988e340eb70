/// <summary>
/// Lists rendering quality modes from Invalid at -1 through AntiAlias at 4, with Default at 0.
/// </summary>
internal enum RenderingQuality
{
    Invalid = -1,

    Default = 0,

    HighSpeed = 1,

    HighQuality = 2,

    None = 3,

    AntiAlias = 4
}
