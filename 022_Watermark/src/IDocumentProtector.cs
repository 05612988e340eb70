/// <summary>
/// Contract to encrypt using one string argument and to decrypt with no argument.
/// </summary>
internal interface IDocumentProtector
{
    void Encrypt(string p0);
    void Decrypt();
}
