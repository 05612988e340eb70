/// <summary>
/// Exposes a stream transform and an encryptor, each through its own getter.
/// </summary>
internal interface IDocumentSource
{
    IStreamTransform GetTransform();
    IEncryptor GetEncryptor();
}
