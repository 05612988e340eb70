internal sealed partial class ResourceRegistry : TypeRegistrationBase {

    /// <summary>
    /// The static constructor assigns abtx once and is guaranteed to run before ElementType first
    /// reads it.
    /// </summary>
    static ResourceRegistry() {
        abtx = typeof(ubt);
    }

    /// <summary>
    /// Registers twelve ReadWrite names, second only to the colour-space registry's thirteen. Like
    /// the others, it ends with the two shared keys.
    /// </summary>
    public override void RegisterEntries() {
        crpy(StringTable.zlf(-881154229), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743099), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881151052), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743081), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881742856), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881742900), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881742893), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881742938), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881742963), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881742957), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType() {
        return abtx;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type TargetAssembly() {
        // Like every registry here, the target type is HostObjectBridge.objectType.
        return HostObjectBridge.objectType;
    }
}
