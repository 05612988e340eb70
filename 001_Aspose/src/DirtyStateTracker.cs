/// <summary>
/// Records that some result was set and clears isError once any false result arrives; Resize resets
/// both flags to their starting values.
/// </summary>
internal sealed class DirtyStateTracker : ConditionEvaluator
{
	public DirtyStateTracker()
	{
		this.isError = true;
	}

	protected override void SetResult(bool result)
	{
		this.isPresent = true;
		if (!result)
		{
			this.isError = false;
		}
	}

	public override void Resize(int first, int second)
	{
		this.isPresent = false;
		this.isError = true;
	}
}
