/// <summary>
/// Font variant selector; values start at 1, so a default-initialized FontVariant (0) matches
/// neither member.
/// </summary>
internal enum FontVariant : int {
    Normal = 1,
    SmallCaps = 2,
}
