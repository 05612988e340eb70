/// <summary>
/// Abstract base with only a protected constructor, so only subclasses can create instances.
/// </summary>
internal abstract class ExtensibleBase
{
	protected ExtensibleBase() { }
}
