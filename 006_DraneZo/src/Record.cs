/// <summary>
/// Holds one record's id, offset, length, tag, key, value and action mode as plain fields behind
/// get and set method pairs, with no checks on any value.
/// </summary>
internal sealed class Record {
    private int id;
    private int offset;
    private int length;
    private string tag;
    private string key;
    private string value;
    /// <summary>
    /// Records start in ActionCode.Default mode whichever constructor is used.
    /// </summary>
    private ActionCode mode = ActionCode.Default;

    public Record() {
    }

    /// <summary>
    /// Sets only key and value; id, offset and length stay 0 and tag stays null.
    /// </summary>
    public Record(string recordKey, string recordValue) {
        key = recordKey;
        value = recordValue;
    }

    public int GetId() {
        return id;
    }

    public void SetId(int newId) {
        id = newId;
    }

    public int GetOffset() {
        return offset;
    }

    public void SetOffset(int newOffset) {
        offset = newOffset;
    }

    public int GetLength() {
        return length;
    }

    public void SetLength(int newLength) {
        length = newLength;
    }

    public string GetTag() {
        return tag;
    }

    public void SetTag(string newTag) {
        tag = newTag;
    }

    public string GetKey() {
        return key;
    }

    public void SetKey(string newKey) {
        key = newKey;
    }

    public string GetValue() {
        return value;
    }

    public void SetValue(string newValue) {
        value = newValue;
    }

    internal ActionCode GetMode() {
        return mode;
    }

    internal void SetMode(ActionCode newMode) {
        mode = newMode;
    }
}
