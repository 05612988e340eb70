/// <summary>
/// Maps the geometry of an arc segment.
/// </summary>
internal sealed class ArcSegmentMapper : ElementBinding<ArcSegment> {

    /// <summary>
    /// Passes the context straight to ElementBinding. This class declares no fields, so it keeps no
    /// state of its own.
    /// </summary>
    public ArcSegmentMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        // Looked up from StringTable on every call, not cached. The namespace key below is the
        // same key PositionXMapper returns, so both bindings report one namespace.
        return StringTable.zlf(-880899857);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.zlf(-880900055);
    }

    /// <summary>
    /// Registers seven read-write members. Each pairs a getter that wraps the property with cxub
    /// and a setter that converts the incoming value with Convert.ChangeType. The X key here is the
    /// same StringTable key PositionXMapper registers for its X member.
    /// </summary>
    protected override void DefineMembers(AttributeRegistry<ArcSegment>.Builder builder) {
        builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetX), new System.Action<ArcSegment, ScriptValue2>(SetX));
        builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetY), new System.Action<ArcSegment, ScriptValue2>(SetY));
        builder.cxuh(StringTable.zlf(-880900040), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetR1), new System.Action<ArcSegment, ScriptValue2>(SetR1));
        builder.cxuh(StringTable.zlf(-880900045), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetR2), new System.Action<ArcSegment, ScriptValue2>(SetR2));
        builder.cxuh(StringTable.zlf(-881193882), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetAngle), new System.Action<ArcSegment, ScriptValue2>(SetAngle));
        builder.cxuh(StringTable.zlf(-880900086), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetLargeArcFlag), new System.Action<ArcSegment, ScriptValue2>(SetLargeArcFlag));
        builder.cxuh(StringTable.zlf(-880900065), MemberKind.ReadWrite, new System.Func<ArcSegment, ScriptValue2>(GetSweepFlag), new System.Action<ArcSegment, ScriptValue2>(SetSweepFlag));
    }

    private ScriptValue2 GetX(ArcSegment segment) {
        return cxub(segment.X);
    }

    private void SetX(ArcSegment segment, ScriptValue2 value) {
        // ChangeType uses the current culture, so a string such as "1.5" parses differently by
        // locale. If apuz yields null or a value that cannot convert, ChangeType throws before the
        // assignment and X keeps its old value. An integer 3 is stored as 3.0f.
        segment.X = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetY(ArcSegment segment) {
        return cxub(segment.Y);
    }

    private void SetY(ArcSegment segment, ScriptValue2 value) {
        segment.Y = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetR1(ArcSegment segment) {
        return cxub(segment.R1);
    }

    private void SetR1(ArcSegment segment, ScriptValue2 value) {
        // There is no range check here, so a zero or negative radius is stored as given; the same
        // holds for R2.
        segment.R1 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetR2(ArcSegment segment) {
        return cxub(segment.R2);
    }

    private void SetR2(ArcSegment segment, ScriptValue2 value) {
        segment.R2 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetAngle(ArcSegment segment) {
        return cxub(segment.Angle);
    }

    private void SetAngle(ArcSegment segment, ScriptValue2 value) {
        segment.Angle = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }

    private ScriptValue2 GetLargeArcFlag(ArcSegment segment) {
        return cxub(segment.LargeArcFlag);
    }

    private void SetLargeArcFlag(ArcSegment segment, ScriptValue2 value) {
        // Converting to bool maps any non-zero number to true and zero to false, so 2 sets the
        // flag and 0.0 clears it. Strings must read True or False, ignoring case, or ChangeType
        // throws.
        segment.LargeArcFlag = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
    }

    private ScriptValue2 GetSweepFlag(ArcSegment segment) {
        return cxub(segment.SweepFlag);
    }

    private void SetSweepFlag(ArcSegment segment, ScriptValue2 value) {
        segment.SweepFlag = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
    }
}
