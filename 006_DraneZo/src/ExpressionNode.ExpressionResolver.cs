internal sealed partial class ExpressionNode : NodeBase {
    internal sealed class ExpressionResolver : ResolverBase {
        /// <summary>
        /// A node that is already an ExpressionNode comes back unchanged. Any other node, including
        /// null, is replaced by a new ExpressionNode built from GetContext().
        /// </summary>
        public override NodeBase ResolveExpression(NodeBase node, ParseContext context, NodeRegistry registry) {
            NodeBase result;
            if (!(node is ExpressionNode)) {
                result = new ExpressionNode(GetContext());
            }
            else {
                result = node;
            }
            return result;
        }
    }
}
