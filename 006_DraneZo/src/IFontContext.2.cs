/// <summary>
/// Replaces one font with another and reports pending changes and font state.
/// </summary>
internal interface IFontContext {
    void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool HasPendingChanges();
    IPageList GetFontState();
}
