/*
 * Gets text and visibility for a graphics state, builds an int-keyed string map of fonts, and
 * processes an indexed text-show operator.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal interface ITextExtractor
{
    string ExtractText(IGraphicsState state);

    bool IsTextVisible(IGraphicsState state);

    Dictionary<int, string> BuildFontMap(FontCollection fonts);

    void ProcessTextOperator(OperatorCollection operators, TextShowOperator textOperator, int index, IGraphicsState state);
}
