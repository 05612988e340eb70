/// <summary>
/// Holds an unsigned value that serves as its identifier string and as a single "value" link entry,
/// and that is divided by 20 for the scaled form, so 250 scales to 12.5. It builds no plain
/// entries.
/// </summary>
internal sealed class ScoreValue : IResources, IIdentified2
{
    private uint value;

    internal ScoreValue(uint initialValue)
    {
        value = initialValue;
    }

    public uint GetValue()
    {
        return value;
    }

    public void SetValue(uint newValue)
    {
        value = newValue;
    }

    public float GetScaledValue()
    {
        return (float)value / 20f;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[1]
        {
            new ItemDescriptor4("value", value.ToString()),
        };
    }

    public string GetIdentifier()
    {
        return value.ToString();
    }
}
