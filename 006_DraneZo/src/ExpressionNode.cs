internal sealed partial class ExpressionNode : ShapeWithPoints {
    internal override void __n8434553e4cedd6c23429b2a2(ContentVisitorBase visitor) {
        visitor.OnPattern(this);
    }
    internal override int GetRepeatInterval() {
        return 2;
    }
    public ExpressionNode CloneNode() {
        return (ExpressionNode)CreateChild(true, context3);
    }
    /// <summary>
    /// Checks validity first. The copy is new and registered with the target registry, and the
    /// current node is added to it as a child.
    /// </summary>
    internal override TreeNode4 DuplicateNode(bool deep, ResourceRegistry4 registry) {
        EnsureValid();
        ExpressionNode copy = new ExpressionNode(registry);
        copy.AddChild(this);
        return copy;
    }
}
