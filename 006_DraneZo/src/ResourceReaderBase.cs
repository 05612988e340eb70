/*
 * Base for readers that are given a document opener, a writer source and a base stream through
 * Bind. Subclasses call Bind first. Until then the getters return null and OpenTextReader fails on
 * the null opener.
 */
using System.IO;

internal abstract class ResourceReaderBase
{
    // Fields
    private IDocumentOpener opener;
    private ITextWriterSource context;
    private System.IO.Stream baseStream;

    // Abstract methods
    public abstract string GetName();
    public abstract void Initialize(string[] value);

    // Methods
    protected ITextWriterSource GetContext()
    {
        return this.context;
    }

    protected System.IO.Stream GetBaseStream()
    {
        return this.baseStream;
    }

    protected System.IO.StreamReader OpenTextReader(string path)
    {
        abfy resource = this.opener.__n27d0917d4fefe0ba0ad0f6a7(path, false);
        // A null stream is reported as kwi, with gyhb() formatted into the message, instead of
        // wrapping null in a StreamReader.
        if (resource.gyhc() == null)
        {
            throw new kwi(string.Format(csr.bcuv(517037121), resource.gyhb()));
        }
        else
        {
            return new StreamReader(resource.gyhc());
        }
    }

    internal ResourceReaderBase Bind(IDocumentOpener opener, ITextWriterSource context, System.IO.Stream baseStream)
    {
        this.opener = opener;
        this.context = context;
        this.baseStream = baseStream;
        // Returns this so construction and binding can be chained.
        return this;
    }
}
