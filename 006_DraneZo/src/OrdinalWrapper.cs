/// <summary>
/// A ResolutionException that also carries an ordinal, passing the counter state to its base.
/// </summary>
internal sealed class OrdinalWrapper : ResolutionException
{
	public int ordinal;

	public OrdinalWrapper(int ordinal, ICounterState state) : base(state)
	{
		this.ordinal = ordinal;
	}
}
