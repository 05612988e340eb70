/// <summary>
/// Holds a mutable limit that starts at 300. Describe returns a string from
/// StringDecoder2.GetString, and CreateRenderer returns a new ContentMeasurer on every call.
/// </summary>
internal sealed class RtfDefaultSettings : ObserverSource, IRtfOptions
{
    private int limit = 300;

    public RtfDefaultSettings()
    {
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public int GetLimit()
    {
        return limit;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetLimit(int value)
    {
        limit = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string Describe()
    {
        return StringDecoder2.GetString(1579584431);
    }

    internal override RenderBase CreateRenderer()
    {
        return new ContentMeasurer();
    }
}
