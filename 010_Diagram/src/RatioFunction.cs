/// <summary>
/// Evaluates the left operand, then the right, and divides them as doubles. A zero divisor gives
/// infinity or NaN instead of throwing.
/// </summary>
internal sealed class RatioFunction : BinaryOperation
{
    public RatioFunction(FunctionArgument dividend, FunctionArgument divisor)
        : base(dividend, divisor)
    {
    }

    public override double Evaluate(EvalContext context, NamedItemRegistry registry)
    {
        double num = left.Evaluate(context, registry);
        double num2 = right.Evaluate(context, registry);
        return num / num2;
    }

    public override string GetOperatorText()
    {
        return "Unary'/'";
    }
}
