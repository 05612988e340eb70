/*
 * Binary-operator node in a TypeNode tree, holding left and right operands and an OperatorKind,
 * each of which can be set after construction.
 */
using System;
using System.Diagnostics;

[Serializable()]
internal sealed class BinaryNode : TypeNode
{
        private TypeNode left;
        public TypeNode GetLeft() { return this.left; }
        public void SetLeft(TypeNode value) { this.left = value; }

        private TypeNode right;
        public TypeNode GetRight() { return this.right; }
        public void SetRight(TypeNode value) { this.right = value; }

        private OperatorKind kind;
        public OperatorKind GetKind() { return this.kind; }
        public void SetKind(OperatorKind value) { this.kind = value; }

        [DebuggerStepThrough]
        public override void Accept(IElementVisitor application)
        {
            // Double dispatch: the visitor receives this node through its VisitMethod overload.
            application.VisitMethod(this);
        }
}
