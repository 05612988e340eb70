/// <summary>
/// Registers the efj type for script access. The static constructor fixes typeof(efj) as the
/// target, GetLibraryType returns HostObjectBridge.objectType, and RegisterFunctions declares five
/// StringTable-named members, each ReadWrite. InvokeFunction is not overridden, so calls are
/// handled by TypeRegistrationBase.
/// </summary>
internal sealed class EfjFunctionRegistry : TypeRegistrationBase {
    private static readonly System.Type targetType;
    public EfjFunctionRegistry() {
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetLibraryType() {
        return HostObjectBridge.objectType;
    }
    static EfjFunctionRegistry() {
        targetType = typeof(efj);
    }
    public override void RegisterFunctions() {
        crpy(StringTable.zlf(-881838777), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881736985), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881074995), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }
}
