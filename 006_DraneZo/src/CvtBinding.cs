/*
 * Binds MeasurementProvider as a script component type whose parent is
 * FieldKindRegistry.ObjectType. It registers six read-write members, whose names come from
 * StringDecoder2 during registration; the last two ids are the same as those registered by every
 * other binding class here.
 */
using System;

internal sealed partial class CvtBinding : PropertyBindingBase {
    static CvtBinding() {
        cvtType = typeof(MeasurementProvider);
    }

    public override void RegisterDescriptors() {
        RegisterMember(StringDecoder2.GetString(1580919347), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580919517), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580919533), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580919548), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type ComponentType {
        get { return cvtType; }
    }

    protected override Type ParentType {
        get { return FieldKindRegistry.ObjectType; }
    }
}
