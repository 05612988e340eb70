/// <summary>
/// Record node of kind 3 that carries a label and integer flags. FormatText formats each value with
/// one table pattern, adding a separator after every value but the last. It then places the label
/// and the joined text into an outer pattern; with no values the joined text is empty. GetOpacity
/// defaults to 128.
/// </summary>
internal class TextNodeBase : RecordBase
{
    private int flags;

    private string label = string.Empty;

    public TextNodeBase(int id, string text, int value)
        : base(id, 3)
    {
        label = text;
        flags = value;
    }

    public override string FormatText(params string[] values)
    {
        string text = string.Empty;
        int num;
        for (num = 0; num < values.Length; num++)
        {
            text += string.Format(StringTable.GetString2(-231418400), values[num], (num == values.Length - 1) ? string.Empty : StringTable.GetString2(-231421945));
        }

        string result = string.Format(StringTable.GetString2(-231419979), GetLabel(), text);
        return result;
    }

    protected string GetLabel()
    {
        return label;
    }

    protected void SetLabel(string value)
    {
        label = value;
    }

    protected int GetFlags()
    {
        return flags;
    }

    protected virtual byte GetOpacity()
    {
        return 128;
    }
}
