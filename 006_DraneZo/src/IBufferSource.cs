/// <summary>
/// Exposes a byte buffer together with its hash, header, length and validity.
/// </summary>
internal interface IBufferSource
{
    byte[] GetBytes();

    byte[] GetHash();

    bool IsValid();

    HeaderInfo2 GetHeader();

    int GetLength();
}
