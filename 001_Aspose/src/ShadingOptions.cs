/*
 * Keeps values keyed by XmlElementKind; Set replaces any existing entry, and CopyFrom takes a copy
 * of another instance's table instead of sharing it.
 */
using System.Collections;

internal sealed class ShadingOptions {
    internal Hashtable Entries = new Hashtable();

    internal void Set(XmlElementKind c, object e) {
        if (Entries.ContainsKey(c)) {
            Entries.Remove(c);
        }
        Entries.Add(c, e);
    }

    internal void CopyFrom(ShadingOptions c) {
        Entries = (Hashtable)c.Entries.Clone();
    }

    internal object Get(XmlElementKind c) {
        return Entries[c];
    }
}
