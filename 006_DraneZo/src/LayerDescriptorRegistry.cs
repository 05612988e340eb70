internal sealed partial class LayerDescriptorRegistry : ClassMapBase {
    static LayerDescriptorRegistry() {
        // Maps LayerObject; GetTargetType returns it.
        targetType = typeof(LayerObject);
    }

    public override void RegisterDescriptors() {
        // Four read-write members; the last two keys, 1271563769 and 1271166716, are registered by
        // every registry in this group.
        RegisterMember(MapKeyResolver.GetString(1271896887), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271482944), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271563769), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166716), MapFlags.ReadWrite);
    }

    public override System.Type GetTargetType() {
        return targetType;
    }

    /// <summary>
    /// Like its siblings, the source side is MappingKinds.ObjectType.
    /// </summary>
    protected override System.Type GetSourceType() {
        return MappingKinds.ObjectType;
    }
}
