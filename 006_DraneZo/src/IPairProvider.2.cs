/// <summary>
/// Supplies two expression evaluators, a first and a second.
/// </summary>
internal interface IPairProvider
{
    IExpressionEvaluator GetFirst();
    IExpressionEvaluator GetSecond();
}
