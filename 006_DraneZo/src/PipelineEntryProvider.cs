internal sealed class PipelineEntryProvider : IResources
{
    private BoolFlagValue flag;

    private ScoreValue score;

    private AbsolutePosition position;

    /// <summary>
    /// Returns three named entries in a fixed order. Each name is paired with the current value of
    /// its field at the time of the call.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        System.Collections.Generic.List<ItemDescriptor2> a = new System.Collections.Generic.List<ItemDescriptor2>();
        a.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718956), flag));
        a.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718947), score));
        a.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718861), position));
        // A new array is returned on every call, so callers can change it without affecting later
        // results.
        return a.ToArray();
    }

    /// <summary>
    /// There are never any link entries; callers get an empty array rather than null.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
