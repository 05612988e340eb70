/// <summary>
/// Multiplies the values of its two operands
/// </summary>
internal sealed class ProductFormula : BinaryOperation {

	public ProductFormula(FunctionArgument leftOperand, FunctionArgument rightOperand) : base(leftOperand, rightOperand) {
	}

	/// <summary>
	/// Evaluates left before right, with the same context and registry, then multiplies. Infinity
	/// or NaN from either side follows ordinary double arithmetic.
	/// </summary>
	public override double Evaluate(EvalContext context, NamedItemRegistry registry) {
		double leftValue = left.Evaluate(context, registry);
		double rightValue = right.Evaluate(context, registry);
		return leftValue * rightValue;
	}

	public override string GetOperatorText() {
		return StringTable.GetString2(-231418283);
	}
}
