internal sealed partial class StreamDescriptorRegistry : ClassMapBase {
    static StreamDescriptorRegistry() {
        // Maps StreamObject; GetTargetType returns it.
        targetType = typeof(StreamObject);
    }

    public override void RegisterDescriptors() {
        // Five read-write members; the last two keys are the ones every registry in this group
        // registers.
        RegisterMember(MapKeyResolver.GetString(1271165752), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271885501), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271890433), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271563769), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166716), MapFlags.ReadWrite);
    }

    public override System.Type GetTargetType() {
        return targetType;
    }

    protected override System.Type GetSourceType() {
        // The source side is MappingKinds.ObjectType, as for the other registries.
        return MappingKinds.ObjectType;
    }
}
