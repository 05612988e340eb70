/*
 * Caches float vectors in 1024-slot byte blocks, each value quantised to one byte. Values are
 * found by a hash made from the key's components. Keys longer than four components use 64-bit
 * hashes instead of 32-bit ones. Every store and every block hit also goes into recentValues,
 * which is checked before the index. Once the slot counter reaches maxSlots, the next store calls
 * Reset, which drops all blocks and both indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class VectorCache
{
    // --- Field Declarations ---

    private int blockSize;

    /// <summary>
    /// The bytes reserved per slot; a stored vector must not be longer than this.
    /// </summary>
    private int valueLength;

    private Dictionary<uint, int> shortKeyIndex = new Dictionary<uint, int>();

    private Dictionary<ulong, int> longKeyIndex = new Dictionary<ulong, int>();

    /// <summary>
    /// The last slot written; -1 means empty, so the first store goes into slot 0.
    /// </summary>
    private int lastSlot = -1;

    private List<byte[]> blocks = new List<byte[]>();

    private ValueStore recentValues;

    /// <summary>
    /// The slot ceiling: slots 0 through 300000 are filled before a store triggers Reset.
    /// </summary>
    private int maxSlots = 300000;

    private bool useLongKeys;

    // --- Method Implementations ---

    internal VectorCache
    (
        int keyLength,
        int valueLength)
    {
        this.valueLength = valueLength;
        if (recentValues == null)
        {
            recentValues = new ValueStore(this.valueLength);
        }

        // Each block holds 1024 slots. Because the block size is a multiple of valueLength, a slot
        // never crosses two blocks.
        blockSize = 1024 * this.valueLength;
        // Four one-byte components fit in a uint hash; longer keys need the 64-bit path.
        if (keyLength > 4)
        {
            useLongKeys = true;
        }

        Reset();
    }

    private void Reset()
    {
        lastSlot = -1;
        blocks = new List<byte[]>();
        shortKeyIndex.Clear();
        longKeyIndex.Clear();
    }

    internal bool TryGetVector(
        float[] key,
        float[] values)
    {
        if (!useLongKeys)
        {
            return TryGetShort(key, values);
        }

        return TryGetLong(key, values);
    }

    internal void Store(
        float[] key,
        float[] values)
    {
        if (!useLongKeys)
        {
            StoreShort(key, values);
        }
        else
        {
            StoreLong(key, values);
        }
    }

    private bool TryGetShort(
        float[] key,
        float[] values)
    {
        uint hash = VectorCache.HashKey32(key);
        if (recentValues.fkxv(hash, values))
        {
            return true;
        }

        int slot;
        if (shortKeyIndex.TryGetValue(hash, out slot))
        {
            // The slot maps to a block and an offset. With valueLength 3, blockSize is 3072, so
            // slot 1500 gives 4500/3072 = block 1 at offset 4500 - 3072 = 1428.
            int blockIndex = slot * valueLength / blockSize;
            while (blockIndex >= blocks.Count)
            {
                blocks.Add(new byte[blockSize]);
            }

            int offset = slot * valueLength - blockSize * blockIndex;
            byte[] block = blocks[blockIndex];
            for (int i = 0; i < values.Length; i++)
            {
                // Each byte is divided by 255, so a stored 0.5 (byte 127) reads back as about
                // 0.498. The result is written into the caller's array.
                values[i] = (int)block[offset + i] / 255f;
            }

            // A hit from the blocks is also pushed into recentValues, so the next lookup of the
            // same hash is answered there.
            recentValues.fkxw(hash, values);
            return true;
        }

        // A miss returns false and leaves the caller's array unchanged.
        values = null;
        return false;
    }

    private bool TryGetLong(
        float[] key,
        float[] values)
    {
        ulong hash = VectorCache.HashKey64(key);
        if (recentValues.fkxv(hash, values))
        {
            return true;
        }

        if (longKeyIndex.TryGetValue(hash, out var slot))
        {
            int blockIndex = slot * valueLength / blockSize;
            while (blockIndex >= blocks.Count)
            {
                blocks.Add(new byte[blockSize]);
            }

            int offset = slot * valueLength - blockSize * blockIndex;
            byte[] block = blocks[blockIndex];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (int)block[offset + i] / 255f;
            }

            recentValues.fkxw(hash, values);
            return true;
        }

        values = null;
        return false;
    }

    private void StoreShort(
        float[] key,
        float[] values)
    {
        uint hash = VectorCache.HashKey32(key);
        if (lastSlot >= maxSlots)
        {
            Reset();
        }

        // Slots are appended in order and never reused until Reset.
        lastSlot++;
        int blockIndex = lastSlot * valueLength / blockSize;
        // Blocks are added until the one for this slot exists, so the list grows by one block per
        // 1024 slots.
        while (blockIndex >= blocks.Count)
        {
            blocks.Add(new byte[blockSize]);
        }

        int offset = lastSlot * valueLength - blockSize * blockIndex;
        byte[] block = blocks[blockIndex];
        for (int i = 0; i < values.Length; i++)
        {
            // Each value is scaled by 255 and truncated by the byte cast, which assumes values
            // from 0 to 1.
            block[offset + i] = (byte)(values[i] * 255f);
        }

        // Dictionary.Add throws if the hash is already present, so storing the same key twice
        // without a Reset in between fails here.
        shortKeyIndex.Add(hash, lastSlot);
        recentValues.fkxw(hash, values);
    }

    private void StoreLong(
        float[] key,
        float[] values)
    {
        ulong hash = VectorCache.HashKey64(key);
        if (lastSlot >= maxSlots)
        {
            Reset();
        }

        lastSlot++;
        int blockIndex = lastSlot * valueLength / blockSize;
        while (blockIndex >= blocks.Count)
        {
            blocks.Add(new byte[blockSize]);
        }

        int offset = lastSlot * valueLength - blockSize * blockIndex;
        byte[] block = blocks[blockIndex];
        for (int i = 0; i < values.Length; i++)
        {
            block[offset + i] = (byte)(values[i] * 255f);
        }

        longKeyIndex.Add(hash, lastSlot);
        recentValues.fkxw(hash, values);
    }

    /// <summary>
    /// Each component is scaled to 0..255 and shifted 8 bits further than the last, so {1, 0.5}
    /// gives 255 + (127 &lt;&lt; 8) = 32767. An int shift count wraps at 32, so a fifth component
    /// would land on the first byte again.
    /// </summary>
    internal static uint HashKey32(float[] key)
    {
        uint hash = 0u;
        for (int i = 0; i < key.Length; i++)
        {
            hash += (uint)((int)(key[i] * 255f) << i * 8);
        }

        return hash;
    }

    /// <summary>
    /// This is the same packing as the 32-bit hash in a ulong. It keeps eight components apart, and
    /// the shift count wraps at 64.
    /// </summary>
    internal static ulong HashKey64(float[] key)
    {
        ulong hash = 0uL;
        for (int i = 0; i < key.Length; i++)
        {
            hash += (ulong)(key[i] * 255f) << i * 8;
        }

        return hash;
    }
}
