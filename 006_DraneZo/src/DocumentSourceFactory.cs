/// <summary>
/// Overrides the base factory hook to wrap an XML document and a name string, both read from the
/// settings returned by aero, in an XmlDocumentSource that also keeps those settings.
/// </summary>
internal sealed class DocumentSourceFactory : SourceFactoryBase
{
    protected override DocumentSource CreateDocumentSource()
    {
        // Casting through object first lets fomq reach IHost whatever its static type; an
        // incompatible object throws InvalidCastException here.
        DocumentSettings2 settings = ((IHost)(object)fomq).aero();
        System.Xml.XmlDocument document = settings.djxk();
        string name = settings.__nac1522a951e8eb4dc8d4a327();
        return new XmlDocumentSource(document, name, settings);
    }
}
