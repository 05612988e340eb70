/// <summary>
/// Exposes four float coordinates of a LineCoordinates object as read-write script properties.
/// Getters box the float and wrap it. Setters take the script value's raw value, convert it to
/// float with Convert.ChangeType, and assign it back.
/// </summary>
internal sealed class LineCoordinatesDescriptor : ElementBinding<LineCoordinates> {
    public LineCoordinatesDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880899938);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        return StringTable.GetString(-880900055);
    }
    protected override void DefineProperties(AttributeRegistry<LineCoordinates>.Builder builder) {
        // All four properties use MemberKind.ReadWrite with both delegates. The X and Y keys match
        // those in ImageDescriptor; the second pair has keys of its own.
        builder.DefineProperty(StringTable.GetString(-881148683), MemberKind.ReadWrite, new System.Func<LineCoordinates, ScriptValue2>(GetX), new System.Action<LineCoordinates, ScriptValue2>(SetX));
        builder.DefineProperty(StringTable.GetString(-881148712), MemberKind.ReadWrite, new System.Func<LineCoordinates, ScriptValue2>(GetY), new System.Action<LineCoordinates, ScriptValue2>(SetY));
        builder.DefineProperty(StringTable.GetString(-881143517), MemberKind.ReadWrite, new System.Func<LineCoordinates, ScriptValue2>(GetX2), new System.Action<LineCoordinates, ScriptValue2>(SetX2));
        builder.DefineProperty(StringTable.GetString(-880873177), MemberKind.ReadWrite, new System.Func<LineCoordinates, ScriptValue2>(GetY2), new System.Action<LineCoordinates, ScriptValue2>(SetY2));
    }
    private ScriptValue2 GetX(LineCoordinates line) {
        return Wrap((object)line.X);
    }
    private void SetX(LineCoordinates line, ScriptValue2 value) {
        // ChangeType accepts any IConvertible, so an integer 3 becomes 3.0f and a numeric string
        // is parsed with the current culture. A null or non-convertible value throws before
        // anything is assigned.
        line.X = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY(LineCoordinates line) {
        return Wrap((object)line.Y);
    }
    private void SetY(LineCoordinates line, ScriptValue2 value) {
        line.Y = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetX2(LineCoordinates line) {
        return Wrap((object)line.X2);
    }
    private void SetX2(LineCoordinates line, ScriptValue2 value) {
        line.X2 = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ScriptValue2 GetY2(LineCoordinates line) {
        return Wrap((object)line.Y2);
    }
    private void SetY2(LineCoordinates line, ScriptValue2 value) {
        // Each setter assigns only after conversion succeeds, so a failed conversion leaves the
        // previous coordinate in place.
        line.Y2 = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
}
