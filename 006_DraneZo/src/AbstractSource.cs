/// <summary>
/// Abstract base pairing a support check with a method that returns an ISource2; subclasses supply
/// both.
/// </summary>
internal abstract class AbstractSource : ISourceBase
{
	public abstract bool IsSupported();

	public abstract ISource2 GetSource();
}
