/// <summary>
/// Two class maps each tie one descriptor type to a list of property keys, all registered as
/// read-write and reported with the standard mapping kind. AddPropertyMaps turns each number into a
/// key through MapKeyResolver and registers it in the order written. MappedType returns a type set
/// once in the static constructor.
/// </summary>
internal sealed class FlbEntryMap : ClassMapBase
{
    private static readonly global::System.Type mappedType;

    public override void AddPropertyMaps()
    {

        // The same two numbers appear again in CfuEntryMap, so both maps register these two keys.
        AddPropertyMap(MapKeyResolver.Resolve(1271563769), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271166716), MapFlags.ReadWrite);
    }

    public override global::System.Type MappedType()
    {
        return mappedType;
    }

    protected override global::System.Type MappingKind()
    {
        return MappingKinds.Standard;
    }


    /// <summary>
    /// Runs once, before the first instance or static access, so MappedType never returns an unset
    /// field.
    /// </summary>
    static FlbEntryMap()
    {
        mappedType = typeof(FlbDescriptor);
    }
}

internal sealed class CfuEntryMap : ClassMapBase
{
    private static readonly global::System.Type mappedType;

    public override void AddPropertyMaps()
    {
        // Fourteen keys, registered in this order; the second and third from last are
        // FlbEntryMap's two keys.
        AddPropertyMap(MapKeyResolver.Resolve(1271154198), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271666091), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271665972), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271665929), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271903672), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271154201), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271154231), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271154246), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271154261), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271154276), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271665409), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271563769), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271166716), MapFlags.ReadWrite);
        AddPropertyMap(MapKeyResolver.Resolve(1271884060), MapFlags.ReadWrite);
    }

    public override global::System.Type MappedType()
    {
        return mappedType;
    }

    /// <summary>
    /// Matches FlbEntryMap; only the mapped type and key list differ.
    /// </summary>
    protected override global::System.Type MappingKind()
    {
        return MappingKinds.Standard;
    }


    static CfuEntryMap()
    {
        mappedType = typeof(CfuDescriptor);
    }
}
