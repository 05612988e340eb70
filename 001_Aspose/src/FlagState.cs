/// <summary>
/// Marks a result as present and latches an error on any true result; Resize clears both flags.
/// </summary>
internal sealed class FlagState : ConditionEvaluator
{
	public FlagState()
		: base()
	{
	}

	protected override void SetResult(bool b)
	{
		this.isPresent = true;
		if (b)
		{
			this.isError = true;
		}
	}

	public override void Resize(int n, int n1)
	{
		this.isPresent = false;
		this.isError = false;
	}
}
