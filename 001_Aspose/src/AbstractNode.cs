/// <summary>
/// Abstract base with only a protected empty constructor, so only subclasses can be created.
/// </summary>
internal abstract class AbstractNode
{
	protected AbstractNode()
	{
	}
}
