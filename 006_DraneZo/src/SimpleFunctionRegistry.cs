/// <summary>
/// Registers the weq type the same way as the other registries: HostObjectBridge.objectType is the
/// library type, and RegisterFunctions declares three ReadWrite members. Invocation is left to
/// TypeRegistrationBase.
/// </summary>
internal sealed class SimpleFunctionRegistry : TypeRegistrationBase {
    private static readonly System.Type targetType;
    public SimpleFunctionRegistry() {
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetLibraryType() {
        return HostObjectBridge.objectType;
    }
    static SimpleFunctionRegistry() {
        targetType = typeof(weq);
    }
    public override void RegisterFunctions() {
        crpy(StringTable.zlf(-881136263), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }
}
