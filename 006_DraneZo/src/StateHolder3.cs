/// <summary>
/// Holds a document model, a version number and a title behind plain getters and setters. The
/// document starts as a newly constructed DocumentModel2, the version at 0 and the title at null.
/// </summary>
internal sealed class StateHolder3 {
    private DocumentModel2 document;
    private long version;
    private string title;
    public StateHolder3() {
        document = new DocumentModel2();
    }
    public DocumentModel2 GetDocument() => document;
    public void SetDocument(DocumentModel2 value) => document = value;
    public long GetVersion() => version;
    public void SetVersion(long value) => version = value;
    public string GetTitle() => title;
    public void SetTitle(string value) => title = value;
}
