/// <summary>
/// Exposes a binary payload with its hash, length, header and an encryption flag.
/// </summary>
[ElementKind((ApiLevel)2)]
internal interface IBinaryHolder
{
    byte[] GetBytes();
    byte[] GetHash();
    bool IsEncrypted();
    Header GetHeader();
    int GetLength();
}
