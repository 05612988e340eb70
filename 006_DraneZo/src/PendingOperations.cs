/*
 * Keeps one list of IOperatorSink operations and passes that same list to a layout visitor for
 * adding or removal, or to a page theme's operators. Clear empties it for reuse.
 */
using System.Collections.Generic;

internal sealed class PendingOperations
{
    private readonly System.Collections.Generic.List<IOperatorSink> operations = new System.Collections.Generic.List<IOperatorSink>();

    internal void AddOperationsTo(ILayoutVisitor visitor)
    {
        visitor.AddItems(operations);
    }

    internal void RemoveOperationsFrom(ILayoutVisitor visitor)
    {
        visitor.RemoveItems(operations);
    }

    internal void Clear()
    {
        operations.Clear();
    }

    internal void ApplyOperationsTo(AnnotatedPage page)
    {
        page.GetTheme().AddOperators(operations);
    }
}
