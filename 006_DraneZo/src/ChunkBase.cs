/// <summary>
/// Holds size and position data for one chunk taken from a ChunkSource. Length, flags and block
/// size are read once at construction, and offset and cursor are set later by callers. The total
/// size comes from the first ContainerBase2 that FindOwner reaches, or from the source's style
/// chain when it finds none. SetCursor also writes the cursor back to the source.
/// </summary>
internal abstract class ChunkBase {
    private ChunkSource source;
    private int length;
    private int blockSize;
    private int offset;
    private int cursor;
    private int totalSize;
    private int flags;
    private ContainerBase2 owner;
    public ChunkBase(ChunkSource chunkSource) {
        source = chunkSource;
        length = chunkSource.ezxc();
        flags = chunkSource.gwql();
        blockSize = source.gwqk().arwi();
        // When the first source value is zero, the block size falls back to a second source value,
        // so GetNextOffset only steps by zero when both are zero.
        if (blockSize == 0) {
            blockSize = source.fxle().gzmy();
        }
        owner = FindOwner(chunkSource);
        // When an owner is found, its width wins and the style-based fallback below is skipped.
        if (owner != null) {
            totalSize = owner.GetWidth();
            return;
        }
        totalSize = chunkSource.GetStyle().fovi().duzp().ghpv();
    }
    public ChunkSource GetSource() {
        return source;
    }
    internal ContainerBase2 GetOwner() {
        return owner;
    }
    internal virtual void OnAttached(ChunkBase chunk, int start, int count) {
    }
    public int GetOffset() {
        return offset;
    }
    public void SetOffset(int value) {
        offset = value;
    }
    public int GetSourceSize() {
        return source.gwqy();
    }
    public void SetSourceSize(int value) {
        source.gwqz(value);
    }
    public int GetCursor() {
        return cursor;
    }
    public void SetCursor(int value) {
        // The cursor is stored both here and in the source, so GetEndOffset and the source agree
        // on it.
        cursor = value;
        source.gwqx(value);
    }
    public int GetLength() {
        return length;
    }
    public int GetBlockSize() {
        return blockSize;
    }
    /// <summary>
    /// The end is measured from the cursor, not the offset: cursor 10 and length 5 give 15.
    /// </summary>
    public int GetEndOffset() {
        return cursor + length;
    }
    /// <summary>
    /// Steps one block on from the offset: offset 100 with block size 16 gives 116.
    /// </summary>
    public int GetNextOffset() {
        return offset + blockSize;
    }
    public int GetTotalSize() {
        return totalSize;
    }
    public void SetTotalSize(int value) {
        totalSize = value;
    }
    internal int GetFlags() {
        return flags;
    }
    /// <summary>
    /// Recurses through successive Clone results, starting from the given node, and returns the
    /// first ContainerBase2 it meets, or null as soon as Clone returns null.
    /// </summary>
    private ContainerBase2 FindOwner(ITreeNode node) {
        ITreeNode parent = node.Clone();
        if (parent == null) {
            return null;
        }
        ContainerBase2 container = parent as ContainerBase2;
        if (container != null) {
            return container;
        }
        return FindOwner(parent);
    }
}
