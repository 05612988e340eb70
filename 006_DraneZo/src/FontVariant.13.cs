/// <summary>
/// Two variants numbered from 1, so a default-initialised field holds 0, which matches neither.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps = 2
}
