/// <summary>
/// Pushes its fixed TextTemplate onto the operand stack as a VariantValue each time it is visited.
/// </summary>
internal sealed class PayloadNode : ValueValidator2
{
	private readonly TextTemplate template;

	public PayloadNode(TextTemplate a)
	{
		template = a;
	}

	public override void Accept(OperandStack a)
	{
		OperandStack stack = a;
		TextTemplate item = template;
		stack.Push((VariantValue)(ValueValidator2)item);
	}
}
