/// <summary>
/// Invalid is -1 and the rest run from 0 to 4, so default(ImageRenderQuality) is Default, not
/// Invalid.
/// </summary>
internal enum ImageRenderQuality
{
    Invalid = -1,
    Default,
    HighSpeed,
    HighQuality,
    None,
    AntiAlias
}
