/// <summary>
/// Holds an index, a label and a value string that are set once in the constructor and afterwards
/// only read through getter methods.
/// </summary>
internal sealed class RowInfo {

    private int index;
    private string label;
    private string value;

    public RowInfo(int index, string label, string value) {
        this.index = index;
        this.label = label;
        this.value = value;
    }

    public int Index() {
        return index;
    }

    public string Label() {
        return label;
    }

    public string Value() {
        return value;
    }
}
