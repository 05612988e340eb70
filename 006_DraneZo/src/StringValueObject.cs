/// <summary>
/// Builds metadata object 13 in four steps. It converts the name to bytes and wraps them in a
/// stream. It then places that stream in a dictionary with the owner's next object number and
/// attaches the dictionary under a decoded key.
/// </summary>
internal sealed class StringValueObject : MetadataNodeBase
{
    public StringValueObject(DocumentContext document, string name)
        : base(document, (ObjectIdentifier)13)
    {
        byte[] nameBytes = PdfUtility.ToByteArray(name);
        PdfStream stream = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)this, (ObjectKind3)2, nameBytes);
        IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this, GetOwner().NextObjectNumber(), 0, (IStreamObject)stream);
        SetChild(StringDecoder2.GetString(1581203682), (IStreamObject)dictionary);
    }
}
