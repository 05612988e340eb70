/// <summary>
/// SAX-style content handler: document start and end, prefix mapping, processing instructions,
/// elements with attributes, character and whitespace runs as buffer slices given by start and
/// length, and skipped entities.
/// </summary>
internal interface IWriter
{
void SetDocumentLocator(IRange locator);
void StartDocument();
void EndDocument();
void StartPrefixMapping(string prefix, string uri);
void ProcessingInstruction(string target, string data);
void EndPrefixMapping(string prefix);
void StartElement(string namespaceUri, string localName, string qualifiedName, IStringTable2 attributes);
void EndElement(string namespaceUri, string localName, string qualifiedName);
void Characters(char[] buffer, int start, int length);
void IgnorableWhitespace(char[] buffer, int start, int length);
void SkippedEntity(string name);
}
