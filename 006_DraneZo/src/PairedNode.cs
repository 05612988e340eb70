/*
 * A LabeledStatement node that pairs a Node with a Statement. The constructor stores both and sets
 * the statement's gmin to the node. Evaluate hands both parts to context.bhyg, Accept dispatches
 * to the visitor's method for this type, and WithChildren rebuilds only when a child object
 * differs.
 */
using System.Runtime.CompilerServices;

internal sealed class PairedNode : Statement {
    private Node first;
    private Statement second;

    public PairedNode(Node firstNode, Statement secondStatement)
        : base(Camera.LabeledStatement) {
        SetFirst(firstNode);
        SetSecond(secondStatement);
        // A null secondStatement throws here, after both fields are already set.
        secondStatement.gmin = firstNode;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Node GetFirst() {
        return first;
    }

    private void SetFirst(Node value) {
        first = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Statement GetSecond() {
        return second;
    }

    private void SetSecond(Statement value) {
        second = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static PairedNode Create(Node firstNode, Statement secondStatement) {
        return new PairedNode(firstNode, secondStatement);
    }

    internal override Expression Evaluate(ref EvalSupport.EvalContext context) {
        return context.bhyg(GetFirst(), GetSecond());
    }

    protected internal override object Accept(IVisitor2 visitor) {
        return visitor.__ne63b31bab0c694a950255680(this);
    }

    /// <summary>
    /// Compares by reference: passing the same two objects returns this instance. Any other object,
    /// even an equal one, builds a new pair that resets that statement's gmin.
    /// </summary>
    public PairedNode WithChildren(Node firstNode, Statement secondStatement) {
        if (ReferenceEquals(firstNode, GetFirst()) && ReferenceEquals(secondStatement, GetSecond())) {
            return this;
        }

        return Create(firstNode, secondStatement);
    }
}
