using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Email.Storage.Mbox;
using GalnoRas.Conversion.Contracts;

internal sealed partial class MboxDocumentLoader : LoadedDocument<MboxrdStorageReader>, IArchiveDocument
{
    /// <summary>
    /// With no settings given, a new ConverterRegistry is used as the load settings.
    /// </summary>
    internal MboxDocumentLoader(ConvertRequestBuilder a) : this(a, new ConverterRegistry())
    {
    }

    internal MboxDocumentLoader(ConvertRequestBuilder a, LoadSettings b) : base(a, b)
    {
    }

    public override void Load()
    {
        // Each Load call replaces the document with one read from the source stream.
        document = DocumentLoader2.LoadMbox(GetSourceStream(), new MboxLoadOptions());
    }

    /// <summary>
    /// The whole mailbox counts as a single page. Its messages are reached through EnumerateRecords
    /// instead.
    /// </summary>
    [SpecialName]
    public override int GetPageCount2() => 1;

    public IEnumerable<ArchiveEntry2> EnumerateRecords()
    {
        return new MboxMessagesEnumerator(-2){owner = this};
    }
}
