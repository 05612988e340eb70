/*
 * Ordered collection of NotifierBase handlers that makes itself the dispatcher of every item
 * inserted or replaced. It passes a StreamContext to the first handler, starting after a given
 * one, that accepts it.
 */
using System.Collections.ObjectModel;

internal sealed class ItemCollection2 : Collection<NotifierBase>
{

    protected override void SetItem(int index, NotifierBase item)
    {
        item.SetDispatcher(this);
        base.SetItem(index, item);
    }

    protected override void InsertItem(int index, NotifierBase item)
    {
        item.SetDispatcher(this);
        base.InsertItem(index, item);
    }

    internal void DispatchAll(StreamContext context)
    {
        DispatchFrom(context, null);
    }

    /// <summary>
    /// Starts after `after`, or at index 0 when it is null, and returns at once if `after` is not
    /// in the collection. An accepting handler skipped for an uncacheable resource lets the scan
    /// continue. The first handler that processes ends it, so at most one handler processes the
    /// context.
    /// </summary>
    internal void DispatchFrom(StreamContext context, NotifierBase after)
    {
        int num = 0;
        if (after != null)
        {
            num = IndexOf(after);
            if (num == -1)
            {
                return;
            }
            num++;
        }
        for (int i = num; i < Count; i++)
        {
            NotifierBase val = base[i];
            if (val.Accept(context))
            {
                if (context.GetScope().IsEnabled() && ResponseCache.IsUncacheableResource(val))
                {
                    if ((object)val is AsyncStepHandler)
                    {
                        ResponseCache.DiscardBody(context);
                    }
                }
                else
                {
                    val.Process(context);
                    break;
                }
            }
        }
    }
}
