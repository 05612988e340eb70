/// <summary>
/// Exposes the Align string of an AlignableElement to script as one read-write property, with type
/// and scope names taken from the string table. The scope id is the same one HtmlBodyBinding
/// returns.
/// </summary>
internal sealed class AlignBinding : ElementBinding<AlignableElement> {
  public AlignBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880879500);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetScopeName() {
    return StringTable.GetString(-880878109);
  }
  protected override void RegisterMembers(AttributeRegistry<AlignableElement>.Builder builder) {
    builder.AddProperty(StringTable.GetString(-880877989), MemberKind.ReadWrite, new System.Func<AlignableElement, ScriptValue2>(GetAlign), new System.Action<AlignableElement, ScriptValue2>(SetAlign));
  }
  private ScriptValue2 GetAlign(AlignableElement element) {
    return WrapValue(element.Align);
  }
  private void SetAlign(AlignableElement element, ScriptValue2 value) {
    // Convert.ChangeType gives null for a null value and text for numbers or other IConvertible
    // values. It throws InvalidCastException for anything else.
    element.Align = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
  }
}
