/// <summary>
/// Holds one pitch type, which starts as NullValue until SetPitchType changes it. BuildEntries
/// exposes it as a single described entry under a fixed key, and BuildLinkEntries returns none.
/// GetIdentifier returns the enum member name, for example "Fixed", not its Description text.
/// </summary>
internal sealed class PitchElement : IResources, IIdentified2
{
    internal enum WpitchEltType
    {
        [System.ComponentModel.Description("fixed")]
        Fixed = 0,
        [System.ComponentModel.Description("variable")]
        Variable = 1,
        [System.ComponentModel.Description("default")]
        Default = 2,
        [System.ComponentModel.Description("null value")]
        NullValue = 3
    }

    private WpitchEltType pitchType = WpitchEltType.NullValue;

    public PitchElement()
    {
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[] { ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580719538), pitchType) };
    }

    public ItemDescriptor4[] BuildLinkEntries() { return new ItemDescriptor4[0]; }

    public string GetIdentifier()
    { 
        return pitchType.ToString();
    }

    public WpitchEltType GetPitchType() { return pitchType; }

    public void SetPitchType(WpitchEltType a)
    {
        pitchType = a;
    }

}
