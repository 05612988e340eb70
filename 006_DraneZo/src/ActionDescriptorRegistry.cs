internal sealed partial class ActionDescriptorRegistry : ClassMapBase {
    /// <summary>
    /// Fixes the mapped type to ActionObject once per type, before any instance member runs;
    /// GetTargetType returns it.
    /// </summary>
    static ActionDescriptorRegistry() {
        targetType = typeof(ActionObject);
    }

    public override void RegisterDescriptors() {
        // Seven member names, each resolved through MapKeyResolver, are exposed read-write; keys
        // 1271563769 and 1271166716 are registered by the other registries in this group too.
        RegisterMember(MapKeyResolver.GetString(1270917725), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271674722), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271875215), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271667952), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271155374), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271563769), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166716), MapFlags.ReadWrite);
    }

    public override System.Type GetTargetType() {
        return targetType;
    }

    protected override System.Type GetSourceType() {
        return MappingKinds.ObjectType;
    }

    protected override ScriptValue InvokeMember(string name, ScriptValue target, ScriptValue[] arguments) {
        // The target must wrap an ActionObject, or this cast throws InvalidCastException.
        ActionObject item = (ActionObject)target.GetInstance();
        if (name == MapKeyResolver.GetString(1270917741)) {
            return CreateResult(item.GetValue());
        }

        if (name == MapKeyResolver.GetString(1270917753)) {
            // Only the first argument is read, converted with ToString; a call with no arguments
            // throws IndexOutOfRangeException.
            item.SetValue(arguments[0].ToString());
            return CreateEmptyResult();
        }

        // Names not matched above are left to ClassMapBase.
        return base.InvokeMember(name, target, arguments);
    }
}
