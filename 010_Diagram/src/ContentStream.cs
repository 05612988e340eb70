/// <summary>
/// BaseRecord subclass that passes its arguments straight through and reports the content type
/// "Microsoft Office 2007 Digital Signature".
/// </summary>
internal sealed class ContentStream : BaseRecord
{
    public ContentStream(byte[] inputStream, int prefixSize, ShapeTextResolver prefixEncryptionSession)
        : base(inputStream, prefixSize, prefixEncryptionSession)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string ContentType()
    {
        return "Microsoft Office 2007 Digital Signature";
    }
}
