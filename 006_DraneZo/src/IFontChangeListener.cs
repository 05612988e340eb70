/// <summary>
/// Receives the old and new font when the font changes, and reports embedding and a font state.
/// </summary>
internal interface IFontChangeListener
{
    void OnFontChanged(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool IsFontEmbedded();
    IDocumentLayout GetFontState();
}
