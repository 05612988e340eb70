/// <summary>
/// Abstract base whose subclasses must implement Visit against a content writer.
/// </summary>
internal abstract class ObjectVisitor
{
	public abstract void Visit(ContentWriter writer);
}
