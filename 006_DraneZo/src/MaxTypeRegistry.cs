internal sealed partial class MaxTypeRegistry : ClassMapBase {
    static MaxTypeRegistry() {
        // Maps MaxObject; GetTargetType returns it.
        targetType = typeof(MaxObject);
    }

    public override void RegisterDescriptors() {
        // Three read-write members; the last two are the keys every registry in this group
        // registers.
        RegisterMember(MapKeyResolver.GetString(1271664689), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271563769), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166716), MapFlags.ReadWrite);
    }

    public override System.Type GetTargetType() {
        return targetType;
    }

    protected override System.Type GetSourceType() {
        return MappingKinds.ObjectType;
    }
}
