/*
 * A cache tied to the RenderSettings it is built with. It has fields for entries held both in an
 * array and by integer key, for weak references and slots, and for a lock object. Its nested
 * ChunkDescriptor pairs a byte array with a final-chunk flag.
 */
using System;
using System.Collections.Generic;

internal sealed partial class WeakObjectCache
{
    private CacheEntry[] entries;
    private Dictionary<int, CacheEntry> entriesByKey;
    private volatile bool isInitialized;
    private readonly object syncRoot = new object();
    private RenderSettings settings;
    private Dictionary<int, WeakReference> weakReferences;
    private object currentItem;
    private int count;
    private object[] slots;
    private int version;

    public WeakObjectCache(RenderSettings resolution)
    {
        // Only the settings are assigned here; the entry tables and reference map are left unset.
        settings = resolution;
    }

    private sealed partial class ChunkDescriptor
    {
        public byte[] Bytes;

        public bool IsFinal;

        public ChunkDescriptor() { }

        public ChunkDescriptor(byte[] data, int width, int height, bool inverted)
        {
            // Hands the data, width, height and inversion flag to Initialize.
            Initialize(data, width, height, inverted);
        }
    }
}
