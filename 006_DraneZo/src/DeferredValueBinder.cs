/*
 * Binds a value to a name over two calls to ResolveDeferredBinding. Odd calls record a name as
 * pending. Even calls resolve it with the parse result and push it into the first store that
 * already holds that name.
 */
using System.Collections.Generic;

internal sealed class DeferredValueBinder
{
    private readonly IKeyValueStore2[] m_stores;
    private readonly ITextProcessor m_processor;
    /// <summary>
    /// Toggled on every call, so calls must strictly alternate: record first, then resolve.
    /// </summary>
    private bool m_isFirstCall = true;
    /// <summary>
    /// Compared by reference to tell a pending entry from a resolved value.
    /// </summary>
    private readonly object m_pendingMarker = new object();

    public DeferredValueBinder(ITextProcessor processor, IKeyValueStore2[] stores)
    {
        ValidationHelpers.ThrowIfNull(processor, StringDecoder2.GetString(1580716535));
        ValidationHelpers.ThrowIfNull(stores, StringDecoder2.GetString(1579450640));

        m_processor = processor;
        m_stores = stores;
    }

    /// <summary>
    /// Per instance, so pending entries are not shared between binder instances, and each instance's
    /// marker is distinct.
    /// </summary>
    private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

    public void ResolveDeferredBinding(ParseResult result, string name)
    {
        if (m_isFirstCall)
        {
            m_isFirstCall = false;
            m_values[name] = m_pendingMarker;
        }
        else
        {
            m_isFirstCall = true;
            m_processor.SetEmitNodes(false);
            string itemName = null;
            object itemValue = null;

            foreach (var iter in m_values.Keys)
            {
                // Because calls alternate, at most one entry holds the marker when this loop runs.
                if (m_values[iter] == m_pendingMarker)
                {
                    itemName = iter;
                    // A null result falls back to the name given in this second call, not to the
                    // pending key.
                    itemValue = result ?? (object)name;
                    m_values[iter] = itemValue;
                    break;
                }
            }

            foreach (IKeyValueStore2 iter in m_stores)
            {
                // Stores lacking the key are skipped; if none has it, nothing is written.
                if (iter.ContainsKey(itemName))
                {
                    iter.SetValue(itemName, itemValue);
                    break;
                }
            }
        }
    }
}
