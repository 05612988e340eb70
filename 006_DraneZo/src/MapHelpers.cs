using System.Collections.Generic;

internal static class MapHelpers
{
    /// <summary>
    /// An implementation of the immutable map interface backed by a dictionary; every change
    /// returns a modified copy.
    /// </summary>
    private sealed partial class PersistentDictionary : System.Collections.Generic.Dictionary<kyy, object>, yxk
    {
        /// <summary>
        /// Create a new immutable hash table from the specified collection of key-value pairs.
        /// </summary>
        public PersistentDictionary(System.Collections.Generic.KeyValuePair<kyy, object>[] c) : 
            base(c.Length)
        {
            for (int i = 0, count = c.Length; i < count; i++)
            {
                var item = c[i];
                this.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Never changes this map. A non-null b returns a copy with a set to b, and a null b
        /// returns a copy without a. A null b for a key that is absent returns this same instance.
        /// </summary>
        public yxk With(kyy a, object b)
        {
            var oldSize = this.Count;
            var hasKey = this.ContainsKey(a);
            if (b != null)
            {
                // Capacity grows by one only when a is a new key.
                var ret = new PersistentDictionary(oldSize + (hasKey ? 0 : 1));

                // Add all key-value pairs that were in the original list.
                foreach (var pair in this)
                {
                    ret[pair.Key] = pair.Value;
                }

                // Add or update key.
                ret[a] = b;

                return ret;
            }
            else
            {
                // The copy is sized one smaller because a is known to be present.
                if (hasKey)
                {
                    // adding null value removes existing same key pair
                    var ret = new PersistentDictionary(oldSize - 1);
                    foreach (var pair in this)
                    {
                        if ((object)a != pair.Key)
                        {
                            ret[pair.Key] = pair.Value;
                        }
                    }
                    return ret;
                }
                else
                {
                    // nothing to replace or delete
                    return this;
                }
            }
        }
    }
}
