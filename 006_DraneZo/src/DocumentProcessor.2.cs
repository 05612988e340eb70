/// <summary>
/// Abstract processor whose subclasses give their name, accept or refuse a writer, and write a
/// model into an XML document.
/// </summary>
internal abstract class DocumentProcessor
{
    public abstract void Process(gzb qsmodel, System.Xml.XmlDocument xmldoc, string nodename);

    public abstract bool CanProcess(IDocumentWriter4 field);

    public abstract string GetName();
}
