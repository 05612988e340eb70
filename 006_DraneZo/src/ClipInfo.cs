/// <summary>
/// Pairs a uint value with a flag recording whether it was set.
/// </summary>
internal struct ClipInfo
{
    public bool IsSet;

    public uint Value;

    public ClipInfo(bool isSet, uint value)
    {
        IsSet = isSet;
        Value = value;
    }
}
