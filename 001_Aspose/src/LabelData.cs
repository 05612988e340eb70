/// <summary>
/// Plain holder for a label's text, category, tooltip and enabled and selected flags; ToString
/// returns Label, and IsSelected starts false because no constructor sets it.
/// </summary>
internal sealed class LabelData
{
    internal bool IsEnabled;
    internal string Tooltip;
    internal string Category;
    internal string Label;
    internal bool IsSelected;

    internal LabelData()
    {
    }

    internal LabelData(bool isEnabled, string category, string label, string tooltip)
    {
        IsEnabled = isEnabled;
        Category = category;
        Label = label;
        Tooltip = tooltip;
    }

    public override string ToString()
    {
        return Label;
    }
}
