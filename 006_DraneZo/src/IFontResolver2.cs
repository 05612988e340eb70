/// <summary>
/// Maps a font argument to an IValueSetter through its only method, ResolveFont.
/// </summary>
internal interface IFontResolver2 {
    IValueSetter ResolveFont(ejd font);
}
