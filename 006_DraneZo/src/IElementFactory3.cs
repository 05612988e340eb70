/// <summary>
/// Creates elements and reports the outcome as Failure2. Twelve overloads cover four producers:
/// DataSource2, Signer3, Codec and Compressor2. Each producer has three targets: an SvgDocument
/// with a name, a DocumentHandle with a name, and a DocumentHandle with a ContentSource2.
/// </summary>
internal interface IElementFactory3
{
    Failure2 CreateElement(SvgDocument document, DataSource2 source, string name);
    Failure2 CreateElement(DocumentHandle document, DataSource2 source, string name);
    Failure2 CreateElement(DocumentHandle document, DataSource2 source, ContentSource2 content);
    Failure2 CreateElement(SvgDocument document, Signer3 signer, string name);
    Failure2 CreateElement(DocumentHandle document, Signer3 signer, string name);
    Failure2 CreateElement(DocumentHandle document, Signer3 signer, ContentSource2 content);
    Failure2 CreateElement(SvgDocument document, Codec codec, string name);
    Failure2 CreateElement(DocumentHandle document, Codec codec, string name);
    Failure2 CreateElement(DocumentHandle document, Codec codec, ContentSource2 content);
    Failure2 CreateElement(SvgDocument document, Compressor2 compressor, string name);
    Failure2 CreateElement(DocumentHandle document, Compressor2 compressor, string name);
    Failure2 CreateElement(DocumentHandle document, Compressor2 compressor, ContentSource2 content);
}
