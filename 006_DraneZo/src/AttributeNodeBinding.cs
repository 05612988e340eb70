/// <summary>
/// Exposes an AttributeNode to script with one numeric constant and a read-only property for its
/// owner element.
/// </summary>
internal sealed class AttributeNodeBinding : ElementBinding<AttributeNode> {
  public AttributeNodeBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880896733);
  }
  protected override void RegisterMembers(AttributeRegistry<AttributeNode>.Builder builder) {
    // The constant is built as a number from 13d, so script reads it as a number and not as text.
    builder.AddConstant(StringTable.GetString(-880896714), CreateNumber(13d));
    builder.AddProperty(StringTable.GetString(-881248207), MemberKind.ReadOnly, new System.Func<AttributeNode, ScriptValue2>((AttributeNode node) => {
      ElementReference owner = node.OwnerElement;
      // A node without an owner gives null rather than a converted value.
      if (owner == null) {
        return null;
      }
      return ValueConverter.Create(owner, GetContext()).ToScriptValue();
    }), (System.Action<AttributeNode, ScriptValue2>)null);
  }
}
