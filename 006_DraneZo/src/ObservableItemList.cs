/*
 * Extends a list of Glyph values so that changes made through AddItem, RemoveItem and ClearItems
 * notify registered handlers. Each of these methods first changes the underlying list and then
 * calls every handler in its own handler list, in registration order. Calling the inherited Add,
 * Remove or Clear directly changes the list without telling any handler.
 */
using System;
using System.Collections.Generic;

internal sealed class ObservableItemList : System.Collections.Generic.List<Glyph>
{
    internal System.Collections.Generic.List<AddHandler> addHandlers;
    internal System.Collections.Generic.List<IDispatcher> removeHandlers;
    internal System.Collections.Generic.List<IObjectSink2> clearHandlers;

    internal ObservableItemList()
    {
        this.addHandlers = new System.Collections.Generic.List<AddHandler>();
        this.removeHandlers = new System.Collections.Generic.List<IDispatcher>();
        this.clearHandlers = new System.Collections.Generic.List<IObjectSink2>();
    }

    public void AddItem(Glyph item)
    {
        base.Add(item);
        this.CallAddHandlers(item);
    }

    public bool RemoveItem(Glyph item)
    {
        var ret = base.Remove(item);
        // Remove handlers fire only when the item was actually found and removed.
        if (ret == true)
            this.CallRemoveHandlers(item);
        return ret;
    }

    public void ClearItems()
    {
        base.Clear();
        this.CallClearHandlers();
    }

    public bool ContainsItem(Glyph item)
    {
        // Calls Equals on each stored element with item as the argument, and stops at the first
        // match.
        foreach (var a in this)
        {
            if (!a.Equals(item))
                continue;

            return true;
        }

        return false;
    }

    /// <summary>
    /// This hides the base indexer only when the list is accessed through this type; through a
    /// List&lt;Glyph&gt; reference the base setter is still reachable.
    /// </summary>
    new public Glyph this[int x]
    {
        get { return base[x]; }
    }

    private void CallAddHandlers(Glyph item)
    {
        // The handler lists are internal and not readonly, so a caller can replace them with null;
        // the guard skips notification in that case.
        if (this.addHandlers != null && this.addHandlers.Count > 0)
        {
            foreach (var a in this.addHandlers)
            {
                // Each handler gets its own new ItemEventArgs for the same item.
                a.Handle(this, new ItemEventArgs(item));
            }
        }
    }

    private void CallRemoveHandlers(Glyph item)
    {
        if (this.removeHandlers != null && this.removeHandlers.Count > 0)
        {
            foreach (var a in this.removeHandlers)
            {
                a.Dispatch(this, new ItemEventArgs(item));
            }
        }
    }

    private void CallClearHandlers()
    {
        if (this.clearHandlers != null && this.clearHandlers.Count > 0)
        {
            foreach (var a in this.clearHandlers)
            {
                a.Receive(this);
            }
        }
    }

}
