/// <summary>
/// Wraps streams in a RunLengthEncoder and writes one fixed name–value attribute pair for that
/// filter.
/// </summary>
internal sealed class StreamWrapper : StreamFilter
{
    internal override System.IO.Stream Wrap(System.IO.Stream stream)
    {
        return new RunLengthEncoder(stream);
    }

    internal override void __nd8dcb6e2fef8d83e92e32add(AttributeWriter writer)
    {
        writer.fjjo(StringTable5.Lookup(-845089386), StringTable5.Lookup(-845089134));
    }
}
