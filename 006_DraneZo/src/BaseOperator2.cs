/// <summary>
/// Abstract base whose subclasses write their own header through a GraphicsWriter.
/// </summary>
internal abstract class BaseOperator2
{
public abstract void WriteHeader(GraphicsWriter writer);
}
