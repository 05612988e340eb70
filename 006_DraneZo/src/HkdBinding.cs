/*
 * Binds SettingsReader as a script component type under FieldKindRegistry.ObjectType and registers
 * fourteen read-write members, all named through StringDecoder2. Two of these ids, 1580374556 and
 * 1580917849, are also registered by every other binding class in this set.
 */
using System;

internal sealed partial class HkdBinding : PropertyBindingBase {
    static HkdBinding() {
        hkdType = typeof(SettingsReader);
    }

    public override void RegisterDescriptors() {
        RegisterMember(StringDecoder2.GetString(1580922254), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580439017), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580438646), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580438619), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580726406), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580922269), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580922287), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580922302), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580921929), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580921944), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580439136), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        RegisterMember(StringDecoder2.GetString(1580674922), AccessFlags.ReadWrite);
    }

    public override Type ComponentType {
        get { return hkdType; }
    }

    protected override Type ParentType {
        get { return FieldKindRegistry.ObjectType; }
    }
}
