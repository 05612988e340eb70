/// <summary>
/// Font program formats numbered 0 to 3; TrueType is 0, so default(FontFormat) is TrueType.
/// </summary>
internal enum FontFormat : int {
    TrueType = 0,
    Type1 = 1,
    CompactFontFormat = 2,
    OpenType = 3,
}
