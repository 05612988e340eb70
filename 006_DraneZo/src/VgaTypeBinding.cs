/*
 * Binds NameListProvider as a script component type with FieldKindRegistry.ObjectType as its
 * parent, and registers the same two read-write members as SbrBinding.
 */
using System;

internal sealed partial class VgaTypeBinding : PropertyBindingBase {
    static VgaTypeBinding() {
        vgaType = typeof(NameListProvider);
    }

    public override void RegisterDescriptors() {
        RegisterMember(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type ComponentType {
        get { return vgaType; }
    }

    protected override Type ParentType {
        get { return FieldKindRegistry.ObjectType; }
    }
}
