/// <summary>
/// An operand whose text comes from a table lookup and that always evaluates to 1.
/// </summary>
internal sealed class ControlWordTerminator : OperandBase
{
	public override string GetText()
	{
		return StringTable5.Lookup(-845074315);
	}

	public override int Evaluate(RtfContext context)
	{
		return 1;
	}
}
