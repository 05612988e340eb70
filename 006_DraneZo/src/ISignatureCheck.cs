/// <summary>
/// Signature check with key and salt accessors, verification from a reader or bytes, writing, and a
/// stored validity flag.
/// </summary>
internal interface ISignatureCheck
{
    IRangeReader GetKey();

    PdfObjectType GetSalt();

    bool Verify(IStreamReader reader);

    bool Verify(byte[] data);

    bool Write(IBinaryWriter writer);

    bool TryVerify(byte[] data, IStreamReader reader, out IStyleContext2 result);

    bool IsValid();

    void SetValid(bool valid);
}
