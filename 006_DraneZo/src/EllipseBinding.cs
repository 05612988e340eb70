/// <summary>
/// Makes an EllipseElement's four geometry values readable from script as read-only properties
/// under string-table names. Each getter reads one ElementReference from the element and, if it is
/// present, converts it through ValueConverter with this binding's context. No setters are passed,
/// so script cannot assign any of the four.
/// </summary>
internal sealed class EllipseBinding : ElementBinding<EllipseElement> {
  public EllipseBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880876923);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetScopeName() {
    return StringTable.GetString(-880875708);
  }
  protected override void RegisterMembers(AttributeRegistry<EllipseElement>.Builder builder) {
    builder.AddProperty(StringTable.GetString(-880875729), MemberKind.ReadOnly, new System.Func<EllipseElement, ScriptValue2>(GetCx), (System.Action<EllipseElement, ScriptValue2>)null);
    builder.AddProperty(StringTable.GetString(-881107744), MemberKind.ReadOnly, new System.Func<EllipseElement, ScriptValue2>(GetCy), (System.Action<EllipseElement, ScriptValue2>)null);
    builder.AddProperty(StringTable.GetString(-880876691), MemberKind.ReadOnly, new System.Func<EllipseElement, ScriptValue2>(GetRx), (System.Action<EllipseElement, ScriptValue2>)null);
    builder.AddProperty(StringTable.GetString(-880876700), MemberKind.ReadOnly, new System.Func<EllipseElement, ScriptValue2>(GetRy), (System.Action<EllipseElement, ScriptValue2>)null);
  }
  private ScriptValue2 GetCx(EllipseElement ellipse) {
    ElementReference reference = ellipse.Cx;
    // A null reference returns null directly, so ValueConverter is only called with an existing
    // reference.
    if (reference == null) {
      return null;
    }
    return ValueConverter.Create(reference, GetContext()).ToScriptValue();
  }
  private ScriptValue2 GetCy(EllipseElement ellipse) {
    ElementReference reference = ellipse.Cy;
    // This is the same null check as GetCx. The four getters differ only in which element member
    // they read.
    if (reference == null) {
      return null;
    }
    return ValueConverter.Create(reference, GetContext()).ToScriptValue();
  }
  private ScriptValue2 GetRx(EllipseElement ellipse) {
    ElementReference reference = ellipse.Rx;
    // Missing values give null here too, rather than a converted empty value.
    if (reference == null) {
      return null;
    }
    return ValueConverter.Create(reference, GetContext()).ToScriptValue();
  }
  private ScriptValue2 GetRy(EllipseElement ellipse) {
    ElementReference reference = ellipse.Ry;
    // Each call creates a new converter, so nothing is cached between reads.
    if (reference == null) {
      return null;
    }
    return ValueConverter.Create(reference, GetContext()).ToScriptValue();
  }
}
