using System;
using System.Collections.Generic;

/// <summary>
/// Maps a name to a table built from that name's values.
/// </summary>
sealed class PropertyCache
{

    private Dictionary<string, OctalKeyTable> mFlowMap;
    private Object mLockObject = new Object();

    internal PropertyCache()
    {
        mFlowMap = new Dictionary<string, OctalKeyTable>();
    }

    /// <summary>
    /// The first registration of a name wins. Later calls with the same name are ignored and their
    /// values are discarded. Each value goes into the table at its array index, so values {a, b}
    /// give entries 0 → a and 1 → b.
    /// </summary>
    public void Register(String name, String[] values)
    {
        lock (mLockObject)
        {
            if (!mFlowMap.ContainsKey(name))
            {
                // Checked again inside the lock, so two callers racing on the same name add it
                // only once. Dictionary.Add would throw on a name that is already present.
                if (!mFlowMap.ContainsKey(name))
                {
                    OctalKeyTable table = new OctalKeyTable();
                    for (int i = 0, len = values.Length; i < len; i++)
                    {
                        table.SetEntry(i, values[i]);
                    }
                    mFlowMap.Add(name, table);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the name was never registered.
    /// </summary>
    internal OctalKeyTable Find(String name)
    {
        lock (mLockObject)
        {
            if (mFlowMap.ContainsKey(name))
            {
                return mFlowMap[name];
            }
        }
        return null;
    }
}
