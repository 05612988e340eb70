internal abstract partial class LazyFactoryBase
{
	private Curve curve;

	private DomainParameters6 domainParameters;

	/// <summary>
	/// Default entry: the algorithm of whatever cagh() returns; subclasses may override.
	/// </summary>
	protected virtual Curve BuildEntry()
	{
		return cagh().GetAlgorithm();
	}

	protected abstract DomainParameters6 CreateSpec();
}
