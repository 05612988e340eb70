/// <summary>
/// Holds a label text, its style object and a visibility flag, each read and written through a
/// getter and setter pair. A new instance starts hidden, with label and style null.
/// </summary>
internal sealed class LabelSettings
{

    private string label;

    private ItemHolder style;

    private bool visible = false;

    public string GetLabel() {
        return label;
    }

    public void SetLabel(string value) {
        label = value;
    }

    public ItemHolder GetStyle() {
        return style;
    }

    public void SetStyle(ItemHolder value) {
        style = value;
    }

    public bool IsVisible() {
        return visible;
    }

    public void SetVisible(bool value) {
        visible = value;
    }
}
