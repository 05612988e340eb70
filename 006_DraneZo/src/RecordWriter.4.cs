/// <summary>
/// Abstract base whose subclasses write their data to a Writer.
/// </summary>
internal abstract class RecordWriter
{
    public abstract void Write(Writer writer);
}
