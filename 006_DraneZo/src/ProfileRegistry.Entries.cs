internal sealed partial class ProfileRegistry : TypeRegistrationBase {

    static ProfileRegistry() {
        // Sets abli to typeof(lh) once, before the class is first used, so ElementType always
        // returns it.
        abli = typeof(lh);
    }

    /// <summary>
    /// Registers four ReadWrite names; the last two keys repeat in every registry of this set.
    /// </summary>
    public override void RegisterEntries() {
        crpy(StringTable.zlf(-881072900), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743363), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType() {
        return abli;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type TargetAssembly() {
        return HostObjectBridge.objectType;
    }
}
