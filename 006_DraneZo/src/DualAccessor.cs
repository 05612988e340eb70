/// <summary>
/// Abstract pair of accessors, each returning a vkz, which subclasses implement as primary and
/// secondary.
/// </summary>
internal abstract class DualAccessor
{
	public abstract vkz GetPrimary();

	public abstract vkz GetSecondary();
}
