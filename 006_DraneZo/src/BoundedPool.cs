/// <summary>
/// Pairs a buffer pool with two positive integer limits that are fixed at construction. A null
/// pool, or either limit at zero or below, throws ArgumentException. The two limits are never
/// compared with each other, and the getters return the stored values.
/// </summary>
internal sealed class BoundedPool<T> where T : class {
    private readonly IBufferPool<T> store;
    private int minSize = 1;
    private int maxSize = 2147483647;
    internal BoundedPool(IBufferPool<T> a, int b, int c) {
        if (a == null) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580923638));
        }
        if (b <= 0) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580923561) + b.ToString());
        }
        if (c <= 0) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580909890) + c.ToString());
        }
        store = a;
        minSize = b;
        maxSize = c;
    }
    internal IBufferPool<T> GetStore() {
        return store;
    }
    internal int GetMinSize() {
        return minSize;
    }
    internal int GetMaxSize() {
        return maxSize;
    }
}
