/// <summary>
/// Two font variants; numbering starts at one, so zero matches no named member.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps = 2
}
