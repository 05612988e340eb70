/// <summary>
/// A KeyWrapper built around a new ksp instance; it adds no members of its own.
/// </summary>
internal sealed class DefaultRenderContext : KeyWrapper
{
	public DefaultRenderContext()
		: base(new ksp())
	{
	}
}
