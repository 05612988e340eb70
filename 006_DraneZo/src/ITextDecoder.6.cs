/*
 * Decodes text under formatting options and checks whether it is empty. It also maps integer keys
 * to strings for a font collection and appends text-show operators.
 */
using System.Collections.Generic;

internal interface ITextDecoder {
    string Decode(IFormattingOptions options);
    bool IsEmpty(IFormattingOptions options);
    Dictionary<int, string> BuildFontMap(DraneZo.Text.FontCollection fonts);
    void AppendOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IFormattingOptions options);
}
