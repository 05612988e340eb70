/// <summary>
/// Lets script code read and write the two numeric fields of an SvgPreserveAspectRatio object.
/// RegisterMembers publishes fourteen named numeric constants and two read-write properties. The
/// getters box the stored ushort through WrapValue, and the setters convert the incoming script
/// value back to ushort. The binding keeps no state beyond the context passed to the base class, so
/// each access goes straight to the wrapped object.
/// </summary>
internal sealed class AspectRatioBinding : ElementBinding<SvgPreserveAspectRatio>
{
    public AspectRatioBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        // The binding's name comes from StringTable.Get with a fixed key, as does every member
        // name registered below.
        return StringTable.Get(-880900584);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgPreserveAspectRatio>.Builder builder)
    {
        // Eleven constants take the values 0 through 10. The last three restart at 0, 1 and 2, so
        // two different names can carry the same number.
        builder.AddConstant(StringTable.Get(-880900377), CreateNumber(0d));
        builder.AddConstant(StringTable.Get(-880900387), CreateNumber(1d));
        builder.AddConstant(StringTable.Get(-880900418), CreateNumber(2d));
        builder.AddConstant(StringTable.Get(-880900457), CreateNumber(3d));
        builder.AddConstant(StringTable.Get(-880900276), CreateNumber(4d));
        builder.AddConstant(StringTable.Get(-880900315), CreateNumber(5d));
        builder.AddConstant(StringTable.Get(-880900326), CreateNumber(6d));
        builder.AddConstant(StringTable.Get(-880900109), CreateNumber(7d));
        builder.AddConstant(StringTable.Get(-880900184), CreateNumber(8d));
        builder.AddConstant(StringTable.Get(-880900223), CreateNumber(9d));
        builder.AddConstant(StringTable.Get(-880902042), CreateNumber(10d));
        builder.AddConstant(StringTable.Get(-880902049), CreateNumber(0d));
        builder.AddConstant(StringTable.Get(-880902083), CreateNumber(1d));
        builder.AddConstant(StringTable.Get(-880902138), CreateNumber(2d));
        builder.AddProperty(StringTable.Get(-880877989), MemberKind.ReadWrite, new System.Func<SvgPreserveAspectRatio, ScriptValue2>(GetAlign), new System.Action<SvgPreserveAspectRatio, ScriptValue2>(SetAlign));
        builder.AddProperty(StringTable.Get(-880901918), MemberKind.ReadWrite, new System.Func<SvgPreserveAspectRatio, ScriptValue2>(GetMeetOrSlice), new System.Action<SvgPreserveAspectRatio, ScriptValue2>(SetMeetOrSlice));
    }
    private ScriptValue2 GetAlign(SvgPreserveAspectRatio ratio)
    {
        return WrapValue((object)ratio.Align);
    }
    private void SetAlign(SvgPreserveAspectRatio ratio, ScriptValue2 value)
    {
        // Convert.ChangeType rounds a fractional number to the nearest even integer, so 2.5 stores
        // 2 and 3.5 stores 4. A value below 0 or above 65535 throws OverflowException and nothing
        // is written.
        ratio.Align = (ushort)System.Convert.ChangeType(value.ToPrimitive(), typeof(ushort));
    }
    private ScriptValue2 GetMeetOrSlice(SvgPreserveAspectRatio ratio)
    {
        return WrapValue((object)ratio.MeetOrSlice);
    }
    private void SetMeetOrSlice(SvgPreserveAspectRatio ratio, ScriptValue2 value)
    {
        ratio.MeetOrSlice = (ushort)System.Convert.ChangeType(value.ToPrimitive(), typeof(ushort));
    }
}
