using System;

using IDisposable2 = System.IDisposable;

/// <summary>
/// The data node descriptor.
/// </summary>
/// <typeparam name="T0">
/// </typeparam>
internal sealed class ReferenceCell<T0> : ReferenceHolder2<T0>, IDisposable2 where T0 : class, IRefCounted<T0>
{
    /// <summary>
    /// Whether the node is prepared.
    /// </summary>
    private bool prepared;

    /// <summary>
    /// Gets the node for writing.
    /// </summary>
    /// <returns>
    /// The T.
    /// </returns>
    public T0 GetForWrite()
    {
        // A count above one means other holders share the value, so this holder writes only to its
        // own clone.
        if (GetValue().GetRefCount() > 1)
        {
            GetValue().Release();
            this.SetValue(GetValue().Clone());
            GetValue().AddRef();
            // The fresh clone is not the shared instance, so Prepare must run again.
            this.prepared = false;
        }

        return GetValue();
    }

    /// <summary>
    /// Prepares the node.
    /// </summary>
    public void Prepare()
    {
        if (this.prepared)
        {
            return;
        }

        if (this.GetValue() is IFlushable4 contextItem)
        {
            contextItem.Flush();
        }

        var old_node = this.GetValue();
        var new_node = CopyOnWriteHelper<T0>.Instance.GetShared(old_node);
        // References move only when the helper returns a different instance.
        if (!ReferenceEquals(new_node, old_node))
        {
            old_node.Release();
            new_node.AddRef();
            this.SetValue(new_node);
        }

        this.prepared = true;
    }

    protected override void Dispose(bool disposing)
    {
        // Clearing the value makes a repeated Dispose do nothing.
        if (disposing && this.GetValue() != null)
        {
            this.GetValue().Release();
            SetValue(default);
        }
    }
}
