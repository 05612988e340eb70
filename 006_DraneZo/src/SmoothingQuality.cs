/// <summary>
/// Default is 0, so an unset value means Default, while Invalid is -1.
/// </summary>
internal enum SmoothingQuality : int
{
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4,
}
