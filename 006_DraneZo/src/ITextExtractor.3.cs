/*
 * Gets text and a space check per IFormulaEngine, maps int keys to strings for a FontCollection,
 * and extracts from a TextShowOperator within an OperatorCollection.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using System.Collections.Generic;

internal interface ITextExtractor
{
    string GetText(IFormulaEngine arg0);

    bool IsSpace(IFormulaEngine arg0);

    Dictionary<int, string> GetFontMap(FontCollection arg0);

    void Extract(OperatorCollection arg0, TextShowOperator arg1, int arg2, IFormulaEngine arg3);
}
