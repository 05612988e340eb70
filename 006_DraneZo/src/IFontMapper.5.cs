/*
 * Maps font descriptors to names and support checks, builds an integer-to-string map from a font
 * collection, and replaces a text-show operator at a given index in an operator collection.
 */
using System.Collections.Generic;

internal interface IFontMapper
{
    string GetFontName(IFontDescriptor3 descriptor);
    bool IsSupported(IFontDescriptor3 descriptor);
    Dictionary<int, string> BuildCharMap(DraneZo.Text.FontCollection fonts);
    void ReplaceOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IFontDescriptor3 descriptor);
}
