/// <summary>
/// Declares setting current and previous fonts, a same-font check, and a fallback content builder.
/// </summary>
internal interface IFontSwitcher {
    void SetFonts(DraneZo.Text.Font current, DraneZo.Text.Font previous);

    bool IsSameFont();

    IContentBuilder GetFallback();
}
