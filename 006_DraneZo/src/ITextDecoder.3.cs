/*
 * Text decoder. It gives character names and a can-decode check for an expression evaluator, and
 * builds an int-to-name map from a FontCollection. It applies a TextShowOperator at an index
 * within an OperatorCollection.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal interface ITextDecoder
{
    string GetCharName(IExpressionEvaluator evaluator);
    bool CanDecode(IExpressionEvaluator evaluator);
    Dictionary<int, string> BuildCharMap(FontCollection fonts);
    void Apply(OperatorCollection operators, TextShowOperator showOperator, int index, IExpressionEvaluator evaluator);
}
