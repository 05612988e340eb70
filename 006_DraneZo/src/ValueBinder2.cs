/*
 * Pairs calls to NotifyChanged. The first call of each pair marks its key as pending in a static
 * dictionary shared by all instances. The second clears the host's busy state and resolves this
 * instance's pending entry.
 */
using System.Collections.Generic;

internal sealed class ValueBinder2
{
    private readonly IAttributeStore[] stores;
    private readonly HostView host;
    private bool awaitingResult = true;
    /// <summary>
    /// Per-instance sentinel, so an entry marked by another binder is never taken for this one's.
    /// </summary>
    private readonly object pendingMarker = new object();

    public ValueBinder2(HostView host, IAttributeStore[] stores)
    {
        Guard3.NotNull(host, StringTable5.Lookup(-844730138));
        Guard3.NotNull(stores, StringTable5.Lookup(-843776571));
        this.host = host;
        this.stores = stores;
    }

    private static readonly Dictionary<string, object> PendingValues = new Dictionary<string, object>();

    public void NotifyChanged(CommandResult result, string key)
    {
        if (awaitingResult)
        {
            awaitingResult = false;
            PendingValues[key] = pendingMarker;
            return;
        }
        awaitingResult = true;
        host.SetBusy(false);
        string pendingKey = null;
        object value = null;
        foreach (string candidate in PendingValues.Keys)
        {
            if (PendingValues[candidate] == pendingMarker)
            {
                pendingKey = candidate;
                // A null result stores the second call's key as the value instead.
                if (result != null)
                {
                    value = result;
                }
                else
                {
                    value = key;
                }
                PendingValues[candidate] = value;
                break;
            }
        }
        foreach (IAttributeStore store in stores)
        {
            // Only the first store containing the key receives the value.
            if (store.Contains(pendingKey))
            {
                store.Set(pendingKey, value);
                return;
            }
        }
    }
}
