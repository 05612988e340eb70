internal sealed partial class ObjectPropertyRegistry : ExtendedClassMapBase {
    static ObjectPropertyRegistry() {
        // Maps PropertyObject; unlike the plain registries it derives from ExtendedClassMapBase.
        targetType = typeof(PropertyObject);
    }

    public override void RegisterDescriptors() {
        // Key 1270917725 is also the first one ActionDescriptorRegistry registers.
        RegisterMember(MapKeyResolver.GetString(1270917725), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271563769), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271166716), MapFlags.ReadWrite);
        RegisterMember(MapKeyResolver.GetString(1271909485), MapFlags.ReadWrite);
    }

    public override System.Type GetTargetType() {
        return targetType;
    }

    protected override System.Type GetSourceType() {
        return MappingKinds.ObjectType;
    }

    protected override ScriptValue InvokeMember(string name, ScriptValue target, ScriptValue[] arguments) {
        // Getters return at once; setters store their first argument as a string and then fall
        // through to base.InvokeMember, whose result is returned.
        PropertyObject item = (PropertyObject)target.GetInstance();
        // The first key pair is the same get/set pair ActionDescriptorRegistry handles.
        if (name == MapKeyResolver.GetString(1270917741)) {
            return CreateResult(item.GetFirstValue());
        } else if (name == MapKeyResolver.GetString(1270917753)) {
            item.SetFirstValue(arguments[0].ToString());
        } else if (name == MapKeyResolver.GetString(1270917525)) {
            return CreateResult(item.GetSecondValue());
        } else if (name == MapKeyResolver.GetString(1270917543)) {
            item.SetSecondValue(arguments[0].ToString());
        } else if (name == MapKeyResolver.GetString(1270917545)) {
            return CreateResult(item.GetThirdValue());
        } else if (name == MapKeyResolver.GetString(1270917575)) {
            item.SetThirdValue(arguments[0].ToString());
        } else if (name == MapKeyResolver.GetString(1271421141)) {
            return CreateResult(item.GetFirstValue());
        } else if (name == MapKeyResolver.GetString(1271421157)) {
            item.SetFirstValue(arguments[0].ToString());
        } else {
            // Any other name throws ScriptException here instead of reaching the base class.
            throw new ScriptException(MapKeyResolver.GetString(1270917589));
        }

        return base.InvokeMember(name, target, arguments);
    }
}
