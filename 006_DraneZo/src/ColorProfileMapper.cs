/// <summary>
/// Maps the members of a colour profile.
/// </summary>
internal sealed class ColorProfileMapper : ElementBinding<ColorProfile> {

    public ColorProfileMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.zlf(-880875755);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.zlf(-880875668);
    }

    /// <summary>
    /// Registers three read-write members. The Name key is the same StringTable key
    /// MetaElementMapper registers for its Name member.
    /// </summary>
    protected override void DefineMembers(AttributeRegistry<ColorProfile>.Builder builder) {
        builder.cxuh(StringTable.zlf(-881155013), MemberKind.ReadWrite, new System.Func<ColorProfile, ScriptValue2>(GetSrc), new System.Action<ColorProfile, ScriptValue2>(SetSrc));
        builder.cxuh(StringTable.zlf(-881142247), MemberKind.ReadWrite, new System.Func<ColorProfile, ScriptValue2>(GetName), new System.Action<ColorProfile, ScriptValue2>(SetName));
        builder.cxuh(StringTable.zlf(-880875521), MemberKind.ReadWrite, new System.Func<ColorProfile, ScriptValue2>(GetRenderingIntent), new System.Action<ColorProfile, ScriptValue2>(SetRenderingIntent));
    }

    private ScriptValue2 GetSrc(ColorProfile profile) {
        return cxub(profile.Src);
    }

    private void SetSrc(ColorProfile profile, ScriptValue2 value) {
        // ChangeType returns null for a null value when the target is string, so Src can be
        // cleared without an exception. A number is formatted with the current culture.
        profile.Src = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetName(ColorProfile profile) {
        return cxub(profile.Name);
    }

    private void SetName(ColorProfile profile, ScriptValue2 value) {
        profile.Name = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetRenderingIntent(ColorProfile profile) {
        return cxub(profile.RenderingIntent);
    }

    private void SetRenderingIntent(ColorProfile profile, ScriptValue2 value) {
        // RenderingIntent is a ushort, so ChangeType throws OverflowException outside 0 to 65535,
        // for example for -1 or 70000, and the property keeps its old value. Fractions round to
        // the nearest even integer, so 2.5 becomes 2.
        profile.RenderingIntent = (ushort)System.Convert.ChangeType(value.apuz(), typeof(ushort));
    }
}
