/// <summary>
/// Binds an HtmlBodyElement to script through six read-write string properties. Each getter wraps
/// the element's string with WrapValue. Each setter converts the incoming script value to a string
/// with Convert.ChangeType before assigning it to the element. The scope-name id matches the one
/// AlignBinding returns, and the type name has its own id.
/// </summary>
internal sealed class HtmlBodyBinding : ElementBinding<HtmlBodyElement> {
  public HtmlBodyBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880877952);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetScopeName() {
    return StringTable.GetString(-880878109);
  }
  protected override void RegisterMembers(AttributeRegistry<HtmlBodyElement>.Builder builder) {
    builder.AddProperty(StringTable.GetString(-880877930), MemberKind.ReadWrite, new System.Func<HtmlBodyElement, ScriptValue2>(GetALink), new System.Action<HtmlBodyElement, ScriptValue2>(SetALink));
    builder.AddProperty(StringTable.GetString(-881106637), MemberKind.ReadWrite, new System.Func<HtmlBodyElement, ScriptValue2>(GetBackground), new System.Action<HtmlBodyElement, ScriptValue2>(SetBackground));
    // This setter is written inline as a lambda instead of a named method. It converts and assigns
    // exactly as SetALink and the other setters do.
    builder.AddProperty(StringTable.GetString(-880877726), MemberKind.ReadWrite, new System.Func<HtmlBodyElement, ScriptValue2>(GetBgColor), new System.Action<HtmlBodyElement, ScriptValue2>((HtmlBodyElement element, ScriptValue2 value) => {
      element.BgColor = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
      return;
    }));
    builder.AddProperty(StringTable.GetString(-881175535), MemberKind.ReadWrite, new System.Func<HtmlBodyElement, ScriptValue2>(GetLink), new System.Action<HtmlBodyElement, ScriptValue2>(SetLink));
    builder.AddProperty(StringTable.GetString(-881072173), MemberKind.ReadWrite, new System.Func<HtmlBodyElement, ScriptValue2>(GetText), new System.Action<HtmlBodyElement, ScriptValue2>(SetText));
    builder.AddProperty(StringTable.GetString(-880877712), MemberKind.ReadWrite, new System.Func<HtmlBodyElement, ScriptValue2>(GetVLink), new System.Action<HtmlBodyElement, ScriptValue2>(SetVLink));
  }
  private ScriptValue2 GetALink(HtmlBodyElement element) {
    return WrapValue(element.ALink);
  }
  private void SetALink(HtmlBodyElement element, ScriptValue2 value) {
    // Null stays null after ChangeType, and numbers become their text, so 3 becomes "3". Values
    // that are not IConvertible throw InvalidCastException before the element is touched.
    element.ALink = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
  }
  private ScriptValue2 GetBackground(HtmlBodyElement element) {
    return WrapValue(element.Background);
  }
  private void SetBackground(HtmlBodyElement element, ScriptValue2 value) {
    element.Background = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
  }
  private ScriptValue2 GetBgColor(HtmlBodyElement element) {
    // Only the getter is a named method; the matching setter is the lambda registered above.
    return WrapValue(element.BgColor);
  }
  private ScriptValue2 GetLink(HtmlBodyElement element) {
    return WrapValue(element.Link);
  }
  private void SetLink(HtmlBodyElement element, ScriptValue2 value) {
    // A failed conversion throws before the assignment, so Link keeps its previous value.
    element.Link = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
  }
  private ScriptValue2 GetText(HtmlBodyElement element) {
    return WrapValue(element.Text);
  }
  private void SetText(HtmlBodyElement element, ScriptValue2 value) {
    // The same string conversion applies, so any script value with a text form can set Text.
    element.Text = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
  }
  private ScriptValue2 GetVLink(HtmlBodyElement element) {
    return WrapValue(element.VLink);
  }
  private void SetVLink(HtmlBodyElement element, ScriptValue2 value) {
    // This follows the same convert-then-assign pattern as the other five setters.
    element.VLink = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
  }
}
