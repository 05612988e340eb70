/// <summary>
/// Event-style handler receiving a viewport locator, document start and end, entity references,
/// prefix mappings, comments, element starts with attributes, processing instructions, character
/// and whitespace ranges from a buffer, and CDATA text.
/// </summary>
internal interface ITextEmitter {
    void SetLocator(IViewportInfo locator);
    void OnStartDocument();
    void OnEndDocument();
    void OnEntityReference(string name, string value);
    void OnStartPrefixMapping(string prefix, string uri);
    void OnComment(string text);
    void OnElementStart(string uri, string localName, string qualifiedName, IStringTable attributes);
    void OnProcessingInstruction(string uri, string localName, string qualifiedName);
    void OnCharacters(char[] buffer, int start, int length);
    void OnWhitespace(char[] buffer, int start, int length);
    void OnCData(string text);
}
