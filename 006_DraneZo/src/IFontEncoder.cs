/*
 * Per-font name and symbolic queries on a FontProgramRef, an int-keyed name map built for a
 * FontCollection, and Encode, which applies a font to a text-show operator at a given index.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal interface IFontEncoder
{
    string GetFontName(FontProgramRef font);

    bool IsSymbolic(FontProgramRef font);

    Dictionary<int, string> GetFontNames(FontCollection fonts);

    void Encode(OperatorCollection operators, TextShowOperator textOperator, int index, FontProgramRef font);
}
