/// <summary>
/// A bounded key-value cache with second-chance eviction. Its nodes form a circular singly linked
/// list in which last marks the newest node and hand marks where the eviction scan starts. Reads
/// set a node's referenced bit under the shared read lock. Eviction clears each set bit it passes
/// and unlinks the first node whose bit is already clear. Writes take the exclusive lock, and a new
/// key is added to the dictionary before Insert, so the count that Insert sees already includes it.
/// </summary>
internal sealed class LruCache<T0, T1> {
    private readonly int capacity;
    private readonly System.Collections.Generic.Dictionary<T0, CacheNode> nodes;
    private readonly System.Threading.ReaderWriterLockSlim cacheLock;
    private CacheNode last;
    private CacheNode hand;

    public LruCache(int capacity) {
        if (capacity <= 0) {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580462291), StringDecoder2.GetString(1580462308));
        }
        this.capacity = capacity;
        nodes = new System.Collections.Generic.Dictionary<T0, CacheNode>();
        cacheLock = new System.Threading.ReaderWriterLockSlim();
        last = null;
        hand = null;
    }
    private void Evict() {
        CacheNode previous = hand;
        // The scan starts just after hand. Every referenced node it passes loses its bit, so the
        // scan stops after at most one full turn of the ring.
        CacheNode victim = previous.Next;
        while (victim.referenced) {
            victim.referenced = false;
            previous = victim;
            victim = victim.Next;
        }
        previous.Next = victim.Next;
        hand = previous;
        // If the newest node is evicted, its predecessor becomes the newest, so new nodes still
        // link in after last.
        if (last == victim) {
            last = previous;
        }
        nodes.Remove(victim.Key);
    }
    private void Insert(CacheNode node) {
        // Count already includes the new node: 1 means the cache was empty, 2 means there was one
        // existing node, and larger values mean a ring already exists. With count 1 nothing is
        // linked, and the node becomes both hand and last.
        int count = nodes.Count;
        if (count == 2 && count > capacity) {
            // With a capacity of one the single existing node is replaced by the new one.
            nodes.Remove(last.Key);
            last = null;
            hand = null;
        } else if (count > 2) {
            if (count > capacity) {
                Evict();
            }
            node.Next = last.Next;
            last.Next = node;
        } else if (count == 2) {
            node.Next = last;
            last.Next = node;
        }
        // When the old newest node was also the hand, the hand moves to the new node, so the next
        // scan starts just past it.
        if (last == hand) {
            hand = node;
        }
        last = node;
    }
    public bool TryGet(T0 key, out T1 value) {
        cacheLock.EnterReadLock();
        try {
            CacheNode node;
            if (nodes.TryGetValue(key, out node)) {
                // Setting the bit gives the node a second chance: the next eviction pass clears it
                // and skips the node once.
                node.referenced = true;
                value = node.Value;
                return true;
            }
            value = default(T1);
            return false;
        } finally {
            cacheLock.ExitReadLock();
        }
    }
    public void Put(T0 key, T1 value) {
        cacheLock.EnterWriteLock();
        try {
            CacheNode node;
            if (nodes.TryGetValue(key, out node)) {
                // An existing key only has its value replaced; its position in the ring and its
                // referenced bit stay as they are.
                node.Value = value;
                return;
            }
            node = new CacheNode(key, value);
            nodes[key] = node;
            Insert(node);
        } finally {
            cacheLock.ExitWriteLock();
        }
    }
    private sealed class CacheNode {
        public CacheNode Next;
        public readonly T0 Key;
        public T1 Value;
        public bool referenced;
        public CacheNode(T0 key, T1 value) {
            Key = key;
            Value = value;
            Next = null;
            referenced = false;
        }
    }
}
