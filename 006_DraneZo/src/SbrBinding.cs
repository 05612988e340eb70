/*
 * Binds OperatorNameSource as a script component type under FieldKindRegistry.ObjectType and
 * registers only two read-write members, the same two ids that every other binding class here also
 * registers.
 */
using System;

internal sealed partial class SbrBinding : PropertyBindingBase {
    static SbrBinding() {
        sourceType = typeof(OperatorNameSource);
    }

    public override void RegisterDescriptors() {
        RegisterMember(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type ComponentType {
        get { return sourceType; }
    }

    protected override Type ParentType {
        get { return FieldKindRegistry.ObjectType; }
    }
}
