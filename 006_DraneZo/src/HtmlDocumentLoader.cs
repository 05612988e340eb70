/// <summary>
/// Opens a Document8 in a new session from an existing document's outer HTML and base URI, then
/// fills that same instance from template content on each Load. Stream input is read fully to text,
/// and a missing format is guessed from its leading characters. The format picks PathQuery or
/// XmlNodeAccessor as the expander given to DocumentLocalizer.
/// </summary>
internal sealed class HtmlDocumentLoader : IFileLoader
{
    public HtmlDocumentLoader(Document8 a, ServiceHost b)
    {
        DocumentSession2 session = new DocumentSession2(b);
        using (Registrations.StreamRegistrations.BindPair(true, 10, session))
        using (new DisposableScope(session))
        using (ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(RequestFactory2.Create(a.DocumentElement.OuterHTML, new Url(a.BaseURI))))
        {
            document = (Document8)session.OpenDocument(response);
        }
    }
    public Document8 Load(System.IO.Stream a, string b, FeatureToggle c)
    {
        string content;
        using (System.IO.StreamReader reader = new System.IO.StreamReader(a))
        {
            content = reader.ReadToEnd();
        }
        // Detection runs only for a null or empty format; an explicit format is used as given.
        if (string.IsNullOrEmpty(b))
            b = DetectFormat(content);
        return Load(content, b, c);
    }
    public Document8 Load(string a, string b, FeatureToggle c)
    {
        // Content is encoded with Config2.TextEncoding for this scope, which is held across
        // localization. Every call changes and returns the same document object.
        using (Locks.avb.apkr(document, (DocumentSession2)document.Context, Config2.TextEncoding.GetBytes(a)))
        {
            DocumentLocalizer localizer = new DocumentLocalizer(document);
            TemplateExpander expander = CreateExpander(b);
            localizer.Localize(expander, a, c);
            return document;
        }
    }
    private TemplateExpander CreateExpander(string a)
    {
        // Lower-casing makes the match case-insensitive; any other format throws FormatException.
        string format = a.ToLowerInvariant();
        if (format == StringDecoder2.GetString(1580464673))
            return new PathQuery(document);
        if (format == StringDecoder2.GetString(1580712225))
            return new XmlNodeAccessor(document);
        throw new System.FormatException(StringDecoder2.GetString(1580464698));
    }
    private string DetectFormat(string a)
    {
        // TrimStart with an empty array strips leading whitespace. The first prefix maps to
        // XmlNodeAccessor's format and the other two to PathQuery's; no match returns an empty
        // string.
        string trimmed = a.TrimStart(System.Array.Empty<char>());
        if (trimmed.StartsWith(StringDecoder2.GetString(1580706448)))
        {
            return StringDecoder2.GetString(1580712225);
        }
        if (trimmed.StartsWith(StringDecoder2.GetString(1580711842)) || trimmed.StartsWith(StringDecoder2.GetString(1580709942)))
        {
            return StringDecoder2.GetString(1580464673);
        }
        return string.Empty;
    }
    internal string GetMediaType()
    {
        return mediaType;
    }
    private Document8 document;
    private string mediaType;
}
