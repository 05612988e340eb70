/// <summary>
/// Holds two CrfEntry values, set only by the constructor and read back through two getters.
/// </summary>
internal sealed class CrfPair
{
	private CrfEntry first;

	private CrfEntry second;

	internal CrfPair(CrfEntry first, CrfEntry second)
	{
		this.first = first;
		this.second = second;
	}

	public CrfEntry GetFirst()
	{
		return this.first;
	}

	public CrfEntry GetSecond()
	{
		return this.second;
	}
}
