/// <summary>
/// Turns one converter input into either an expression or an evaluated result.
/// </summary>
interface IExpressionFactory2
{
    IExpression CreateExpression(ConverterInput input);
    IExpressionResult Evaluate(ConverterInput input);
}
