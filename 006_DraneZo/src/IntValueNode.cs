/// <summary>
/// Mutable holder of one int. It reports no error records, one child node pairing a table label
/// with the value's decimal text, and that same text as its name.
/// </summary>
internal sealed class IntValueNode : IArrayHolder, INamed
{
    private int value;
    internal IntValueNode(int initialValue)
    {
        value = initialValue;
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int newValue)
    {
        value = newValue;
    }

    public ErrorRecord[] GetFirst()
    {
        return new ErrorRecord[0];
    }

    public ChildNode[] GetSecond()
    {
        return new[]
        {
            new ChildNode(StringTable2.ezih(936642574), value.ToString())
        };
    }

    public string GetName()
    {
        return value.ToString();
    }
}
