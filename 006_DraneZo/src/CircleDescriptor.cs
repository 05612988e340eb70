/// <summary>
/// Exposes a circle element to scripts. DefineProperties registers three read-only properties whose
/// getters read the element's Cx, Cy and R members. Each getter returns null when that member is
/// null and otherwise converts it through ValueConverter with this binding's context. A null setter
/// is passed for every property, so scripts cannot assign them.
/// </summary>
internal sealed class CircleDescriptor : ElementBinding<CircleElement> {
    public CircleDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880875649);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        return StringTable.GetString(-880875708);
    }
    protected override void DefineProperties(AttributeRegistry<CircleElement>.Builder builder) {
        builder.DefineProperty(StringTable.GetString(-880875729), MemberKind.ReadOnly, new System.Func<CircleElement, ScriptValue2>(GetCx), (System.Action<CircleElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881107744), MemberKind.ReadOnly, new System.Func<CircleElement, ScriptValue2>(GetCy), (System.Action<CircleElement, ScriptValue2>)null);
        // The third getter is an inline lambda rather than a named method, but it does the same
        // null check and conversion as GetCx and GetCy.
        builder.DefineProperty(StringTable.GetString(-881155037), MemberKind.ReadOnly, new System.Func<CircleElement, ScriptValue2>((CircleElement circle) => {
            ElementReference radius = circle.R;
            if (radius == null) {
                return null;
            }
            return ValueConverter.Create(radius, GetBindingContext()).ToScriptValue();
        } ), (System.Action<CircleElement, ScriptValue2>)null);
    }
    /// <summary>
    /// A null member reaches the script as null. A non-null reference is converted afresh on every
    /// read, using the context given at construction.
    /// </summary>
    private ScriptValue2 GetCx(CircleElement circle) {
        ElementReference centerX = circle.Cx;
        if (centerX == null) {
            return null;
        }
        return ValueConverter.Create(centerX, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetCy(CircleElement circle) {
        ElementReference centerY = circle.Cy;
        if (centerY == null) {
            return null;
        }
        return ValueConverter.Create(centerY, GetBindingContext()).ToScriptValue();
    }
}
