/// <summary>
/// Holds one mutable integer, set at construction or through SetValue, and exposes it three ways:
/// as a single "threshold" entry, as its identifier string, and alongside an empty array of link
/// entries.
/// </summary>
internal sealed class CounterValue2 : IResources, IIdentified2
{
    private int value;


    internal CounterValue2(int threshold)
    {
        this.value = threshold;
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int threshold)
    {
        this.value = threshold;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[] {
            new ItemDescriptor2("threshold", value.ToString())};
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    public string GetIdentifier()
    {
        return value.ToString();
    }
}
