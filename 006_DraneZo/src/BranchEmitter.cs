/// <summary>
/// Reads the context as a Condition and, through the current handler's emitter, emits a branch to
/// the true target when the condition is met and to the false target otherwise.
/// </summary>
internal sealed class BranchEmitter : GuardedOperation
{
	protected override void Execute()
	{
		Condition condition = GetContext() as Condition;
		if (condition.IsMet())
		{
			GetCurrentHandler().GetEmitter().EmitTrueBranch(condition.GetTrueTarget());
		}
		else
		{
			GetCurrentHandler().GetEmitter().EmitFalseBranch(condition.GetFalseTarget());
		}
	}
}
