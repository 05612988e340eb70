/// <summary>
/// Wraps a delegate as an expression node. The caller supplies the result type instead of it being
/// read from the delegate's signature, and the constructor does not check that the two agree.
/// </summary>
internal sealed class DelegateExpression : ExpressionNode {
    private System.Type resultType;
    private System.Delegate callback;
    public DelegateExpression(System.Delegate callback, System.Type resultType) {
        this.resultType = resultType;
        SetCallback(callback);
    }
    public override ExpressionKind GetKind() {
        return ExpressionKind.Delegate;
    }
    public override System.Type GetResultType() {
        return resultType;
    }
    internal System.Delegate GetCallback() {
        return callback;
    }
    private void SetCallback(System.Delegate value) {
        callback = value;
    }
    /// <summary>
    /// The visitor's VisitDelegate receives this node and can read the delegate back through
    /// GetCallback.
    /// </summary>
    protected internal override void Accept(ExpressionVisitor visitor) {
        visitor.VisitDelegate(this);
    }
}
