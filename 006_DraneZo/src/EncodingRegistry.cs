internal sealed partial class EncodingRegistry : TypeRegistrationBase {

    /// <summary>
    /// Assigns abty once, before the class is first used, so ElementType always returns
    /// typeof(par).
    /// </summary>
    static EncodingRegistry() {
        abty = typeof(par);
    }

    /// <summary>
    /// Registers four ReadWrite names, ending with the same two keys as the other registries.
    /// </summary>
    public override void RegisterEntries() {
        crpy(StringTable.zlf(-881743581), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880877130), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType() {
        return abty;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type TargetAssembly() {
        return HostObjectBridge.objectType;
    }
}
