/*
 * Keys and filters fonts, builds an index-to-name map for a collection, and applies a text-show
 * operator at a list position.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using System.Collections.Generic;

internal interface IFontDecoder
{
    string GetFontKey(IFontProgram font);
    bool IsSupported(IFontProgram font);
    Dictionary<int, string> BuildFontMap(FontCollection fonts);

    void ApplyTextOperator(
        OperatorCollection operators,
        TextShowOperator textOperator,
        int index,
        IFontProgram font
    );
}
