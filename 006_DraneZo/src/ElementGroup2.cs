internal sealed class ElementGroup2 : ValueDescriptor, IPairedNode
{
  private ScriptValue2 primary;
  private ScriptValue2 secondary;
  private NodeDefinition definition;
  private NodeCollection2 children = new NodeCollection2();

  public ElementGroup2(Context6 context, NodeDefinition nodeDefinition, ScopeNode2 scope)
    : base(BindingFlags2.Pair)
  {
    this.SetDefinition(nodeDefinition);
    this.primary = new CallExpression(context, this, scope, 40);
    this.secondary = new CallExpression(context, this, scope, 72);
  }

  /// <summary>
  /// When the property is a complete constant, no secondary expression is created and GetSecondary
  /// returns null.
  /// </summary>
  public ElementGroup2(Context6 context, NodeDefinition nodeDefinition, PropertyDefinition property)
    : base(BindingFlags2.Pair)
  {
    this.SetDefinition(nodeDefinition);
    this.primary = new CallExpression(context, this, property, 48);
    if (property.Source() == Context2.Constant && property.IsComplete())
      return;
    this.secondary = new CallExpression(context, this, property, 80);
  }

  internal override ScriptValue2 GetPrimary() => this.primary;

  internal override ScriptValue2 GetSecondary() => this.secondary;

  public NodeDefinition GetFirst() => this.definition;

  private void SetDefinition(NodeDefinition nodeDefinition) => this.definition = nodeDefinition;

  public NodeCollection2 GetSecond() => this.children;

  public override string ToString()
  {
    string prefix = StringDecoder2.GetString(1580461411);
    // Uses the name of the first child, or the prefix alone when the collection is empty. The
    // prefix is also passed as a format string, so braces in it are read as format items.
    if (this.children.GetItemCount() == 0)
      return string.Format(prefix);
    return string.Format(prefix + this.children[0].Name());
  }
}
