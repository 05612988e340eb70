internal interface ITextMapper
{
    void MapText(FontProgram source, FontProgram target, IDocumentNode node);
    void MapText(ITextPair source, ITextPair target);
    /// <summary>
    /// Keys and values are both DraneZo.Text.Font, so each entry maps one font to another.
    /// </summary>
    System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> FontMap();
}
