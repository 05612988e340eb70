/// <summary>
/// Exposes an animated enumeration to scripts as a writable base value and a read-only animated
/// value, both as ushort numbers.
/// </summary>
internal sealed class SvgAnimatedEnumerationDescriptor : ElementBinding<SvgAnimatedEnumeration> {
    public SvgAnimatedEnumerationDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880876244);
    }
    protected override void DefineProperties(AttributeRegistry<SvgAnimatedEnumeration>.Builder builder) {
        builder.DefineProperty(StringTable.GetString(-880876167), MemberKind.ReadWrite, new System.Func<SvgAnimatedEnumeration, ScriptValue2>(GetBaseVal), new System.Action<SvgAnimatedEnumeration, ScriptValue2>(SetBaseVal));
        builder.DefineProperty(StringTable.GetString(-880876169), MemberKind.ReadOnly, new System.Func<SvgAnimatedEnumeration, ScriptValue2>(GetAnimVal), (System.Action<SvgAnimatedEnumeration, ScriptValue2>)null);
    }
    private ScriptValue2 GetBaseVal(SvgAnimatedEnumeration enumeration) {
        return Wrap((object)enumeration.BaseVal);
    }
    private void SetBaseVal(SvgAnimatedEnumeration enumeration, ScriptValue2 value) {
        // Convert.ChangeType to ushort throws OverflowException outside 0 to 65535, so setting -1
        // or 70000 fails and leaves BaseVal unchanged.
        enumeration.BaseVal = (ushort)System.Convert.ChangeType(value.GetValue(), typeof(ushort));
    }
    private ScriptValue2 GetAnimVal(SvgAnimatedEnumeration enumeration) {
        // No setter is registered for the animated value; it is only read and wrapped.
        return Wrap((object)enumeration.AnimVal);
    }
}
