/// <summary>
/// Receives attribute values as CharSource, keyed either by integer index or by string name.
/// </summary>
internal interface IAttributeSink
{
    void Add(int index, CharSource value);

    void Add(string name, CharSource value);
}
