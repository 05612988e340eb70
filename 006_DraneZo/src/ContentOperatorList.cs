/*
 * Holds a list of IContentWriter2 operators that an IOutlineCollection fills or removes from and
 * that is then handed to the INode2 structure of a page context.
 */
using System.Collections.Generic;

internal sealed class ContentOperatorList
{
    private readonly List<IContentWriter2> operators = new List<IContentWriter2>();

    public ContentOperatorList()
    {
    }

    internal void AddOperatorsTo(IOutlineCollection collection)
    {
        collection.CollectTrailingOperators(operators);
    }
    
    internal void RemoveOperatorsFrom(IOutlineCollection collection)
    {
        collection.RemoveRemovedOperators(operators);
    }
    
    internal void ClearOperators()
    {
        operators.Clear();
    }
    
    /// <summary>
    /// The whole current list is passed to the structure. Run AddOperatorsTo first, or clear the
    /// list, to control what gets applied.
    /// </summary>
    internal void ApplyToResources(IPageContext context)
    {
        INode2 structure = context.GetStructure();
        structure.WithOperators(operators);
    }
}
