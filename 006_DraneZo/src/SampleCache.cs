/*
 * Memoizes a mapping from input vectors to output vectors, quantizing both to one byte per
 * component. Each input becomes an integer key, uint for up to four inputs and ulong beyond that,
 * and the key maps to a slot whose bytes live in fixed-size blocks that grow on demand. A
 * one-entry cache in front returns the last looked-up or stored outputs at full precision. Store
 * and the lookups share the slot counter and both indexes, and once the counter reaches maxSlots
 * the whole store is dropped and refilled from slot zero.
 */
using System.Collections.Generic;

internal sealed class SampleCache
{
    private int blockSize;
    private int componentCount;
    private SingleEntryCache lastEntry;
    private bool useWideKeys;
    private Dictionary<uint, int> narrowIndex = new Dictionary<uint, int>();
    private Dictionary<ulong, int> wideIndex = new Dictionary<ulong, int>();
    private int lastSlot = -1;
    private List<byte[]> blocks = new List<byte[]>();
    /// <summary>
    /// A store that finds lastSlot already at this value resets everything, so at most 300001 slots
    /// exist at once.
    /// </summary>
    private int maxSlots = 300000;

    internal SampleCache(int inputCount, int outputCount)
    {
        componentCount = outputCount;
        if (lastEntry == null)
        {
            lastEntry = new SingleEntryCache(componentCount);
        }
        // Each block holds 1024 slots; for three outputs a block is 3072 bytes.
        blockSize = 1024 * componentCount;
        if (inputCount > 4)
        {
            useWideKeys = true;
        }
        Reset();
    }

    /// <summary>
    /// Reset leaves lastEntry untouched, so the most recent outputs still answer their key after a
    /// reset.
    /// </summary>
    private void Reset()
    {
        lastSlot = -1;
        blocks = new List<byte[]>();
        narrowIndex.Clear();
        wideIndex.Clear();
    }

    internal bool TryGetCached(double[] input, double[] output)
    {
        if (useWideKeys)
        {
            return TryGetWide(input, output);
        }
        return TryGetNarrow(input, output);
    }

    internal void Store(double[] input, double[] output)
    {
        if (!useWideKeys)
        {
            StoreNarrow(input, output);
            return;
        }
        StoreWide(input, output);
    }

    private bool TryGetNarrow(double[] input, double[] output)
    {
        uint key = ComputeNarrowKey(input);
        if (lastEntry.TryGet(key, output))
        {
            return true;
        }
        int slot;
        if (narrowIndex.TryGetValue(key, out slot))
        {
            byte[] block;
            int offset;
            GetSlot(slot, out block, out offset);
            for (int i = 0; i < output.Length; i++)
            {
                // Stored bytes are scaled back to 0..1, so 0.5 comes back as 127/255, about 0.498.
                output[i] = block[offset + i] / 255d;
            }
            lastEntry.Set(key, output);
            return true;
        }
        return false;
    }

    private bool TryGetWide(double[] input, double[] output)
    {
        ulong key = ComputeWideKey(input);
        if (lastEntry.TryGet(key, output))
        {
            return true;
        }
        int slot;
        if (wideIndex.TryGetValue(key, out slot))
        {
            byte[] block;
            int offset;
            GetSlot(slot, out block, out offset);
            for (int i = 0; i < output.Length; i++)
            {
                output[i] = block[offset + i] / 255d;
            }
            lastEntry.Set(key, output);
            return true;
        }
        return false;
    }

    private void StoreNarrow(double[] input, double[] output)
    {
        uint key = ComputeNarrowKey(input);
        // The check runs before the increment: at 300000 the store resets lastSlot to -1 and the
        // new entry lands in slot 0.
        if (lastSlot >= maxSlots)
        {
            Reset();
        }
        lastSlot++;
        byte[] block;
        int offset;
        GetSlot(lastSlot, out block, out offset);
        for (int i = 0; i < output.Length; i++)
        {
            // Truncates rather than rounds: 0.5 times 255 is 127.5 and stores 127.
            block[offset + i] = (byte)(output[i] * 255d);
        }
        // Dictionary.Add throws if the key is already indexed.
        narrowIndex.Add(key, lastSlot);
        lastEntry.Set(key, output);
    }

    private void StoreWide(double[] input, double[] output)
    {
        ulong key = ComputeWideKey(input);
        if (lastSlot >= maxSlots)
        {
            Reset();
        }
        lastSlot++;
        byte[] block;
        int offset;
        GetSlot(lastSlot, out block, out offset);
        for (int i = 0; i < output.Length; i++)
        {
            block[offset + i] = (byte)(output[i] * 255d);
        }
        wideIndex.Add(key, lastSlot);
        lastEntry.Set(key, output);
    }

    private void GetSlot(int slot, out byte[] block, out int offset)
    {
        // For three outputs, slot 1500 starts at byte 4500, which is block 4500/3072 = 1 at offset
        // 4500 - 3072 = 1428; blocks are appended until that index exists.
        int blockIndex = slot * componentCount / blockSize;
        while (blockIndex >= blocks.Count)
        {
            blocks.Add(new byte[blockSize]);
        }
        offset = slot * componentCount - blockSize * blockIndex;
        block = blocks[blockIndex];
    }

    private static ulong ComputeWideKey(double[] input)
    {
        ulong key = 0ul;
        for (int i = 0; i < input.Length; i++)
        {
            // Each input takes one byte of the key at bit 8*i, so inputs {0.5, 1.0} give 127 +
            // (255 << 8) = 65407.
            key += (ulong)(input[i] * 255d) << i * 8;
        }
        return key;
    }

    private static uint ComputeNarrowKey(double[] input)
    {
        uint key = 0u;
        for (int i = 0; i < input.Length; i++)
        {
            key += (uint)(input[i] * 255d) << i * 8;
        }
        return key;
    }

    private sealed class SingleEntryCache
    {
        private ulong key;
        private int capacity;
        private double[] values;

        internal SingleEntryCache(int capacity)
        {
            this.capacity = capacity;
        }

        /// <summary>
        /// Before the first Set, values is null, so lookups miss even though the key starts at
        /// zero.
        /// </summary>
        internal bool TryGet(ulong key, double[] output)
        {
            if (key == this.key && values != null)
            {
                for (int i = 0; i < output.Length; i++)
                {
                    output[i] = values[i];
                }
                return true;
            }
            return false;
        }

        internal void Set(ulong key, double[] input)
        {
            // values is sized by the first Set and then reused, so later outputs are copied into
            // that same array.
            if (values == null)
            {
                values = new double[input.Length];
            }
            this.key = key;
            for (int i = 0; i < input.Length; i++)
            {
                values[i] = input[i];
            }
        }
    }
}
