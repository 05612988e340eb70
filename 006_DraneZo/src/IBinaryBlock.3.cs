/// <summary>
/// Exposes a byte block as processed and raw data, with its length and its encryption state and
/// key.
/// </summary>
[ComponentVersion(AttributeTarget.Extended)]
internal interface IBinaryBlock
{
    byte[] GetData();
    byte[] GetRawData();
    bool IsEncrypted();
    EncryptionKey GetKey();
    int GetLength();
}
