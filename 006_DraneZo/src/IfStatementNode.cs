/*
 * Holds the three children of an if statement: condition, then branch and else branch. The
 * constructor sets them once through private setters, and they are read back through inlined
 * accessors. Rewrite hands all three to the enumerator, and Accept dispatches to the visitor's
 * overload for this type.
 */
using System.Runtime.CompilerServices;

internal sealed class IfStatementNode : FillableResource {
    private ListBackedPropertyHost condition;
    private FillableResource thenBranch;
    private FillableResource elseBranch;
    public IfStatementNode(ListBackedPropertyHost condition, FillableResource thenBranch, FillableResource elseBranch) : base(NodeKind5.IfStatement) {
        SetCondition(condition);
        SetThenBranch(thenBranch);
        SetElseBranch(elseBranch);
    }
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost Condition() {
        return condition;
    }
    private void SetCondition(ListBackedPropertyHost value) {
        condition = value;
    }
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    internal FillableResource ThenBranch() {
        return thenBranch;
    }
    private void SetThenBranch(FillableResource value) {
        thenBranch = value;
    }
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    internal FillableResource ElseBranch() {
        return elseBranch;
    }
    private void SetElseBranch(FillableResource value) {
        elseBranch = value;
    }
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    private static IfStatementNode Create(ListBackedPropertyHost condition, FillableResource thenBranch, FillableResource elseBranch) {
        return new IfStatementNode(condition, thenBranch, elseBranch);
    }
    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator) {
        ListBackedPropertyHost current = Condition();
        return enumerator.NextOptionalLast(current, ThenBranch(), ElseBranch());
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.Visit(this);
    }
    public IfStatementNode WithChildren(ListBackedPropertyHost condition, FillableResource thenBranch, FillableResource elseBranch) {
        // The object casts force reference comparison. Passing the same three children returns
        // this node, so unchanged subtrees stay shared; any change yields a new node.
        if ((object)condition == Condition() && (object)thenBranch == ThenBranch() && (object)elseBranch == ElseBranch()) {
            return this;
        }
        return Create(condition, thenBranch, elseBranch);
    }
}
