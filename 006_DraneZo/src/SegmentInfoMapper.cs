/// <summary>
/// Maps the numbering members of a list.
/// </summary>
internal sealed class SegmentInfoMapper : ElementBinding<SegmentInfo> {

    public SegmentInfoMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.zlf(-880881086);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.zlf(-880878109);
    }

    /// <summary>
    /// The delegate for the third member binds to the private one-argument GetType overload below,
    /// not to object.GetType. Only that overload matches the Func&lt;SegmentInfo, ScriptValue2&gt;
    /// signature.
    /// </summary>
    protected override void DefineMembers(AttributeRegistry<SegmentInfo>.Builder builder) {
        builder.cxuh(StringTable.zlf(-880877659), MemberKind.ReadWrite, new System.Func<SegmentInfo, ScriptValue2>(GetCompact), new System.Action<SegmentInfo, ScriptValue2>(SetCompact));
        builder.cxuh(StringTable.zlf(-881149945), MemberKind.ReadWrite, new System.Func<SegmentInfo, ScriptValue2>(GetStart), new System.Action<SegmentInfo, ScriptValue2>(SetStart));
        builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, new System.Func<SegmentInfo, ScriptValue2>(GetType), new System.Action<SegmentInfo, ScriptValue2>(SetType));
    }

    private ScriptValue2 GetCompact(SegmentInfo info) {
        return cxub(info.Compact);
    }

    private void SetCompact(SegmentInfo info, ScriptValue2 value) {
        // Numbers convert with non-zero as true and zero as false. Strings must read True or
        // False, or ChangeType throws and Compact is unchanged.
        info.Compact = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetStart(SegmentInfo info) {
        return cxub(info.Start);
    }

    private void SetStart(SegmentInfo info, ScriptValue2 value) {
        // Converting to int rounds midpoints to the nearest even integer, so 2.5 becomes 2 and 3.5
        // becomes 4. Values beyond the int range throw OverflowException, and Start keeps its old
        // value.
        info.Start = (int)System.Convert.ChangeType(value.apuz(), typeof(int));
    }

    private ScriptValue2 GetType(SegmentInfo info) {
        return cxub(info.Type);
    }

    private void SetType(SegmentInfo info, ScriptValue2 value) {
        // A null value stores null instead of throwing, and numbers are formatted with the current
        // culture.
        info.Type = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
