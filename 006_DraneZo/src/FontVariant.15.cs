/// <summary>
/// Normal is set to 1, so SmallCaps is 2 and the default value 0 matches neither member.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps
}
