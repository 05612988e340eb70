/// <summary>
/// Returns the left operand's value unless BigIntegerHelper reports it empty. In that case it falls
/// back to the right operand: either a constant built once from an identifier, or a separately
/// created evaluator.
/// </summary>
internal sealed class ConditionalPaintSource : Evaluator
{
	private readonly Evaluator primary;

	private readonly Evaluator fallback;

	private readonly Value2 constant;

	public ConditionalPaintSource(BinaryNode node) : base(node)
	{
		this.primary = Evaluator.Create(node.GetLeft());
		IdentifierNode identifier = node.GetRight() as IdentifierNode;
		if (identifier != null)
		{
			this.constant = ConstantFactory.FromIdentifier(identifier);
		}
		else
		{
			this.fallback = Evaluator.Create(node.GetRight());
		}
	}

	public override Value2 Evaluate(PageContext2 context)
	{
		// Only this entry point sets the canvas; EvaluateObject evaluates without it.
		context.SetCanvas(this.Canvas);
		return this.EvaluateCore(context);
	}

	protected override object EvaluateObject(PageContext2 context)
	{
		return this.EvaluateCore(context);
	}

	private Value2 EvaluateCore(PageContext2 context)
	{
		Value2 value = this.primary.Evaluate(context);
		if (!BigIntegerHelper.IsEmpty(value))
		{
			return value;
		}
		Value2 value2 = this.constant;
		if (value2 == null)
		{
			return this.fallback.Evaluate(context);
		}
		return value2;
	}
}
