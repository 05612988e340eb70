/// <summary>
/// Push-style callback sink for a markup parser. Every method receives the sender, and all but
/// OnDocumentEnd also get an IRangeInfo for the source span. Start and end element events come in
/// plain and namespace-aware forms, and both end forms carry an implied flag. There is also an
/// empty-element form with a self-closing flag, and a scope start. Other callbacks cover document
/// start and end, a doctype with a quirks flag, text, whitespace, CDATA, comments, processing
/// instructions, entity and character references, namespace begin and end, declarations for
/// attributes, elements, notations and entities, conditional sections and skipped entities.
/// </summary>
internal interface IMarkupEventSink : IEventSink
{
    void OnStartElement(object sender, string name, AttributeList attributes, IRangeInfo range);
    void OnDocumentType(object sender, string name, string publicId, string systemId, bool forceQuirks, IRangeInfo range);
    void OnStartElementWithNamespace(object sender, string name, AttributeList attributes, string namespaceUri, IRangeInfo range);
    void OnEndElement(object sender, string name, string prefix, bool implied, IRangeInfo range);
    void OnProcessingInstruction(object sender, string target, string data, IRangeInfo range);
    void OnEndElementWithNamespace(object sender, string name, string namespaceUri, bool implied, IRangeInfo range);
    void OnEntityReference(object sender, string name, string value, IRangeInfo range);
    void OnCharacterReference(object sender, string name, string value, IRangeInfo range);
    void OnDocumentStart(object sender, IRangeInfo range);
    void OnNamespaceDeclared(object sender, string prefix, string namespaceUri, IRangeInfo range);
    void OnNamespaceEnded(object sender, string prefix, string namespaceUri, IRangeInfo range);
    void OnEmptyElement(object sender, string name, AttributeList attributes, bool selfClosing, IRangeInfo range);
    void OnAttributeDeclaration(object sender, string elementName, string attributeName, string type, AttributeDefaultKind defaultKind, IRangeInfo range);
    void OnElementDeclaration(object sender, string name, string model, IRangeInfo range);
    void OnText(object sender, string text, IRangeInfo range);
    void OnNotationDeclaration(object sender, string name, ExternalId externalId, IRangeInfo range);
    void OnUnparsedEntity(object sender, string name, string systemId, string notation, IRangeInfo range);
    void OnInternalEntity(object sender, string name, string value, IRangeInfo range);
    void OnExternalEntity(object sender, string name, string systemId, IRangeInfo range);
    void OnParameterEntity(object sender, string name, string value, IRangeInfo range);
    void OnConditionalSection(object sender, string keyword, string content, IRangeInfo range);
    void OnSkippedEntity(object sender, string name, string value, bool isParameter, IRangeInfo range);
    void OnWhitespace(object sender, string text, IRangeInfo range);
    void OnComment(object sender, string text, IRangeInfo range);
    void OnDocumentEnd(object sender);
    void OnStartScope(object sender, string name, AttributeList attributes, IRangeInfo range);
    void OnCData(object sender, string text, IRangeInfo range);
}
