/*
 * Pairs CanResolve with Resolve, which returns a ResolvedReference; both take the same IDomVisitor
 * argument.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Internal)]
internal abstract class DomVisitorBase
{
    public abstract Boolean CanResolve(IDomVisitor visitor);

    public abstract ResolvedReference Resolve(IDomVisitor visitor);
}
