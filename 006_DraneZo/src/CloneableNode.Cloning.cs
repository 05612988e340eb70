/*
 * Gives the node visitor dispatch, kind code 3 and cloning: Clone goes through CloneNode with the
 * deep flag set and its own owner context, and CloneDeep validates the node before copying it into
 * a new node for the target context.
 */
#pragma warning disable 1591
internal sealed partial class CloneableNode : NodeBase
{
    internal override void Accept(ShapeVisitor var_visitor) { var_visitor.Visit(this); }
    internal override int Kind() { return 3; }
    public CloneableNode Clone() { return (CloneableNode)CloneNode(true, OwnerContext); }
    internal override AnchorBase CloneDeep(bool var_populate, PageContext var_database) { EnsureValid(); CloneableNode copy = new CloneableNode(var_database); copy.CopyFrom(this); return copy; }
}
