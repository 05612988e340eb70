/// <summary>
/// Resolves FontProgram names and embedding, maps a font collection to int-keyed names, and
/// replaces a text-show operator at a given index with a font.
/// </summary>
internal interface IFontResolver2
{
    string GetFontName(FontProgram font);
    bool IsEmbedded(FontProgram font);
    System.Collections.Generic.Dictionary<int, string> MapFonts(DraneZo.Text.FontCollection fonts);
    void ReplaceOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textShowOperator, int index, FontProgram font);
}
