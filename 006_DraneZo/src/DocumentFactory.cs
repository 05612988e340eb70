/// <summary>
/// Supplies this object's defaults and its reference factory. BuildDefaults fills a one-entry
/// attribute list with a configurable computed node backed by ResolveResult, and a one-entry symbol
/// table keyed by PresetEntry12, then hands both to the base. CreateReference wraps a language
/// string in a Cursor.Reference owned by this factory.
/// </summary>
internal sealed class DocumentFactory : BaseModelBuilder
{
    protected override void BuildDefaults()
    {
        AttributeList2 attributes = new AttributeList2(1, false);
        attributes[BuiltinKind.Function] = new FlaggedValue(new ComputedNode(GetRuntime(), StringTable5.Lookup(-844716092), ResolveResult, 0, Mode5.Configurable), true, false, true);
        SetProperties(attributes);
        MappingTable mappings = new MappingTable(1);
        mappings[EntryRegistry.PresetEntry12] = new FlaggedValue((Value2)StringTable5.Lookup(-843799904), Mode5.Configurable);
        SetSymbols(mappings);
    }

    public ArgumentNode CreateReference(string language)
    {
        return new Cursor.Reference(GetRuntime(), language)
        {
            Owner = this
        };
    }
}
