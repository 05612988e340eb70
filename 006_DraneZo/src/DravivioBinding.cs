using System;

internal sealed partial class DravivioBinding : PropertyBindingBase {
    /// <summary>
    /// Binds script access to MeasurementProvider; six members are exposed read-write.
    /// </summary>
    static DravivioBinding() {
        dravivioType = typeof(MeasurementProvider);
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
        get { return dravivioType; }
    }

    protected override Type ParentType {
        get { return FieldKindRegistry.ObjectType; }
    }
}
