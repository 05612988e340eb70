/// <summary>
/// Mutable holder for a length, a title, a property bag and a timestamp. The bag is created in the
/// constructor, so it is not null until SetProperties replaces it.
/// </summary>
internal sealed class DocumentInfo2 {
    private long length;
    private string title;
    private PropertyBag4 properties;
    private long timestamp;
    public DocumentInfo2() {
        properties = new PropertyBag4();
    }
    public long Length() {
        return length;
    }
    public void SetLength(long value) {
        length = value;
    }
    public string Title() {
        return title;
    }
    public void SetTitle(string value) {
        title = value;
    }
    public PropertyBag4 Properties() {
        return properties;
    }
    public void SetProperties(PropertyBag4 value) {
        properties = value;
    }
    public long Timestamp() {
        return timestamp;
    }
    public void SetTimestamp(long value) {
        timestamp = value;
    }
}
