/// <summary>
/// Produces hash bytes from encrypted data plus extra arguments passed as an object array.
/// </summary>
internal interface IDigestProvider
{
    byte[] ComputeHash(byte[] encryptedData, object[] args);
}
