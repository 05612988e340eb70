/*
 * Stores a sheet's cell data as one byte buffer per block, kept parallel to the base class's adzi
 * header array. Each block covers 32 rows, so row >> 5 selects it. The base class decides the
 * layout and calls these overrides to read, replace, grow, shrink, split, insert and remove
 * buffers, and this class keeps both arrays in step. adzp is the last used slot (-1 when empty),
 * and adzq is moved by the number of entries added or removed. Only slots 0 through adzp are
 * copied, compacted or shifted.
 */
using System;

internal sealed class CellBlockTable : BitWriter
{
    internal CellBlockTable(int index, int count, int size, int options, IItemCollection items, BlockRange range) : base(index, count, size, options, items, range)
    {
        // The data array takes the length of the header array built by the base constructor, so
        // both arrays share one index per block.
        this.dataBlocks = new byte[this.adzi.Length][];
    }

    /// <summary>
    /// Copy constructor used by CloneWithCells. Each used data block, from adzp down to 0, is
    /// copied into a new array, so the clone can change its bytes without touching the source.
    /// Slots above adzp stay null.
    /// </summary>
    private CellBlockTable(CellBlockTable source, Aspose.Cells.Cells cells) : base(source, cells)
    {
        byte[][] blocks;
        this.dataBlocks = blocks = new byte[this.adzi.Length][];
        byte[][] sourceBlocks = source.dataBlocks;
        for (int index = this.adzp; index > -1; index--)
        {
            byte[] copy = new byte[sourceBlocks[index].Length];
            Buffer.BlockCopy(sourceBlocks[index], 0, copy, 0, copy.Length);
            blocks[index] = copy;
        }
    }

    public override CellStore CloneWithCells(Aspose.Cells.Cells cells)
    {
        return new CellBlockTable(this, cells);
    }

    internal override byte[] GetGroupBuffer(int row)
    {
        // Divides the row by 32 to pick its block, e.g. row 70 gives 70 >> 5 = 2.
        return this.dataBlocks[row >> 5];
    }

    internal override byte[] GetBlockBuffer(int block)
    {
        return this.dataBlocks[block];
    }

    internal override void SetBlockRange(int block, byte[] data, int offset, int length)
    {
    }

    internal override byte[] GetBlockData(int block)
    {
        return this.dataBlocks[block];
    }

    internal override int GetBlockLength(int block)
    {
        return this.dataBlocks[block].Length;
    }

    internal override void SetBlockBuffers(int block, byte[] header, byte[] data, int count)
    {
        // Header and data buffer are replaced together so the two arrays stay aligned at this
        // block.
        this.adzi[block] = header;
        this.dataBlocks[block] = data;
    }

    internal override void SplitBlock(int block, byte[] header, byte[] data, int start, int count, int end)
    {
        // Rebuilds the block from count entries starting at entry start. The new 228-byte header
        // (a 4-byte prefix plus 32 entries of 7 bytes) takes bytes 2 and 3 and the selected
        // entries. The new data buffer holds only their bytes, moved to offset 0. Example: start
        // 3, count 5, a start offset of 120 and an end of 400 copy 280 bytes from offset 120, then
        // shift the stored offsets by -120.
        byte[] newHeader = new byte[228];
        this.adzi[block] = newHeader;
        newHeader[2] = header[2];
        newHeader[3] = header[3];
        Buffer.BlockCopy(header, 4 + start * 7, newHeader, 4, count * 7);
        BitWriter.aeap(newHeader, count);
        int startOffset = BitWriter.aeas(header, start);
        // A negative end means the run's end offset is read from the header at entry start +
        // count; otherwise end itself is the end offset.
        int length = ((end < 0) ? BitWriter.aeas(header, start + count) : end) - startOffset;
        // Headroom from aear is added, but the new buffer is never larger than the old data array.
        byte[] newData = new byte[Math.Min(data.Length, length + this.aear(count, length))];
        this.dataBlocks[block] = newData;
        Buffer.BlockCopy(data, startOffset, newData, 0, length);
        if (startOffset > 0)
        {
            BitWriter.adzz(newHeader, 1, -startOffset, newData.Length);
        }
        if (newData.Length < data.Length && this.aeam(block, count) > newData.Length)
        {
            this.adzz(block, count, newData.Length);
        }
    }

    protected override void ReplaceBlockBuffer(int block, byte[] data)
    {
        this.dataBlocks[block] = data;
    }

    protected override bool GrowBlock(int block, byte[] data, int size)
    {
        // Returns false without change when the buffer already holds size bytes. Otherwise it
        // allocates size plus the aear headroom, copies only the used bytes and calls adzy before
        // the swap.
        if (this.dataBlocks[block].Length >= size)
        {
            return false;
        }
        int count = this.aeas(block);
        int used = this.aeam(block, count);
        this.adzy(block);
        byte[] grown = new byte[size + this.aear(count, used)];
        Buffer.BlockCopy(this.dataBlocks[block], 0, grown, 0, used);
        this.dataBlocks[block] = grown;
        return true;
    }

    protected override bool CompactBlock(int block)
    {
        // Shrinks the buffer to its used bytes plus aear headroom only when at least an eighth of
        // the needed size would be freed. Example: needed 800 gives a threshold of 900, so a
        // 1000-byte buffer becomes 800 bytes, while an 880-byte one is kept and false is returned.
        int count = this.aeas(block);
        int used = this.aeam(block, count);
        int needed = this.aear(count, used) + used;
        byte[] data = this.dataBlocks[block];
        if (needed + (needed >> 3) > data.Length)
        {
            return false;
        }
        this.adzy(block);
        this.dataBlocks[block] = new byte[needed];
        Buffer.BlockCopy(data, 0, this.dataBlocks[block], 0, used);
        return true;
    }

    internal override void InsertBlock(int block, int size)
    {
        // Opens a slot at block holding a fresh 228-byte header and a size-byte data buffer. adzp
        // is raised first. When it reaches capacity, both arrays are rebuilt with aeal() extra
        // slots and copied around the gap; otherwise the slots from block up to the old last slot
        // move up by one in place.
        this.adzp++;
        if (this.adzp == this.adzi.Length)
        {
            byte[][] headers = new byte[this.adzp + this.aeal()][];
            byte[][] blocks = new byte[headers.Length][];
            if (block > 0)
            {
                Array.Copy(this.adzi, 0, headers, 0, block);
                Array.Copy(this.dataBlocks, 0, blocks, 0, block);
            }
            if (this.adzp > block)
            {
                Array.Copy(this.adzi, block, headers, block + 1, this.adzp - block);
                Array.Copy(this.dataBlocks, block, blocks, block + 1, this.adzp - block);
            }
            this.adzi = headers;
            this.dataBlocks = blocks;
        }
        else if (this.adzp > block)
        {
            Array.Copy(this.adzi, block, this.adzi, block + 1, this.adzp - block);
            Array.Copy(this.dataBlocks, block, this.dataBlocks, block + 1, this.adzp - block);
        }
        this.adzi[block] = new byte[228];
        this.dataBlocks[block] = new byte[size];
    }

    internal override void InsertBlocks(int block, int count)
    {
        // Opens count slots at block by moving slots block..adzp up by count, and grows both
        // arrays with aeal() spare slots when they would not fit. The gap slots are not assigned
        // here. Example: adzp 4, block 2, count 3 moves slots 2..4 to 5..7 and sets adzp to 7.
        if (this.adzi.Length < this.adzp + 1 + count)
        {
            byte[][] headers = new byte[this.adzp + 1 + count + this.aeal()][];
            byte[][] blocks = new byte[headers.Length][];
            if (block > 0)
            {
                Array.Copy(this.adzi, 0, headers, 0, block);
                Array.Copy(this.dataBlocks, 0, blocks, 0, block);
            }
            if (block < this.adzp + 1)
            {
                Array.Copy(this.adzi, block, headers, block + count, this.adzp - block + 1);
                Array.Copy(this.dataBlocks, block, blocks, block + count, this.adzp - block + 1);
            }
            this.adzi = headers;
            this.dataBlocks = blocks;
        }
        else if (block < this.adzp + 1)
        {
            Array.Copy(this.adzi, block, this.adzi, block + count, this.adzp - block + 1);
            Array.Copy(this.dataBlocks, block, this.dataBlocks, block + count, this.adzp - block + 1);
        }
        this.adzp += count;
    }

    internal override void ResetBlock(int block, int size, bool reset)
    {
        // Only when reset is true is the data buffer replaced, by a zeroed size-byte array; the
        // header is left as it is.
        if (reset)
        {
            this.dataBlocks[block] = new byte[size];
        }
    }

    protected override void InsertBlockData(int block, byte[] header, byte[] data, int start, int position, int count, int end)
    {
        this.adzf.bpmi(header, data, start, count, end);
        int inserted = this.adzz(block, position, this.adzf, -1, -1, -1, -1, -1);
        this.adzf.bpmi(this, block, position, inserted);
        this.adzq += count;
    }

    protected override int RemoveRangeFromBlock(int block, int start, int count, bool compact, byte[] buffer)
    {
        // Removes count entries starting at start and returns how many were removed. A negative
        // count, or a range that reaches the last entry, truncates the block at start instead, and
        // removes the whole block when start is 0. Example: total 10, start 4, count 6 takes the
        // truncate path and returns 6.
        int total = this.aeas(block);
        if (count < 0 || start + count >= total)
        {
            if (start == 0)
            {
                return this.RemoveBlock(block);
            }
            this.aeau(block, start);
            this.adzq -= total - start;
            if (compact)
            {
                this.CompactBlock(block);
            }
            return total - start;
        }
        else
        {
            // Byte offsets come from aeam: the bytes from startOffset to endOffset are dropped,
            // and the tailLength bytes after them move down to startOffset.
            int startOffset = this.aeam(block, start);
            int endOffset = this.aeam(block, start + count);
            int tailLength = this.aeam(block, total) - endOffset;
            byte[] data = this.dataBlocks[block];
            byte[] target = data;
            if (compact)
            {
                int needed = tailLength + startOffset + this.aear(total - count, tailLength + startOffset);
                // With compact set, a smaller buffer is used when the old one exceeds the needed
                // size by more than about 1/256. Only the head is copied here; the tail is copied
                // below.
                if (needed + (needed >> 8) < data.Length)
                {
                    target = new byte[needed];
                    Buffer.BlockCopy(data, 0, target, 0, startOffset);
                    this.dataBlocks[block] = target;
                }
            }
            // The tail is always copied out of the old array, whether target is that same array or
            // the new one.
            Buffer.BlockCopy(data, endOffset, target, startOffset, tailLength);
            byte[] header = this.adzi[block];
            // Header entries of 7 bytes after the 4-byte prefix move down by count. Example: total
            // 10, start 2, count 3 moves entries 5..9 to 2..6, and the entry count becomes 7.
            Buffer.BlockCopy(header, 4 + (start + count) * 7, header, 4 + start * 7, (total - start - count) * 7);
            this.aeau(block, total - count);
            // Offsets from entry start + 1 onward are lowered by the removed byte length,
            // endOffset - startOffset.
            BitWriter.adzz(header, start + 1, startOffset - endOffset, target.Length);
            this.adzq -= count;
            return count;
        }
    }

    protected override int RemoveBlock(int block)
    {
        // Subtracts the block's entry count from adzq, moves later slots down by one and lowers
        // adzp. The old last slot keeps its reference.
        int count = this.aeas(block);
        this.adzq -= count;
        if (block < this.adzp)
        {
            Array.Copy(this.adzi, block + 1, this.adzi, block, this.adzp - block);
            Array.Copy(this.dataBlocks, block + 1, this.dataBlocks, block, this.adzp - block);
        }
        this.adzp--;
        return count;
    }

    protected override int RemoveBlocks(int block, int count)
    {
        // Adds up the entry counts of blocks block..block+count-1 before removing them, then moves
        // the remaining slots down. adzp is lowered first, so adzp - block + 1 is exactly the
        // number of slots after the removed range.
        int removed = 0;
        for (int index = block + count - 1; index >= block; index--)
        {
            removed += this.aeas(index);
        }
        this.adzq -= removed;
        this.adzp -= count;
        if (block <= this.adzp)
        {
            Array.Copy(this.adzi, block + count, this.adzi, block, this.adzp - block + 1);
            Array.Copy(this.dataBlocks, block + count, this.dataBlocks, block, this.adzp - block + 1);
        }
        return removed;
    }

    protected override bool TrimBlock(int block, byte[] data, int size, int used, int extra)
    {
        // Cuts the buffer to used + extra only when it is larger than that and the block is full:
        // either it holds 32 entries, or the value aeal reads for its last entry equals the
        // block's last row, e.g. 3 * 32 + 31 = 127 for block 3.
        int count = BitWriter.aeam(data);
        if (data.Length > used + extra && (count == 32 || (block << 5) + 32 - 1 == this.aeal(data, count - 1)))
        {
            this.adzy(block);
            byte[] trimmed = new byte[used + extra];
            Buffer.BlockCopy(data, 0, trimmed, 0, used);
            this.dataBlocks[block] = trimmed;
            return true;
        }
        return false;
    }

    public override void EnsureCapacity(int rows)
    {
        // Turns rows into a block count (rows / 32 + 1, e.g. 100 rows gives 4). If adzp plus that
        // count would reach capacity, both arrays are reallocated to exactly adzp + count + 1
        // slots and the used slots are copied.
        rows >>= 5;
        rows++;
        if (this.adzp + rows >= this.adzi.Length)
        {
            byte[][] blocks = new byte[this.adzp + rows + 1][];
            Array.Copy(this.adzi, 0, blocks, 0, this.adzp + 1);
            this.adzi = blocks;
            blocks = new byte[blocks.Length][];
            Array.Copy(this.dataBlocks, 0, blocks, 0, this.adzp + 1);
            this.dataBlocks = blocks;
        }
    }

    public override void Initialize(int rows)
    {
        // A positive row count allocates fresh arrays of rows / 32 + 1 slots, but at least 10:
        // 1000 rows gives 32 slots and 64 rows gives 10. In every case the table becomes empty,
        // with adzp -1 and adzq 0.
        if (rows > 0)
        {
            this.adzi = new byte[Math.Max((rows >> 5) + 1, 10)][];
            this.dataBlocks = new byte[this.adzi.Length][];
        }
        this.adzp = -1;
        this.adzq = 0;
    }

    public override bool ReserveCapacity(int spare, int rows)
    {
        // Shrinks both arrays so that a set number of free slots remain, and returns true only
        // when it did. A spare below -1 is a percentage of capacity (-21 means 20%, so 10 of 50
        // slots), and -1 means aeal(). Nothing is done unless the free slots exceed spare. rows
        // becomes the block count (rows + 31) / 32, or aeal() when negative, and the free slots
        // must also exceed it. Example: capacity 100, adzp 19, spare 10 and rows 64 give 2 blocks
        // and a new capacity of 22.
        if (spare < -1)
        {
            spare = (int)((float)this.adzi.Length / 100f * (float)(-(float)spare - 1));
        }
        else if (spare == -1)
        {
            spare = this.aeal();
        }
        if (this.adzi.Length - this.adzp - 1 <= spare)
        {
            return false;
        }
        if (rows < 0)
        {
            rows = this.aeal();
        }
        else
        {
            rows = rows + 32 - 1 >> 5;
        }
        if (this.adzi.Length - this.adzp - 1 <= rows)
        {
            return false;
        }
        byte[][] blocks = new byte[this.adzp + 1 + rows][];
        Array.Copy(this.adzi, 0, blocks, 0, this.adzp + 1);
        this.adzi = blocks;
        blocks = new byte[blocks.Length][];
        Array.Copy(this.dataBlocks, 0, blocks, 0, this.adzp + 1);
        this.dataBlocks = blocks;
        return true;
    }

    public override void CompactAllBlocks(int spare, int rows, int maxGap, int padding)
    {
        // Packs each used block's entries toward the start of its buffer, leaving padding bytes
        // after each moved entry, then trims the buffers and spare slots. A maxGap above 0 is
        // converted by BlockMath.asuk, -1 takes adzn, 0 stays 0, and values below -1 become a
        // ratio (-11 gives 0.9). padding is adzn when negative and converted by asuk otherwise;
        // outside ratio mode it is capped at maxGap.
        bool relative = false;
        float ratio = 0f;
        if (maxGap > 0)
        {
            maxGap = BlockMath.asuk(maxGap);
        }
        else if (maxGap == -1)
        {
            maxGap = this.adzn;
        }
        else if (maxGap < -1)
        {
            relative = true;
            ratio = 1f + (float)(maxGap + 1) / 100f;
        }
        if (padding < 0)
        {
            padding = this.adzn;
        }
        else
        {
            padding = BlockMath.asuk(padding);
        }
        if (!relative && maxGap < padding)
        {
            padding = maxGap;
        }
        for (int block = 0; block <= this.adzp; block++)
        {
            byte[] data = this.dataBlocks[block];
            int count = this.aeas(block);
            int end;
            int position = end = 0;
            bool changed = false;
            for (int index = 0; index < count; index++)
            {
                // Each entry spans start..end as given by aeam. length counts the bytes up to the
                // point BlockMath.asua returns, which are the bytes kept when the entry moves.
                int start = end;
                end = this.aeam(block, index + 1);
                int length = BlockMath.asua((int)this.aeac(block, index), data, start, end) - start;
                // Once any earlier entry has moved, position no longer matches start, so every
                // later entry is moved too.
                if (position != start)
                {
                    changed = true;
                    Buffer.BlockCopy(data, start, data, position, length);
                    this.adzz(block, index, position);
                    position += length + padding;
                    if (position > end)
                    {
                        position = end;
                    }
                }
                else if (relative)
                {
                    // In ratio mode an entry stays in place when its content fills at least ratio
                    // of its slot, e.g. 95 of 100 bytes with ratio 0.9. Otherwise the next entry
                    // may start after length plus padding.
                    if (length >= (int)((float)(end - start) * ratio))
                    {
                        position = end;
                    }
                    else
                    {
                        position = start + length + padding;
                        if (position >= end)
                        {
                            position = end;
                        }
                    }
                }
                else if (end - start - length <= maxGap)
                {
                    // In absolute mode an entry whose slack is at most maxGap stays in place, e.g.
                    // 90 of 100 bytes with maxGap 16.
                    position = end;
                }
                else
                {
                    // No cap at end is needed here: the slack exceeds maxGap, which is at least
                    // padding, so start + length + padding stays below end. Example: 60 of 100
                    // bytes with padding 4 puts the next entry at start + 64.
                    position = start + length + padding;
                }
            }
            // If packing freed space before the final end offset, the new end is stored with adzz
            // at entry index count.
            if (position < end)
            {
                changed = true;
                this.adzz(block, count, position);
            }
            // The buffer is cut to exactly position bytes only when that frees more than 256
            // bytes; otherwise adzy runs only if some offsets changed.
            if (position + 256 < data.Length)
            {
                this.adzy(block);
                byte[] trimmed = new byte[position];
                Buffer.BlockCopy(data, 0, trimmed, 0, position);
                this.dataBlocks[block] = trimmed;
            }
            else if (changed)
            {
                this.adzy(block);
            }
        }
        // Spare slots are trimmed by the same rules as ReserveCapacity; its result is not used.
        this.ReserveCapacity(spare, rows);
    }

    /// <summary>
    /// Data buffers, one per block and indexed like adzi; slots 0..adzp are in use.
    /// </summary>
    private byte[][] dataBlocks;
}
