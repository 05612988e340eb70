/// <summary>
/// Binds NamedElement to script under its own type and scope names from the string table.
/// </summary>
internal sealed class NamedElementBinding : ElementBinding<NamedElement> {
  public NamedElementBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880875668);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetScopeName() {
    return StringTable.GetString(-881248258);
  }
  /// <summary>
  /// This adds nothing to the builder, so this class contributes only its two names.
  /// </summary>
  protected override void RegisterMembers(AttributeRegistry<NamedElement>.Builder builder) {
  }
}
