/// <summary>
/// Represents an expression that stands for its owner AnchorValue. Visit, EmitBody and Accept each
/// throw NotSupportedException, so the node can only be compared, described, enumerated and typed.
/// Equality adds an owner comparison to the base check, GetChildren yields just the node itself,
/// and GetResultType reports Alias.
/// </summary>
internal sealed class AliasExpression : Expression3 {
    internal AliasExpression(AnchorValue owner) {
        SetOwner(owner);
    }
    internal override void Visit(IVisitor6 visitor) {
        throw new System.NotSupportedException(StringDecoder2.GetString(1579430908));
    }
    internal override void EmitBody(IVisitorHost host, ItemSetHolder items) {
        throw new System.NotSupportedException(StringDecoder2.GetString(1579430818));
    }
    public override void Accept(IVisitor7 visitor) {
        throw new System.NotSupportedException(StringDecoder2.GetString(1579430513));
    }
    public override bool Equals(object obj) {
        AliasExpression other = obj as AliasExpression;
        if (other != null) {
            return base.Equals(other) && object.Equals(GetOwner(), other.GetOwner());
        }
        return false;
    }
    /// <summary>
    /// Hashes only the base state. Two aliases that are Equal must also pass base.Equals, so
    /// leaving the owner out of the hash keeps equal objects hashing alike.
    /// </summary>
    public override int GetHashCode() {
        return base.GetHashCode();
    }
    internal override string Describe(BoundedCounter counter) {
        return StringDecoder2.GetString(1580707054) + GetOwner().ToString();
    }
    internal override System.Collections.Generic.IEnumerable<Expression3> GetChildren(BoundedCounter counter) {
        yield return this;
    }
    public override IResultType GetResultType() {
        return IResultType.Alias;
    }
}
