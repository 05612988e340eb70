/// <summary>
/// Shared factory that wraps each given JSON writer in a WrappedJsonWriter linked back to itself.
/// </summary>
internal sealed class WrapperFactory : WriterFactoryBase
{
    public static readonly WrapperFactory Instance = new WrapperFactory();
    protected internal override JsonWriterWrapper CreateWriter(JsonWriterBase writer) { return new WrappedJsonWriter(writer, this); }
}
