/*
 * Maps fonts: a name and embedding flag per page, an int-keyed string map for a font collection,
 * and writing of text-show operators.
 */
using System.Collections.Generic;
internal interface IFontMapper
{
    string GetName(IPdfPage page);
    bool IsEmbedded(IPdfPage page);
    Dictionary<int, string> GetGlyphMap(DraneZo.Text.FontCollection fonts);
    void WriteText(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IPdfPage page);
}
