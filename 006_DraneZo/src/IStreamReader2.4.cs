/// <summary>
/// Reads data from a named stream.
/// </summary>
internal interface IStreamReader2
{
    void Reset();

    string GetName();

    /// <summary>
    /// Use the returned count, not the requested count, as the number of bytes read.
    /// </summary>
    int Consume(byte[] buffer, int count);

    int Consume(byte[] buffer);
}
