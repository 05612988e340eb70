internal sealed partial class DynamicElementRegistry : TypeRegistrationBase {
    public DynamicElementRegistry() {
    }
    /// <summary>
    /// Runs once before the type is first used, so every instance's ElementType returns the same
    /// ElementDescriptor type.
    /// </summary>
    static DynamicElementRegistry() {
        fgmy = typeof(ElementDescriptor);
    }
    public override void RegisterElements() {
        crpy(StringTable.zlf(-881136263), RegistrationKind.Element);
        crpy(StringTable.zlf(-880829839), RegistrationKind.Element);
        crpy(StringTable.zlf(-881743377), RegistrationKind.Element);
        crpy(StringTable.zlf(-881077371), RegistrationKind.Element);
    }

    public override global::System.Type ElementType {
        get {
            return fgmy;
        }
    }

    /// <summary>
    /// Unlike ElementType, this comes from HostObjectBridge.objectType rather than from the static
    /// field.
    /// </summary>
    protected override global::System.Type RegistryBaseType {
        get {
            return HostObjectBridge.objectType;
        }
    }
}
