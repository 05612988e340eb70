/*
 * The constructors pass the state, cast to ChunkWriter, to BufferBase2, and give the inherited
 * items list and id dictionary fresh empty instances; a state that is not a ChunkWriter throws
 * InvalidCastException.
 */
using System.Collections.Generic;

internal sealed class KeyedItemList2 : BufferBase2
{
    public KeyedItemList2(PacketState state, int id) : base((ChunkWriter)state, id)
    {
        InitializeItems();
    }

    public KeyedItemList2(PacketState state, string name) : base((ChunkWriter)state, name)
    {
        items = new List<BlockBase>();
        itemsById = new Dictionary<int, BlockBase>();
    }

    public KeyedItemList2(PacketState state, string name, int capacity) : base((ChunkWriter)state, name, capacity)
    {
        // A capacity of zero falls back to default-sized collections.
        if (capacity == 0)
        {
            InitializeItems();
            return;
        }
        items = new List<BlockBase>(capacity);
        itemsById = new Dictionary<int, BlockBase>(capacity);
    }

    private void InitializeItems()
    {
        items = new List<BlockBase>();
        itemsById = new Dictionary<int, BlockBase>();
    }
}
