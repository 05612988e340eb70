/// <summary>
/// Remembers one float array under one ulong key, copying values in when stored and out on a hit,
/// so only the latest key is kept.
/// </summary>
internal sealed class ValueCache {
    private ulong cachedKey;
    private int capacity;
    private float[] cachedValues;
    internal ValueCache(int capacity) {
        this.capacity = capacity;
    }
    internal bool TryGetValues(ulong key, float[] values) {
        // Before the first store cachedValues is null, so even key 0 misses.
        if (key == cachedKey && cachedValues != null) {
            for (int i = 0; i < values.Length; i++) {
                values[i] = cachedValues[i];
            }
            return true;
        }
        return false;
    }
    internal void StoreValues(ulong key, float[] values) {
        if (cachedValues == null) {
            // The buffer's length is fixed by the first store, so later arrays must be no longer
            // than that one.
            cachedValues = new float[values.Length];
        }
        cachedKey = key;
        for (int i = 0; i < values.Length; i++) {
            cachedValues[i] = values[i];
        }
    }
}
