/// <summary>
/// Initialize compiles the configured expression once. Each Emit then evaluates it against the
/// given context and wraps the value and the expression's properties as an Expression result, so
/// Initialize has to run first.
/// </summary>
internal sealed class PacketBuilder : WrapperBase<ExpressionStatement>
{
    private ExpressionBase expression;

    protected override void Initialize(EvaluationContext2 context)
    {
        this.expression = ExpressionBase.Compile(AppConfig.GetExpression());
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        return new GraphicsState6(ResultKind2.Expression, this.expression.Evaluate(context), this.expression.Properties);
    }
}
