/*
 * A node element that always reports itself as expanded and always gives PAGECOUNT as its element
 * kind.
 */
using System;

internal sealed class TerminalNode : ElementBase19, INodeElement, ITextLayout, IBindable, IDocumentObject, System.IDisposable
{
    #region Methods
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpanded()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ElementKind10 GetContext()
    {
        return ElementKind10.PAGECOUNT;
    }
    #endregion
}
