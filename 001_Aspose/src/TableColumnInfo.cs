/// <summary>
/// Holds three public strings, Label, Target and Title, with no behaviour.
/// </summary>
internal sealed class TableColumnInfo
{
    public string Label;

    public string Target;

    public string Title;

    public TableColumnInfo()
    {
    }
}
