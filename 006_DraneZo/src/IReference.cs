/// <summary>
/// Indirect reference carrying an object number and generation, with an offset, a length and a
/// reader. Its dictionary value can be resolved, replaced or unloaded, and IsResolved reports the
/// resolution state.
/// </summary>
internal interface IReference : IPdfElement, IDrawableNode
{
    long GetObjectNumber();

    void SetObjectNumber(long number);

    long GetGeneration();

    void SetGeneration(long generation);

    long GetOffset();

    IStreamReader GetReader();

    bool IsResolved();

    IDataDictionary Resolve();

    long GetLength();

    INodeContainer GetObject(int number, int generation);

    IDataDictionary GetValue();

    void SetValue(IDataDictionary value);

    void Unload();
}
