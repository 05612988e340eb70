internal sealed partial class TijWrapper : TypedWrapper<RawOperand>
{
	/// <summary>
	/// Always builds a result with ResultCode.None, no source, and cdhn cast as owner.
	/// </summary>
	protected override OperandResult CreateDescriptor(EvalContext context)
	{
		return new OperandResult(ResultCode.None, (OperandSource)null, (ResultOwner)cdhn);
	}
}
