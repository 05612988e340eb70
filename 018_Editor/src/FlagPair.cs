/// <summary>
/// Holds two independent boolean flags on top of StyleState, each read and set through a same-named
/// method pair; both start false.
/// </summary>
internal sealed class FlagPair : StyleState
{
	private bool firstFlag;

	private bool secondFlag;

	public bool FirstFlag()
	{
		return this.firstFlag;
	}

	public void FirstFlag(bool value)
	{
		this.firstFlag = value;
	}

	public bool SecondFlag()
	{
		return this.secondFlag;
	}

	public void SecondFlag(bool value)
	{
		this.secondFlag = value;
	}
}
