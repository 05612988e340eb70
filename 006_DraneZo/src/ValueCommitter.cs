/// <summary>
/// Commits the context's value, flagging whether its kind is Final.
/// </summary>
internal sealed class ValueCommitter : GuardedOperation {
	protected override void Execute() {
		ValueChange change = GetContext() as ValueChange;
		GetCurrentHandler().Commit(change.GetValue(), change.GetKind() == CommitInfo.CommitKind.Final);
	}
}
