/// <summary>
/// Font variant choice; the values start at 1, so a default zero is neither member.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps = 2
}
