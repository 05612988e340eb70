internal sealed partial class PathRegistry : TypeRegistrationBase {

    /// <summary>
    /// The static constructor fixes acnw to typeof(kls) before any use of the class, and
    /// ElementType hands that type back.
    /// </summary>
    static PathRegistry() {
        acnw = typeof(kls);
    }

    /// <summary>
    /// Registers five ReadWrite names; the last two are the keys shared by every registry here.
    /// </summary>
    public override void RegisterEntries() {
        crpy(StringTable.zlf(-881738855), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881740696), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881740679), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType() {
        return acnw;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type TargetAssembly() {
        return HostObjectBridge.objectType;
    }
}
