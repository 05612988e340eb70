/// <summary>
/// Evaluates an expression with a format over a string source, either whole or over int ranges.
/// </summary>
internal interface IStringEvaluator
{
    bool IsValid();
    IStringSource Evaluate(IStringSource source, string expression, string format);
    IStringSource EvaluateRange(IStringSource source, int[][] ranges, string expression, string format);
}
