/// <summary>
/// Takes four arguments, turns each into a block value and passes them in order to
/// CombinedOperation.Create, whose result it returns.
/// </summary>
internal sealed class FourInputOperator : PathElement
{
	public override int GetSize()
	{
		return 4;
	}

	public override Value2 Execute(Value2[] args, ScopeContext scope)
	{
		BlockValue first = args[0].GetBlockValue();
		BlockValue second = args[1].GetBlockValue();
		return CombinedOperation.Create(first, second, args[2].GetBlockValue(), args[3].GetBlockValue());
	}
}
