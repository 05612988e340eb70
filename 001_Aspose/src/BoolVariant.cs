/// <summary>
/// Wraps a bool as a DataNode leaf that reports IsBoolean, returns the bool from GetValue and
/// itself from GetChild; True and False are shared instances.
/// </summary>
internal sealed class BoolVariant : DataNode
{
    internal bool value;

    internal BoolVariant(bool value)
    {
        this.value = value;
    }

    public static readonly BoolVariant True = new BoolVariant(true);

    public static readonly BoolVariant False = new BoolVariant(false);

    internal override ValueKind2 GetKind()
    {
        return ValueKind2.IsBoolean;
    }

    internal override object GetValue()
    {
        return value;
    }

    internal override DataNode GetChild()
    {
        return this;
    }
}
