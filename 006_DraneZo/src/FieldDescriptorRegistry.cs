internal sealed partial class FieldDescriptorRegistry : ClassMapBase {
    static FieldDescriptorRegistry() {
        // Sets the mapped type to FieldObject, which GetTargetType returns.
        targetType = typeof(FieldObject);
    }

    public override void RegisterDescriptors() {
        // Seven read-write members by resolved name; 1271563769 and 1271166716 recur in the
        // Action, Image, Layer and other registries, and 1271166478 is shared with
        // ImageDescriptorRegistry.
        RegisterMember(MapKeyResolver.GetString(1271896138), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166478), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271563769), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166716), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271896637), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271895953), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271895980), MapFlags.ReadWrite);
    }

    public override System.Type GetTargetType() {
        return targetType;
    }

    protected override System.Type GetSourceType() {
        // The source side is MappingKinds.ObjectType, as in the other registries.
        return MappingKinds.ObjectType;
    }
}
