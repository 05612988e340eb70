/// <summary>
/// Builds DOM parts: elements from ElementProperties in an ege context, documents from an element
/// or from properties, and style sheet lists. It also gives access to the root, writer and builder.
/// </summary>
internal interface ITreeBuilder {
  IDocumentFactory CreateElement(ElementProperties properties, ege context);
  IDocumentBase CreateDocument(DomElement element);
  IDocumentBase CreateDocument(ElementProperties properties);
  IStyleSheetList CreateStyleSheets(ElementProperties properties);
  IPageState GetRoot();
  IDocumentWriter3 GetWriter();
  dar GetBuilder();
}
