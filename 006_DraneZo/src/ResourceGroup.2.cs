/// <summary>
/// Groups two flags, four service definitions, an item provider and a counter, and exposes them as
/// named descriptor arrays. BuildEntries returns a single entry that pairs one name with the
/// counter. BuildLinkEntries returns seven entries in a fixed order, each pairing a name with one
/// of the other fields.
/// </summary>
internal sealed class ResourceGroup : IResources {
    private BoolFlagValue firstFlag;
    private BoolFlagValue secondFlag;
    private ServiceDefinition firstService;
    private ServiceDefinition secondService;
    private ServiceDefinition thirdService;
    private ServiceDefinition fourthService;
    private ItemCollectionProvider itemProvider;
    private CounterValue2 counter;
    public ItemDescriptor2[] BuildEntries() {
        ItemDescriptor2[] entries = new ItemDescriptor2[1];
        entries[0] = new ItemDescriptor2(StringDecoder2.GetString(1580718051), (IIdentified2)counter);
        return entries;
    }
    /// <summary>
    /// Each field is cast to IResources, so a field of a type that does not implement it throws
    /// when this runs.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() {
        System.Collections.Generic.List<ItemDescriptor4> entries = new System.Collections.Generic.List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719249), (IResources)firstFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719264), (IResources)secondFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719286), (IResources)firstService));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719940), (IResources)secondService));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719957), (IResources)thirdService));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719976), (IResources)fourthService));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719992), (IResources)itemProvider));
        return entries.ToArray();
    }
}
