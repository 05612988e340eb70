/// <summary>
/// Pair6 built with fixed values 1 and 5, carrying an InnerState.
/// </summary>
internal sealed class ResultState : Pair6
{
	public ResultState(InnerState uitext) : base(1, 5)
	{
		innerState = uitext;
	}

	public InnerState GetInnerState()
    {
		return innerState;
	}

	private InnerState innerState;
}
