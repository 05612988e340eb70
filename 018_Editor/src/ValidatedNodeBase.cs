/*
 * A shape context that requires its child to be a ContainerNode and resolves its node right after
 * that check.
 */
using System;

internal abstract partial class ValidatedNodeBase : ShapeContext
{
    protected ValidatedNodeBase(ShapeContext child, NodeBase declarations) : base(child, declarations)
    {
        if (!(child is ContainerNode))
        {
            throw new ArgumentException(TagConstant.eqc, nameof(child));
        }

        // This runs only after the type check passes; by then the base constructor has already
        // received the child.
        this.resolvedNode = Resolve(this);
    }
}
