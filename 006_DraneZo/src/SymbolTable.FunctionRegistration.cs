/*
 * Registers three StringTable method names for StyleSheet script objects. symbolType is set in the
 * static constructor so GetObjectType can return it, and the class type comes from
 * FunctionRegistry.RegistryType.
 */
using System;

/// <summary>
/// Symbol table for StyleSheet
/// </summary>
internal sealed partial class SymbolTable : TypeRegistrationBase {
    static SymbolTable() {
        symbolType = typeof(StyleSheet);
    }

    public override void RegisterFunctions()  {
        RegisterMember(StringTable.GetString(-74585255), RegistrationKind.Method);
        RegisterMember(StringTable.GetString(-74710698), RegistrationKind.Method);
        RegisterMember(StringTable.GetString(-75355184), RegistrationKind.Method);
    }
    public override Type GetObjectType() { return symbolType; }
    protected override Type GetClassType() { return FunctionRegistry.RegistryType; }
}
