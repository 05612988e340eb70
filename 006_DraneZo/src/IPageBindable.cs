/// <summary>
/// Data cursor that also exposes a puc page, an ITextRun parent and an owned item list.
/// </summary>
internal interface IPageBindable : IDataCursor, IDocumentObject, IDomNode {
    puc GetPage();
    ITextRun GetParent();
    IOwnedList GetItems();
}
