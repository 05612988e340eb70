/// <summary>
/// Keeps one combinator's settings (an identifier counter, a combine mode, a bracket style and two
/// vertical flags) and lists them as descriptors keyed by decoded names. Both enum fields start at
/// NullValue rather than at their first real member.
/// </summary>
internal sealed class CombinatorSettings : IResources
{
    private CounterValue2 _id;

    private BoolFlagValue _vertical;

    private BoolFlagValue _verticalCompress;

    private WcombineType _combineType = WcombineType.NullValue;

    private WcombineBracketsType _bracketsType = WcombineBracketsType.NullValue;

    internal enum WcombineType
    {
        [System.ComponentModel.Description("lines")]
        Lines,
        [System.ComponentModel.Description("letters")]
        Letters,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    internal enum WcombineBracketsType
    {
        [System.ComponentModel.Description("none")]
        None,
        [System.ComponentModel.Description("round")]
        Round,
        [System.ComponentModel.Description("square")]
        Square,
        [System.ComponentModel.Description("angle")]
        Angle,
        [System.ComponentModel.Description("curly")]
        Curly,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    public CombinatorSettings()
    {
    }

    /// <summary>
    /// Builds a new list on each call in a fixed order: identifier, combine mode, brackets,
    /// vertical, then vertical compress. The two enum fields go through CreateDescribed, while the
    /// counter and flags use the plain constructor.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        var list = new System.Collections.Generic.List<ItemDescriptor2>();
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718051), _id));
        list.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580716352), _combineType));
        list.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580716374), _bracketsType));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580716412), _vertical));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580716401), _verticalCompress));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Returns a fresh empty array rather than null, so callers can iterate it without a check.
        return new ItemDescriptor4[0];
    }
}
