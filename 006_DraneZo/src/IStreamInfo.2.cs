/// <summary>
/// Declares reset, length and header access for a stream's description.
/// </summary>
internal interface IStreamInfo
{
    void Reset();
    long GetLength();
    StreamHeader GetHeader();
}
