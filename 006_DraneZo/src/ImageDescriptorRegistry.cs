internal sealed partial class ImageDescriptorRegistry : ClassMapBase {
    static ImageDescriptorRegistry() {
        // GetTargetType returns ImageObject, set here once per type.
        targetType = typeof(ImageObject);
    }

    public override void RegisterDescriptors() {
        // Three read-write members; the last two keys are also registered by
        // ActionDescriptorRegistry, FieldDescriptorRegistry and the rest of this group.
        RegisterMember(MapKeyResolver.GetString(1271166478), MapFlags.ReadWrite);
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
