/// <summary>
/// Normal is 1 and SmallCaps implicitly 2, so the default value 0 matches neither member.
/// </summary>
internal enum FontVariant
{
    Normal = 1,

    SmallCaps,
}
