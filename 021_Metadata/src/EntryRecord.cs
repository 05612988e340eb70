/// <summary>
/// Stores a 64-bit id and a name through getters and setters that apply no checks.
/// </summary>
internal sealed class EntryRecord {
    private long id;
    private string name;
    public long GetId() {
        return id;
    }
    public void SetId(long value) {
        id = value;
    }
    public string GetName() {
        return name;
    }
    public void SetName(string value) {
        name = value;
    }
}
