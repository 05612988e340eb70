/*
 * Loads an inline XBRL document from the request's source stream through DocumentLoader2 into the
 * inherited document field, and always reports exactly one page.
 */
using Aspose.Finance.Xbrl.Inline;

/// <summary>
/// Loads inline XBRL documents using Aspose.Finance library.
/// </summary>
internal sealed class InlineXbrlDocumentLoader : LoadedDocument<InlineXbrlDocument>
{
    public InlineXbrlDocumentLoader(ConvertRequestBuilder request) : base(request, new ConverterRegistry())
    {
    }

    public InlineXbrlDocumentLoader(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    public override void Load()
    {
        document = DocumentLoader2.LoadInlineXbrl(SourceStream);
    }

    public override int GetPageCount2()
    {
        return 1;
    }
}
