/// <summary>
/// Feeds XML reader events into an IAttributeSource. ReadFrom takes the element's name, gathers its
/// attributes into an AttributeList5, moving the reader back to the element afterwards, and passes
/// both to source.aidh, adding the converter from source.dhbe when one exists. ReadNode forwards to
/// aidi and WriteText to aidj, while WriteBytes stores data under id in the source's BlobRegistry.
/// GetCurrent returns the element taken from source.aidk by __nfea8e18d0146ec296a91d26f until
/// __n7004888a0b82becbe74731e0 clears it; Dispose disposes the source.
/// </summary>
internal sealed class XmlSink : IByteWriter, IXmlReaderSink, System.IDisposable
{
    private readonly IAttributeSource source;

    private Element4 current;

    public XmlSink(IAttributeSource source)
    {
        this.source = source;
    }

    public Element4 GetCurrent()
    {
        return this.current;
    }

    public void __n7004888a0b82becbe74731e0()
    {
        this.current = null;
    }

    public void __nfea8e18d0146ec296a91d26f()
    {
        this.current = this.source.aidk();
    }

    public void ReadFrom(System.Xml.XmlTextReader reader)
    {
        string name = reader.Name;
        ElementConverter converter = this.source.dhbe(name);
        AttributeList5 attributes = this.ReadAttributes(reader);
        if (converter != null)
        {
            this.source.aidh(name, attributes, converter);
            return;
        }
        this.source.aidh(name, attributes);
    }

    public void ReadNode(System.Xml.XmlTextReader reader)
    {
        this.source.aidi();
    }

    public void WriteText(string text)
    {
        this.source.aidj(text);
    }

    public void WriteBytes(int id, byte[] data)
    {
        BlobRegistry registry = this.source.dhbc();
        registry.AddEntry(id, data);
    }

    private AttributeList5 ReadAttributes(System.Xml.XmlTextReader reader)
    {
        AttributeList5 attributes = new AttributeList5();
        while (reader.MoveToNextAttribute())
        {
            Attribute2 attribute = new Attribute2(reader.LocalName, reader.Value);
            attributes.Register(attribute);
        }
        reader.MoveToElement();
        return attributes;
    }

    public void Dispose()
    {
        this.source.Dispose();
    }
}
