/// <summary>
/// Maps the X coordinate of a point.
/// </summary>
internal sealed class PositionXMapper : ElementBinding<Point> {

    public PositionXMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        // Shares its namespace key with ArcSegmentMapper. Its single member below uses the same
        // key as ArcSegmentMapper's X.
        return StringTable.zlf(-880899468);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return StringTable.zlf(-880900055);
    }

    protected override void DefineMembers(AttributeRegistry<Point>.Builder builder) {
        builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, new System.Func<Point, ScriptValue2>(GetX), new System.Action<Point, ScriptValue2>(SetX));
    }

    private ScriptValue2 GetX(Point point) {
        return cxub(point.X);
    }

    private void SetX(Point point, ScriptValue2 value) {
        // A value that ChangeType cannot turn into a float throws before the assignment, so X is
        // left as it was. An integer 4 is stored as 4.0f.
        point.X = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
    }
}
