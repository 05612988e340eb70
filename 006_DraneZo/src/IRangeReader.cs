/// <summary>
/// Read writes to a binary writer and returns a long; Fetch takes the context by ref, so it can
/// replace the caller's reference.
/// </summary>
internal interface IRangeReader
{
    long Read(IBinaryWriter writer, IStyleContext2 context);
    void Fetch(IStreamReader reader, ref IStyleContext2 context);
}
