/// <summary>
/// Disposable digester that returns digest bytes for input, plus its signature and algorithm name.
/// </summary>
internal interface IDigestStream : System.IDisposable
{
    byte[] Digest(byte[] data);
    kca GetSignature();
    string GetAlgorithm();
}
