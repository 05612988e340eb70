/*
 * Describes TypeNameOperation to the property registry. It registers four names as readable and
 * writable, reports TypeNameOperation as its component type, and reports FieldKindRegistry.ehwt as
 * its parent type.
 */
using System;

internal sealed class FieldTypeDescriptor : PropertyBindingBase {
    private static readonly System.Type operationType;

    static FieldTypeDescriptor() {
        operationType = typeof(TypeNameOperation);
    }

    public override void RegisterProperties() {
        Set(StringDecoder2.DecodeString(1580922087), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1580688899), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1580917849), AccessFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ComponentType() {
        return operationType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ParentType() {
        return FieldKindRegistry.ehwt;
    }
}
