/// <summary>
/// Maps text runs to font names and embedding status, indexes a FontCollection by int, and applies
/// a text-show operator at an index in an operator collection.
/// </summary>
internal interface ITextFontMapper
{
    string GetFontName(ITextRun run);
    bool IsFontEmbedded(ITextRun run);
    System.Collections.Generic.Dictionary<int, string> BuildFontIndex(DraneZo.Text.FontCollection fonts);
    void ApplyTextShow(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textShow, int index, ITextRun run);
}
