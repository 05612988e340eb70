/// <summary>
/// Hashes, encodes or signs byte data or text with a string key; ComputeHash also takes an
/// algorithm choice.
/// </summary>
internal interface IHashProvider
{
    string ComputeHash(byte[] data, HashAlgorithmKind algorithm, string key);

    string Encode(byte[] data, string key);
    string Sign(byte[] data, string key);
    string Sign(string data, string key);
}
