/// <summary>
/// Remembers one float array under one ulong key. TryGetCached copies it into the caller's buffer
/// when the key matches, and Store overwrites both the key and the contents.
/// </summary>
internal sealed class FloatBufferCache
{
    private int capacity;
    private ulong cachedKey = 0ul;
    private float[] cachedValues = null;
    internal FloatBufferCache(int a)
    {
        capacity = a;
    }
    internal bool TryGetCached(ulong a, float[] b)
    {
        if (a == cachedKey && cachedValues != null)
        {
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = cachedValues[i];
            }
            return true;
        }
        return false;
    }
    internal void Store(ulong a, float[] b)
    {
        if (cachedValues == null)
        {
            // The array is sized by the first Store and reused afterwards, so later buffers,
            // including those passed to TryGetCached, must be no longer than that first one.
            cachedValues = new float[b.Length];
        }
        cachedKey = a;
        for (int i = 0; i < b.Length; i++)
        {
            cachedValues[i] = b[i];
        }
    }
}
