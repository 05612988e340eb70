/*
 * A serializable Node2 that holds two child nodes and an Operator2 kind, each with a plain getter
 * and setter. Visiting hands this node to the visitor and does not visit the children here.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class PairNode : Node2
{
    private Node2 first;
    private Node2 second;
    private Operator2 kind;

    public Node2 GetFirst() => this.first;

    public void SetFirst(Node2 value) => this.first = value;

    public Node2 GetSecond() => this.second;

    public void SetSecond(Node2 value) => this.second = value;

    public Operator2 GetKind() => this.kind;

    public void SetKind(Operator2 value) => this.kind = value;

    /// <summary>
    /// Passes the current instance to the visitor.
    /// </summary>
    [DebuggerStepThrough]
    public override void __nf27d947b682f64b3a132efbe(IVisitor4 visitor)
    {
        visitor.__nb237359b8e86bf1d6644338b(this);
    }
}
