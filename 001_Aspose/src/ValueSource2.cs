/// <summary>
/// Pairs an IByteStream with an ObjectIdentifier. The FromKey factories derive the stream from the
/// key through BinaryHelper, Value wraps the key in a FunctionWrapper, Count reports the stream's
/// position, and Open wraps the stream.
/// </summary>
internal sealed class ValueSource2 : IValueEntry
{
    private readonly IByteStream reader;
    private readonly ObjectIdentifier key;

    public ValueSource2(IByteStream baReader, ObjectIdentifier datum)
    {
        reader = baReader;
        key = datum;
    }

    public static ValueSource2 FromKey(ObjectIdentifier datum)
    {
        IByteStream va = BinaryHelper.kyy(datum);
        return new ValueSource2(va, datum);
    }

    public static ValueSource2 FromKey(string name)
    {
        return FromKey(BinaryHelper.kza(name));
    }

    public object Value()
    {
        return new FunctionWrapper(key);
    }

    public int Count()
    {
        return reader.Position();
    }

    public IStreamProvider2<IByteReader> Open()
    {
        return new StreamEntryWrapper(reader);
    }
}
