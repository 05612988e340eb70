internal sealed partial class ColorSpaceRegistry : TypeRegistrationBase {

    /// <summary>
    /// A static constructor runs before any static member or instance is used, so zus already holds
    /// typeof(uba) when ElementType reads it.
    /// </summary>
    static ColorSpaceRegistry() {
        zus = typeof(uba);
    }

    /// <summary>
    /// Registers thirteen names, all ReadWrite. The last two keys are the same pair that every
    /// registry in this set ends with.
    /// </summary>
    public override void RegisterEntries() {
        crpy(StringTable.zlf(-881738277), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738141), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738123), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881069536), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738147), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738208), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881153289), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738178), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881137490), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881738225), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880908404), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType() {
        return zus;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type TargetAssembly() {
        // Every registry here returns HostObjectBridge.objectType from this override.
        return HostObjectBridge.objectType;
    }
}
