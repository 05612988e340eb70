/// <summary>
/// Signable data: reports its signed and valid states and its signature, gets or sets its bytes,
/// finds the index of a name, and signs through an IDocumentWriter.
/// </summary>
internal interface ISignable
{
    bool IsSigned();
    bool IsValid();
    string GetSignature();
    byte[] GetData();
    void SetData(byte[] data);
    int IndexOf(string name);
    void Sign(IDocumentWriter writer);
    string ToString();
}
