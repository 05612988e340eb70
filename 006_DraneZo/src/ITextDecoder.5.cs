/*
 * Text-show decoder that decodes text and tests for spaces via an evaluator, maps widths per font,
 * and applies an operator at an index.
 */
using DraneZo;

internal interface ITextDecoder
{
    string DecodeText(IFormulaEvaluator evaluator);

    bool IsSpace(IFormulaEvaluator evaluator);

    System.Collections.Generic.Dictionary<int, string> GetWidths(DraneZo.Text.FontCollection fonts);

    void ApplyOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IFormulaEvaluator evaluator);
}
