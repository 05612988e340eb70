/*
 * A serializable ItemBase3 node holding an expression, a KeyRef context and a NamedTarget options
 * value, all with plain getters and setters, which hands itself to a visitor.
 */
using System;
using System.Diagnostics;

#nullable disable

[Serializable]
internal sealed class VisitorNode : ItemBase3
{
    private ItemBase3 expression;
    private KeyRef context;
    private NamedTarget options;

    public ItemBase3 GetExpression() => this.expression;

    public void SetExpression(ItemBase3 value) => this.expression = value;

    public KeyRef GetContext() => this.context;

    public void SetContext(KeyRef value) => this.context = value;

    public NamedTarget GetOptions() => this.options;

    public void SetOptions(NamedTarget value) => this.options = value;

    /// <summary>
    /// Double dispatch: the visitor's Visit overload for VisitorNode handles this node. The node
    /// does not visit its expression itself.
    /// </summary>
    [DebuggerStepThrough]
    public override void Process(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }
}
