/*
 * Base class of empty layout callbacks that subclasses override as they need. By default the hooks
 * do nothing, GetSpan passes the range through, ShouldProcess allows every list, and Transform
 * returns the box unchanged.
 */
using System.Collections.Generic;

internal abstract class LayoutHooks
{
    protected virtual void OnBeforeLayout()
    {
    }

    protected virtual void OnAfterLayout()
    {
    }

    protected virtual int[] GetSpan(Document2 document, int start, int end, Context context)
    {
        // The default span is start followed by end, in a new two-element array on each call;
        // document and context are ignored.
        int[] span = new int[] { start, end };
        return span;
    }

    protected virtual void OnEnterElement(Element3 element)
    {
    }

    protected virtual void OnExitElement(Element3 element)
    {
    }

    protected virtual void OnOperator(Operator2 op)
    {
    }

    protected virtual void OnItemsCollected(List<Item> items, int count)
    {
    }

    protected virtual void OnBeforeItem(Item item, Context context)
    {
    }

    protected virtual void OnAfterItem(Item item, Context context)
    {
    }

    protected virtual bool ShouldProcess(List<Item> items)
    {
        return true;
    }

    protected virtual Box Transform(Box box, int index, Context context)
    {
        return box;
    }
}
