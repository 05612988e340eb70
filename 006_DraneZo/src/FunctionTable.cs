/*
 * Exposes TransformValue to scripts as a function table. RegisterFunctions lists method names from
 * StringTable. InvokeFunction casts the target to TransformValue and dispatches on the called name
 * to its value, format and unit getters and setters. Getters return a new script value at once,
 * setters pass on to the base InvokeFunction after changing the object, and an unmatched name
 * throws LookupException.
 */
using System;

/// <summary>
/// Function table for TransformValue
/// </summary>
internal sealed partial class FunctionTable : ElementMemberBase {
    /// <summary>
    /// Sets functionType once, before the type is first used, so GetObjectType has a value.
    /// </summary>
    static FunctionTable() {
        functionType = typeof(TransformValue);
    }

    public override void RegisterFunctions()  {
        RegisterMember(StringTable.GetString(-74987783), RegistrationKind.Method);
        RegisterMember(StringTable.GetString(-74710698), RegistrationKind.Method);
        RegisterMember(StringTable.GetString(-75355184), RegistrationKind.Method);
        RegisterMember(StringTable.GetString(-74890011), RegistrationKind.Method);
    }
    public override Type GetObjectType() { return functionType; }
    protected override Type GetClassType() { return FunctionRegistry.RegistryType; }
    protected override ScriptValue InvokeFunction(string name, ScriptValue target, ScriptValue[] args) {
        var transform = (TransformValue)target.ToObject();
        if (name == StringTable.GetString(-74987799)) {
            return CreateScriptValue(transform.GetValue());
        } else if (name == StringTable.GetString(-74988003)) {
            // Setters read only args[0], converted with ToString. A call with no arguments fails
            // on the index.
            transform.SetValue(args[0].ToString());
        } else if (name == StringTable.GetString(-74988031)) {
            return CreateScriptValue(transform.GetFormat());
        } else if (name == StringTable.GetString(-74987981)) {
            transform.SetFormat(args[0].ToString());
        } else if (name == StringTable.GetString(-74987987)) {
            return CreateScriptValue(transform.GetUnit());
        } else if (name == StringTable.GetString(-74987949)) {
            transform.SetUnit(args[0].ToString());
        } else if (name == StringTable.GetString(-74531184)) {
            return CreateScriptValue(transform.GetValue());
        } else if (name == StringTable.GetString(-74531200)) {
            transform.SetValue(args[0].ToString());
        } else {
            // Unmatched names end here, so base.InvokeFunction is reached only after a setter
            // branch.
            throw new LookupException(StringTable.GetString(-74987967));
        }
        return base.InvokeFunction(name, target, args);
    }
}
