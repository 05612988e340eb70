/// <summary>
/// Raises the left operand to the power of the right operand.
/// </summary>
internal sealed class PowerFunction : BinaryOperation
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseArgument">The base.</param>
    /// <param name="exponentArgument">The exponent.</param>
    public PowerFunction(FunctionArgument baseArgument, FunctionArgument exponentArgument) : base(baseArgument, exponentArgument)
    {
    }

    /// <summary>
    /// Evaluates both operands and returns the first raised to the power of the second.
    /// </summary>
    /// <param name="context">The evaluation context.</param>
    /// <param name="registry">The registry of named items.</param>
    /// <returns>The power.</returns>
    public override double Evaluate(EvalContext context, NamedItemRegistry registry)
    {
        // The base is evaluated before the exponent.
        double baseValue = left.Evaluate(context, registry);
        double exponent = right.Evaluate(context, registry);
        // Math.Pow follows IEEE rules. For example, Pow(-8, 1/3.0) gives NaN and Pow(0, -1) gives
        // positive infinity, and neither throws.
        return System.Math.Pow(baseValue, exponent);
    }

    /// <summary>
    /// Returns the name of the Function instance expressed as a string.
    /// </summary>
    /// <returns>The operator text.</returns>
    public override string GetOperatorText()
    {
        return StringTable.GetString2(-231454252);
    }
}
