/// <summary>
/// A text node that hands a fixed index, name and code to its base.
/// </summary>
internal sealed class LegacyThemeReader : TextNodeBase {
    public LegacyThemeReader() : base(1, "showPictureIfCorrupt", 16613) {
    }
}
