/// <summary>
/// Abstract base that encodes a string using a link and compares two document contexts.
/// </summary>
internal abstract class TextEncoderBase
{
    public abstract string Encode(string str, HyperlinkElement link);
    public abstract string CompareRanges(DocumentContext oldModel, DocumentContext newModel, bool cloneContents);
}
