/// <summary>
/// Collects TypedValue items in a singly linked chain of nodes, each holding up to chunkSize items,
/// and recycles released nodes through a free list. AllocateNode is where a node joins the chain:
/// it takes one from freeNodes or builds a new one, links it after lastNode and clears its link and
/// count. Add appends to lastNode, allocating when that node is full, while WriteInt and CopyFrom
/// feed data in through these two. Reset hands the current chain to freeNodes for reuse.
/// RecordHeader11 holds six values behind get and set pairs.
/// </summary>
internal sealed class ChunkedWriter {
    private ChunkNode freeNodes;
    private ChunkNode lastNode;
    private ChunkNode nextNode;
    private int chunkSize;
    private ChunkNode firstNode;

    public ChunkedWriter(int size) {
        this.nextNode = this.GetFirstNode();
        // Sizes below 256 are raised to 256, so 100 gives 256 while 1000 stays 1000.
        this.SetChunkSize(size < 256 ? 256 : size);
    }

    internal int GetChunkSize() { return this.chunkSize; }
    private void SetChunkSize(int value) { this.chunkSize = value; }
    internal ChunkNode GetFirstNode() { return this.firstNode; }
    private void SetFirstNode(ChunkNode value) { this.firstNode = value; }

    /// <summary>
    /// Copies chunk by chunk, keeping the source's per-chunk fill counts where they fit this chunk
    /// size; a fuller source chunk is split across several chunks. This always returns true.
    /// </summary>
    public bool CopyFrom(ChunkedWriter other) {
        var source = other.GetFirstNode();
        this.Reset();
        while (source != null) {
            var offset = 0;
            // The do-while runs at least once, so a source chunk whose count is 0 still yields one
            // empty target chunk; with chunk size 256, a source count of 600 splits as 256, 256
            // and 88.
            do {
                var target = this.AllocateNode();
                var length = source.exkn() - offset;
                if (length > this.GetChunkSize()) { length = this.GetChunkSize(); }
                ChunkNode.exkp(source.exkl(), offset, target.exkl(), 0, length);
                target.exko(length);
                offset += length;
            } while (offset < source.exkn());
            source = source.exkj();
        }
        return true;
    }

    public void WriteInt(int value, bool useTable, ValueTable2 table) {
        TypedValue result;
        if (useTable) {
            // ceay gives a slot; if ceba shows that slot already holds this value, only the index
            // is written as an int, otherwise the value is written as a long and stored there
            // through cebb.
            long index = table.ceay(value);
            if (table.ceba(index) == value)
                result = new TypedValue((int)index);
            else { result = new TypedValue((long)value); table.cebb(index, value); }
        } else {
            result = new TypedValue((long)value);
        }
        this.Add(result);
    }

    public void Reset() {
        if (this.nextNode != null) { this.nextNode = this.freeNodes; }
        // The whole current chain becomes the free list, so later allocations reuse it from its
        // first node.
        this.freeNodes = this.GetFirstNode();
        this.nextNode = this.GetFirstNode();
        this.lastNode = null;
        this.SetFirstNode(null);
    }

    public void Add(TypedValue value) {
        var node = this.lastNode;
        if (node == null || node.exkn() == this.GetChunkSize()) {
            node = this.AllocateNode();
            if (node == null) { return; }
        }
        var items = node.exkl();
        var count = node.exkn();
        node.exko(count + 1);
        items[count] = value;
    }

    private ChunkNode AllocateNode() {
        var node = this.freeNodes;
        if (node == null) { node = new ChunkNode(this.GetChunkSize()); } else { this.freeNodes = node.exkj(); }
        if (this.GetFirstNode() == null) { this.SetFirstNode(node); } else { this.lastNode.exkk(node); }
        this.nextNode = node.exkj();
        this.lastNode = node;
        node.exkk(null);
        node.exko(0);
        return node;
    }
}

internal sealed class RecordHeader11 {
    private bool flag;
    private float scale;
    private ushort code;
    private uint identifier;
    private int count;
    private byte[] data;

    internal bool GetFlag() { return this.flag; }
    internal void SetFlag(bool value) { this.flag = value; }
    internal float GetScale() { return this.scale; }
    internal void SetScale(float value) { this.scale = value; }
    internal ushort GetCode() { return this.code; }
    internal void SetCode(ushort value) { this.code = value; }
    internal uint GetIdentifier() { return this.identifier; }
    internal void SetIdentifier(uint value) { this.identifier = value; }
    internal int GetCount() { return this.count; }
    internal void SetCount(int value) { this.count = value; }
    internal byte[] GetData() { return this.data; }
    internal void SetData(byte[] value) { this.data = value; }
}
