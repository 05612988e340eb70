/*
 * Stores row entries in blocks of up to 32 slots, where each block covers one 32-row window whose
 * aligned start sits in its header, and keeps each entry's variable-length bytes in a per-block
 * data buffer whose offsets are 24-bit values in the slot records. A key is the block index
 * shifted left by five, OR-ed with the slot, so every lookup splits it with >> 5 and & 31. Inserts
 * find or create the target block and call InsertIntoBlock, which reuses free gaps before, after
 * or at the tail before it grows the buffer; ReadBlock and WriteBlock grow or shrink one entry's
 * space in the same way. Row searches return either a found key or the negated insertion key minus
 * one, and RemoveRange regroups entries across windows when rows shift. Subclasses own block
 * storage through the abstract hooks, and many edits bump a counter kept in the block header.
 */
using System;
using System.Diagnostics;
using Aspose.Cells;

internal abstract class BitWriter : CodecBase2
{
	/// <summary>
	/// Block range this writer belongs to; ComputeSlotSize reads the workbook memory setting
	/// through it, and every BlockMath cursor receives it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly BlockRange Owner;

	/// <summary>
	/// Settings handed to each BlockMath cursor created by GetCursor and WrapReference; SetSettings
	/// replaces it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IItemCollection Context;

	/// <summary>
	/// Per-block header arrays. Byte 0 holds the slot count minus one in its low five bits and a
	/// counter in its top three bits; byte 1 is a counter that carries into those top bits; bytes 2
	/// and 3 hold the block's first row divided by 32. From offset 4, each slot takes seven bytes:
	/// the row within the window (low five bits) plus three flag bits, two single bytes, a format
	/// byte, and then a 24-bit value that is the end offset of that slot's bytes in the data
	/// buffer, which is also the start of the next slot.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal byte[][] Blocks;

	/// <summary>
	/// Value behind StartKey; setting StartKey also recomputes SplitLimit.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int BaseKey;

	/// <summary>
	/// Spare bytes that CreateBlock adds to a new block's size, and the minimum size that
	/// SetSlotCapacity passes on; the StartKey setter derives it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int SplitLimit;

	/// <summary>
	/// Size hint behind Order; ComputeSlotCapacity and ComputeBlockLimit scale spare capacity from
	/// it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int TreeOrder;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int PageSize;

	/// <summary>
	/// Default spare bytes, derived from PageSize by BlockMath.ComputeSlack; it is used when a
	/// growth or extra argument is negative, and by ClampGrowth and ComputeSlotSize.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int Slack;

	/// <summary>
	/// When true, GetCursor builds a fresh cursor on each call instead of reusing CachedCursor.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool IsShared;

	/// <summary>
	/// Running count of entries, raised by the insert paths and read by Length, ItemTotal and
	/// CountRange.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int ItemCount;

	/// <summary>
	/// Last cursor handed out by GetCursor while the writer is not shared; it is reused when asked
	/// for the same key again.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal BlockMath CachedCursor;

	/// <summary>
	/// Returns the data buffer that holds the bytes of a block's entries; slot values are offsets
	/// into it.
	/// </summary>
	internal abstract byte[] GetBlock(int blockIndex);

	/// <summary>
	/// Used as the source data buffer when entries of this writer are copied or moved into another
	/// block.
	/// </summary>
	internal abstract byte[] GetBlockBytes(int blockIndex);

	/// <summary>
	/// Upper bound applied to the final end offset when SetBlockSlot shifts offsets.
	/// </summary>
	internal abstract int GetBlockCapacity(int blockIndex);

	/// <summary>
	/// Called with a whole source header and buffer when a block takes over all the pending entries
	/// of another block during a row shift.
	/// </summary>
	internal abstract void OnEntriesMoved(int blockIndex, byte[] header, byte[] data, int extra);

	/// <summary>
	/// Copies count slots, starting at slot, from a source header and data buffer into the block;
	/// CopyRange and MoveIntoBlock use it for bulk transfers.
	/// </summary>
	internal abstract void OnEntriesMovedRange(int blockIndex, byte[] header, byte[] data, int slot, int count, int extra);

	/// <summary>
	/// Called after a larger data buffer is allocated so that the block uses it from then on; the
	/// callers keep working on the new array.
	/// </summary>
	protected abstract void OnBlockReplaced(int blockIndex, byte[] data);

	protected abstract bool TryReserveBlock(int blockIndex, byte[] data, int size);

	protected abstract bool HasFreeSlot(int blockIndex);

	/// <summary>
	/// Called with a byte size before a fresh block is filled, from CreateBlock and MoveIntoBlock.
	/// </summary>
	internal abstract void SetBlockIndex(int blockIndex, int size);

	/// <summary>
	/// Called by CopyRange with the number of consecutive blocks the bulk copy is about to fill.
	/// </summary>
	internal abstract void SetNextBlockCount(int blockIndex, int count);

	/// <summary>
	/// Called with the byte span of the slots about to be copied into the block.
	/// </summary>
	internal abstract void SetBlockFlag(int blockIndex, int size, bool flag);

	/// <summary>
	/// Moves count slots, starting at sourceSlot of the given source header and buffer, into the
	/// block at targetSlot.
	/// </summary>
	protected abstract void MoveEntries(int blockIndex, byte[] header, byte[] data, int sourceSlot, int targetSlot, int count, int extra);

	/// <summary>
	/// RemoveSpan and the row shifts call this with the remove flag set; they pass -1 as count
	/// where they mean every slot from the given one to the end of the block.
	/// </summary>
	protected abstract int CopyEntries(int blockIndex, int slot, int count, bool remove, byte[] data);

	/// <summary>
	/// RemoveSpan adds its result to the span total when a single whole block lies in the span.
	/// </summary>
	protected abstract int ComputeBlockTotal(int blockIndex);

	/// <summary>
	/// RemoveSpan adds its result for a run of count whole blocks starting at blockIndex.
	/// </summary>
	protected abstract int CountInBlock(int blockIndex, int count);

	/// <summary>
	/// WriteBlock calls this after shrinking the last slot; a false result combined with a changed
	/// end offset bumps the header counter.
	/// </summary>
	protected abstract bool TryPlaceEntries(int blockIndex, byte[] data, int start, int end, int growth);

	/// <summary>
	/// Single-entry staging buffer used by InsertEntry and CreateBlock: it is loaded with the
	/// entry, InsertIntoBlock sizes the space, and Store then writes the entry there.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly SlotBuffer Scratch = new SlotBuffer();

	/// <summary>
	/// Codec used by InsertEntries to carry an array of entries into InsertFromCodec.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ByteRunTable ValueBuffer = new ByteRunTable();

	/// <summary>
	/// Codec used by InsertRepeated to carry one entry repeated count times into InsertFromCodec.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly BlockEncoder Encoder = new BlockEncoder();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly LzMatchState ByteBuffer = new LzMatchState();

	/// <summary>
	/// Index of the last block in use; -1 means the writer holds no entries, which almost every
	/// method tests first.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int LastBlockIndex = -1;

	/// <summary>
	/// Builds an empty writer whose block array has one element per 32 items of capacity plus one,
	/// and never fewer than 10; for example, capacity 1000 gives 32 elements.
	/// </summary>
	internal BitWriter(int capacity, int order, int startKey, int pageSize, IItemCollection context, BlockRange owner)
	{
		this.TreeOrder = order;
		// Goes through the StartKey setter so that SplitLimit is derived as well.
		this.StartKey = startKey;
		// SetPageSize also derives Slack and passes the page size to both codecs.
		this.SetPageSize(pageSize);
		this.Context = context;
		this.Owner = owner;
		this.Blocks = new byte[Math.Max((capacity >> 5) + 1, 10)][];
	}

	/// <summary>
	/// Copies another writer's sizing state, counts and LastBlockIndex, and deep-copies each header
	/// array from LastBlockIndex down to 0, so that header edits in one writer do not show in the
	/// other; the context and owner come from the target cells.
	/// </summary>
	protected BitWriter(BitWriter source, Cells cells)
	{
		this.Context = cells.GetRows().Settings;
		this.Owner = cells.Owner;
		this.BaseKey = source.BaseKey;
		this.SplitLimit = source.SplitLimit;
		this.TreeOrder = source.TreeOrder;
		this.PageSize = source.PageSize;
		this.Slack = source.Slack;
		// The scratch buffer and the codecs are reset for the copied page size instead of being
		// copied.
		this.Scratch.Reset(this.PageSize);
		this.ValueBuffer.SetMark(this.PageSize);
		this.Encoder.SetMark(this.PageSize);
		this.IsShared = source.IsShared;
		this.ItemCount = source.ItemCount;
		this.LastBlockIndex = source.LastBlockIndex;
		this.Blocks = new byte[source.Blocks.Length][];
		if (this.LastBlockIndex > -1)
		{
			for (int i = this.LastBlockIndex; i > -1; i--)
			{
				byte[] block = source.Blocks[i];
				byte[] copy = new byte[block.Length];
				Buffer.BlockCopy(block, 0, copy, 0, block.Length);
				this.Blocks[i] = copy;
			}
		}
	}

	/// <summary>
	/// Hook called after bytes in a block's data buffer are moved or zeroed while IsOpen is true;
	/// here it does nothing.
	/// </summary>
	internal virtual void NotifyBytesMoved(int blockIndex, byte[] data, int offset, int count)
	{
	}

	/// <summary>
	/// Reads the top three bits of the slot's row byte and applies mask to them; for example, row
	/// byte 0xA3 gives 5 before the mask is applied.
	/// </summary>
	public override int ReadFlagBits(int key, int mask)
	{
		return this.Blocks[key >> 5][4 + (key & 31) * 7] >> 5 & mask;
	}

	/// <summary>
	/// Replaces the top-three-bit field selected by mask with value; value is not masked, so it
	/// must fit inside mask.
	/// </summary>
	internal override void WriteTriple(int key, int mask, int value)
	{
		int offset = 4 + (key & 31) * 7;
		byte[] block = this.Blocks[key >> 5];
		block[offset] = (byte)(block[offset] & ~(mask << 5) | value << 5);
	}

	/// <summary>
	/// Returns the second byte of the slot record unchanged.
	/// </summary>
	internal override byte ReadSByte(int key)
	{
		return this.Blocks[key >> 5][4 + (key & 31) * 7 + 1];
	}

	/// <summary>
	/// Increments the second byte of the slot record in place and returns the new value; byte
	/// arithmetic wraps 255 to 0.
	/// </summary>
	internal override byte PeekByte(int key)
	{
		int offset = 5 + (key & 31) * 7;
		byte[] block = this.Blocks[key >> 5];
		block[offset]++;
		return block[offset];
	}

	/// <summary>
	/// Returns the whole four-byte header of the key's block as one big-endian int; CopyRange saves
	/// it, and RestoreHeader writes its counter parts back.
	/// </summary>
	internal override int ReadUShort(int key)
	{
		byte[] block = this.Blocks[key >> 5];
		return block[0] << 24 | block[1] << 16 | block[2] << 8 | block[3];
	}

	/// <summary>
	/// Bumps the header counter of the key's block and returns the new header value.
	/// </summary>
	internal override int ReadUInt(int key)
	{
		return this.IncrementHeaderBytes(this.Blocks[key >> 5]);
	}

	internal void IncrementHeaderAt(int blockIndex)
	{
		this.IncrementHeaderBytes(this.Blocks[blockIndex]);
	}

	/// <summary>
	/// Two-level counter: byte 1 counts up to 255, and the next increment resets it to 0 and adds
	/// one to the top three bits of byte 0, leaving the slot count bits alone. For example, byte 0
	/// = 0x25 and byte 1 = 255 give byte 0 = 0x45 and byte 1 = 0. The top bits return to 0 after 7,
	/// because the cast keeps only eight bits.
	/// </summary>
	internal int IncrementHeaderBytes(byte[] header)
	{
		int version = header[1] & 255;
		if (version < 255)
		{
			version++;
			header[1] = (byte)version;
			return header[0] << 24 | version << 16 | header[2] << 8 | header[3];
		}
		header[1] = 0;
		version = header[0] & 255;
		header[0] = (byte)(version & 31 | (version >> 5) + 1 << 5);
		return header[0] << 24 | header[2] << 8 | header[3];
	}

	/// <summary>
	/// Writes back the counter parts of a header saved by ReadUShort, meaning the top three bits of
	/// byte 0 and all of byte 1, while keeping the current slot count and block start.
	/// </summary>
	private void RestoreHeader(int key, int header)
	{
		byte[] block = this.Blocks[key >> 5];
		block[0] = (byte)(block[0] & 31 | header >> 24 & -32);
		block[1] = (byte)(header >> 16);
	}

	/// <summary>
	/// True when both keys point into the same block.
	/// </summary>
	internal override bool CheckBit(int first, int second)
	{
		return first >> 5 == second >> 5;
	}

	/// <summary>
	/// Third byte of the slot record; the BlockMath.FindEnd calls pass it to measure the slot's
	/// used bytes.
	/// </summary>
	internal override byte ReadFlag(int key)
	{
		return this.Blocks[key >> 5][4 + (key & 31) * 7 + 2];
	}

	internal override void WriteByte(int key, byte value)
	{
		this.Blocks[key >> 5][4 + (key & 31) * 7 + 2] = value;
	}

	/// <summary>
	/// Same slot byte as ReadFlag and WriteByte, addressed here by block and slot, or directly on a
	/// header array in the helpers that follow.
	/// </summary>
	internal byte ReadBlockByte(int blockIndex, int slot)
	{
		return this.Blocks[blockIndex][4 + slot * 7 + 2];
	}

	internal void WriteBlockByte(int blockIndex, int slot, byte value)
	{
		this.Blocks[blockIndex][4 + slot * 7 + 2] = value;
	}

	internal static byte ReadEntryByteAt(byte[] block, int slot)
	{
		return block[4 + slot * 7 + 2];
	}

	internal void WriteEntryByteAt(byte[] block, int slot, byte value)
	{
		block[4 + slot * 7 + 2] = value;
	}

	public override void SetSettings(IItemCollection settings)
	{
		this.Context = settings;
	}

	/// <summary>
	/// With blocks in use, the result is the entry count plus 32 for every block element left
	/// unused; for example, an array of 10, last block 2 and 50 items give 50 + 7 * 32 = 274. With
	/// no blocks, it is 32 per array element.
	/// </summary>
	public override int Length
	{
		get
		{
			if (this.LastBlockIndex > -1)
			{
				return this.ItemCount + (this.Blocks.Length - this.LastBlockIndex - 1 << 5);
			}
			return this.Blocks.Length << 5;
		}
	}

	/// <summary>
	/// Start offset of the key's bytes in the data buffer; slot 0 always starts at 0.
	/// </summary>
	internal override int ReadInt(int key)
	{
		return BitWriter.GetSlotValueBytes(this.Blocks[key >> 5], key & 31);
	}

	/// <summary>
	/// End offset of the key's space, read as the start of the following slot.
	/// </summary>
	internal override int ReadShort(int key)
	{
		return BitWriter.GetSlotValueBytes(this.Blocks[key >> 5], (key & 31) + 1);
	}

	/// <summary>
	/// Length of the key's used bytes, measured by BlockMath.FindEnd from start and bounded by end.
	/// </summary>
	internal override int ReadBytes(int key, byte[] data, int start, int end)
	{
		return BlockMath.FindEnd(this.ReadFlag(key), data, start, end) - start;
	}

	/// <summary>
	/// Shrinks the space held by the entry at key to its used end plus step, where limit is the
	/// current end of that space and step is growth, or Slack when growth is negative. For example,
	/// end 40, step 8 and limit 60 give required 48, which frees 12 bytes. If nothing would be
	/// freed, only the last-slot path may still call TryPlaceEntries. The return value is always
	/// key.
	/// </summary>
	internal override int WriteBlock(int key, byte[] data, int start, int end, int limit, int growth, int maxKey)
	{
		int step = growth;
		if (step < 0)
		{
			step = this.Slack;
		}
		int blockIndex = key >> 5;
		int slot = key & 31;
		int required = end + step;
		// Last-slot path, taken when the slot is the block's last and there is no positive maxKey
		// or the block's window ends at or before maxKey: only the block's end offset is lowered,
		// and TryPlaceEntries is called.
		if (slot == this.GetLastSlotIndex(blockIndex) && (maxKey < 1 || (maxKey > 0 && this.GetBlockStart(blockIndex) + 32 <= maxKey)))
		{
			bool changed = false;
			if (required < limit)
			{
				changed = true;
				this.SetSlotValue(blockIndex, this.GetSlotCountAt(blockIndex), required);
			}
			// The header is bumped only when the end offset changed and TryPlaceEntries returned
			// false.
			if (!this.TryPlaceEntries(blockIndex, data, start, end, step) && changed)
			{
				this.IncrementHeaderAt(blockIndex);
			}
			return key;
		}
		if (required < limit)
		{
			this.IncrementHeaderAt(blockIndex);
			if (slot == this.GetLastSlotIndex(blockIndex))
			{
				this.SetSlotValue(blockIndex, slot + 1, required);
			}
			else
			{
				int length;
				// A negative maxKey moves every later entry down and subtracts the freed amount
				// from every later offset; otherwise only the next entry's used bytes move, and
				// its start offset is set to required.
				if (maxKey < 0)
				{
					length = this.GetSlotValue(blockIndex, this.GetSlotCountAt(blockIndex)) - limit;
					Buffer.BlockCopy(data, limit, data, required, length);
					this.SetBlockSlot(blockIndex, slot + 1, required - limit);
				}
				else
				{
					length = BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slot + 1), data, limit, this.GetSlotValue(blockIndex, slot + 2)) - limit;
					Buffer.BlockCopy(data, limit, data, required, length);
					this.SetSlotValue(blockIndex, slot + 1, required);
				}
				// Zeroes the byte just past the moved bytes if it is set, and counts it in the
				// range reported to NotifyBytesMoved.
				if (data[length + required] != 0)
				{
					data[length + required] = 0;
					length++;
				}
				if (this.IsOpen())
				{
					this.NotifyBytesMoved(blockIndex, data, required, length);
				}
			}
		}
		return key;
	}

	/// <summary>
	/// Row of a slot: the block start (bytes 2 and 3 times 32) plus the slot's low five bits. For
	/// example, start bytes 0x0003 and row byte 0x27 give 96 + 7 = 103.
	/// </summary>
	internal int GetBlockOffset(byte[] block, int slot)
	{
		return ((block[2] << 8 | block[3]) << 5) + (block[slot * 7 + 4] & 31);
	}

	internal int GetSlotFlags(byte[] block, int slot)
	{
		return block[slot * 7 + 4] & 31;
	}

	internal int GetSlotOffset(int blockIndex, int slot)
	{
		return this.Blocks[blockIndex][slot * 7 + 4] & 31;
	}

	/// <summary>
	/// Builds a key from block and slot; for example, block 3 and slot 5 give 101.
	/// </summary>
	internal static int MakeKey(int blockIndex, int slot)
	{
		return blockIndex << 5 | slot;
	}

	/// <summary>
	/// Rounds down to a multiple of 32, the start of the row's window; for example, 103 gives 96.
	/// </summary>
	internal static int AlignDown(int value)
	{
		return value & -32;
	}

	internal int GetBlockStart(int blockIndex)
	{
		byte[] block = this.Blocks[blockIndex];
		return (block[2] << 8 | block[3]) << 5;
	}

	/// <summary>
	/// Stores start divided by 32, so any start is rounded down to its window; the two bytes hold
	/// windows up to 65535, which means rows below 2,097,152.
	/// </summary>
	internal void SetBlockStart(int blockIndex, int start)
	{
		byte[] block = this.Blocks[blockIndex];
		start >>= 5;
		block[2] = (byte)(start >> 8);
		block[3] = (byte)start;
	}

	/// <summary>
	/// Adds delta to the block start and rounds the result down to its window; for example, start
	/// 64 plus delta 40 gives 96.
	/// </summary>
	private void ShiftBlockStart(int blockIndex, int delta)
	{
		byte[] block = this.Blocks[blockIndex];
		int start = ((block[2] << 8 | block[3]) << 5) + delta >> 5;
		block[2] = (byte)(start >> 8);
		block[3] = (byte)start;
	}

	internal int GetBlockStartOffset(byte[] block)
	{
		return (block[2] << 8 | block[3]) << 5;
	}

	internal static void SetBlockStartBytes(byte[] block, int start)
	{
		start >>= 5;
		block[2] = (byte)(start >> 8);
		block[3] = (byte)start;
	}

	/// <summary>
	/// The slot count is stored minus one, so a block holds 1 to 32 slots and an empty block cannot
	/// be encoded.
	/// </summary>
	internal static int GetBlockSlotCount(byte[] block)
	{
		return (block[0] & 31) + 1;
	}

	internal static void SetBlockSlotCount(byte[] block, int count)
	{
		block[0] = (byte)(block[0] & -32 | count - 1);
	}

	protected int GetSlotCountAt(int blockIndex)
	{
		return (this.Blocks[blockIndex][0] & 31) + 1;
	}

	protected int GetLastSlotIndex(int blockIndex)
	{
		return this.Blocks[blockIndex][0] & 31;
	}

	internal void SetBlockSlotCountAt(int blockIndex, int count)
	{
		this.Blocks[blockIndex][0] = (byte)(this.Blocks[blockIndex][0] & -32 | count - 1);
	}

	/// <summary>
	/// Adds one to the stored slot count; callers must keep the count at or below 32, or the sum
	/// spills into the counter bits.
	/// </summary>
	protected void IncrementBlockSlot(int blockIndex, int count)
	{
		byte header = this.Blocks[blockIndex][0];
		this.Blocks[blockIndex][0] = (byte)(header & -32 | (header & 31) + 1);
	}

	/// <summary>
	/// Offset where a slot's bytes start in the data buffer. Slot 0 is always 0, and slot n reads
	/// the 24-bit value in record n - 1, which is that record's end offset, so GetSlotValue(count)
	/// is the end of the last entry's space.
	/// </summary>
	internal int GetSlotValue(int blockIndex, int slot)
	{
		if (slot == 0)
		{
			return 0;
		}
		int offset = (slot - 1) * 7 + 4 + 4;
		byte[] block = this.Blocks[blockIndex];
		return block[offset] << 16 | block[offset + 1] << 8 | block[offset + 2];
	}

	internal static int GetSlotValueBytes(byte[] block, int slot)
	{
		if (slot == 0)
		{
			return 0;
		}
		int offset = (slot - 1) * 7 + 4 + 4;
		return block[offset] << 16 | block[offset + 1] << 8 | block[offset + 2];
	}

	/// <summary>
	/// Writes the start of slot, which is the end of slot - 1; slot must be at least 1, because
	/// slot 0 has no stored value.
	/// </summary>
	internal void SetSlotValue(int blockIndex, int slot, int value)
	{
		int offset = (slot - 1) * 7 + 4 + 4;
		byte[] block = this.Blocks[blockIndex];
		block[offset] = (byte)(value >> 16);
		block[offset + 1] = (byte)(value >> 8);
		block[offset + 2] = (byte)value;
	}

	internal void SetSlotValueBytes(byte[] block, int slot, int value)
	{
		int offset = (slot - 1) * 7 + 4 + 4;
		block[offset] = (byte)(value >> 16);
		block[offset + 1] = (byte)(value >> 8);
		block[offset + 2] = (byte)value;
	}

	/// <summary>
	/// Writes the row's low five bits (which clears the three flag bits) and the format byte into
	/// the slot record; the variants below also write the slot's end offset.
	/// </summary>
	internal void SetSlotFromEntry(int blockIndex, int slot, BorderStyles entry)
	{
		this.WriteSlotHeader(blockIndex, slot * 7 + 4, (byte)(entry.RowIndex & 31), entry.Flags);
	}

	internal void SetSlotFromEntryAt(int blockIndex, int slot, BorderStyles entry, int value)
	{
		this.WriteSlot(blockIndex, slot * 7 + 4, (byte)(entry.RowIndex & 31), entry.Flags, value);
	}

	internal void SetSlotFromEntryBytes(byte[] block, int slot, BorderStyles entry, int value)
	{
		this.WriteSlot(block, slot * 7 + 4, (byte)(entry.RowIndex & 31), entry.Flags, value);
	}

	private void WriteSlotHeader(int blockIndex, int offset, byte row, byte flags)
	{
		byte[] block = this.Blocks[blockIndex];
		block[offset] = row;
		block[offset + 3] = flags;
	}

	private void WriteSlot(int blockIndex, int offset, byte row, byte flags, int value)
	{
		byte[] block = this.Blocks[blockIndex];
		block[offset] = row;
		block[offset + 3] = flags;
		offset += 4;
		block[offset] = (byte)(value >> 16);
		block[offset + 1] = (byte)(value >> 8);
		block[offset + 2] = (byte)value;
	}

	private void WriteSlot(byte[] block, int offset, byte row, byte flags, int value)
	{
		block[offset] = row;
		block[offset + 3] = flags;
		offset += 4;
		block[offset] = (byte)(value >> 16);
		block[offset + 1] = (byte)(value >> 8);
		block[offset + 2] = (byte)value;
	}

	/// <summary>
	/// Zeroes one byte at offset when it lies before end, and reports it when IsOpen is true; a
	/// negative block index skips the report.
	/// </summary>
	protected void ClearSlotFlag(int blockIndex, byte[] data, int offset, int end)
	{
		if (offset < end)
		{
			data[offset] = 0;
			if (blockIndex > -1 && this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, offset, 1);
			}
		}
	}

	internal override int Position
	{
		get
		{
			// Spare byte count, the same Slack used when growing entries.
			return this.Slack;
		}
	}

	internal override int Skip(int value)
	{
		return BlockMath.ComputeSlack(value);
	}

	/// <summary>
	/// BlockMath header size plus the slack computed for value; the StartKey setter turns this into
	/// SplitLimit.
	/// </summary>
	internal override int SeekTo(int value)
	{
		return BlockMath.HeaderSize() + BlockMath.ComputeSlack(value);
	}

	/// <summary>
	/// Gives the entry at key needed more bytes, where start is its first byte, end is the end of
	/// its used bytes and limit is the end of its current space. In order, it tries growing the
	/// buffer tail for the last slot, pulling the entry down into the gap after the previous entry,
	/// pushing the next entry up into the gap after its used bytes, splitting the move across both
	/// gaps, and finally moving every later entry up, growing the buffer when it is too short. A
	/// non-negative extra adds that many bytes, capped by the gap; a negative extra adds Slack
	/// through ClampGrowth.
	/// </summary>
	internal override int ReadBlock(int key, byte[] data, int start, int end, int limit, int needed, int extra)
	{
		int blockIndex = key >> 5;
		int slot = key & 31;
		int slotCount = this.GetSlotCountAt(blockIndex);
		if (slot == slotCount - 1)
		{
			// The last slot only needs room at the end of the buffer; if the buffer is too short,
			// its first end bytes are copied into a larger array, which is passed to
			// OnBlockReplaced.
			if (data.Length - limit < needed)
			{
				byte[] grown = new byte[limit + needed + ((extra >= 0) ? extra : this.ComputeSlotSize(slotCount, end))];
				Buffer.BlockCopy(data, 0, grown, 0, end);
				data = grown;
				this.OnBlockReplaced(blockIndex, grown);
			}
			if (extra < 0)
			{
				// ClampGrowth adds Slack, but never more than the bytes now free after limit.
				needed = this.ClampGrowth(data.Length - limit, needed);
			}
			this.SetSlotValue(blockIndex, slotCount, limit + needed);
			return key;
		}
		int before;
		if (slot == 0)
		{
			before = 0;
		}
		else
		{
			// before is the gap between the previous entry's used end and this entry's start.
			before = start - BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slot - 1), data, this.GetSlotValue(blockIndex, slot - 1), start);
			if (before >= needed)
			{
				needed = ((extra >= 0) ? Math.Min(needed + extra, before) : this.ClampGrowth(before, needed));
				// Moving the entry down leaves its end offset at limit, so its space grows at the
				// front.
				Buffer.BlockCopy(data, start, data, start - needed, end - start);
				if (this.IsOpen())
				{
					this.NotifyBytesMoved(blockIndex, data, start - needed, end - start);
				}
				this.SetSlotValue(blockIndex, slot, start - needed);
				return key;
			}
		}
		// after is the gap between the next entry's used end and the start of the entry after it.
		int next = this.GetSlotValue(blockIndex, slot + 2);
		int after = next - BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slot + 1), data, limit, next);
		if (after >= needed)
		{
			needed = ((extra >= 0) ? Math.Min(needed + extra, after) : this.ClampGrowth(after, needed));
			Buffer.BlockCopy(data, limit, data, limit + needed, next - after - limit);
			if (this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, limit + needed, next - after - limit);
			}
			this.ClearSlotFlag(blockIndex, data, next - after + needed, next);
			this.SetSlotValue(blockIndex, slot + 1, limit + needed);
			return key;
		}
		if (before + after >= needed)
		{
			needed = ((extra >= 0) ? Math.Min(needed + extra, before + after) : this.ClampGrowth(before + after, needed));
			// The move is split in proportion to the two gaps. For example, before 6, after 4 and
			// needed 5 with extra 0 give shift = 6 / 10 * 5 = 3, so this entry moves down 3 and
			// the next entry moves up 2.
			int shift = ((before + after == needed) ? before : ((int)((double)before / (double)(before + after) * (double)needed)));
			Buffer.BlockCopy(data, start, data, start - shift, end - start);
			this.ClearSlotFlag(blockIndex, data, end - shift, limit + needed - shift);
			Buffer.BlockCopy(data, limit, data, limit + needed - shift, next - after - limit);
			this.ClearSlotFlag(blockIndex, data, next - after + needed - shift, next);
			if (this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, start - shift, next - after + needed - start);
			}
			if (slot > 0)
			{
				this.SetSlotValue(blockIndex, slot, start - shift);
			}
			this.SetSlotValue(blockIndex, slot + 1, limit + needed - shift);
			return key;
		}
		// No gap is big enough on its own, so after becomes the used end of the block's final
		// entry, and the whole run from limit up to it can move.
		if (slot < slotCount - 2)
		{
			next = this.GetSlotValue(blockIndex, slotCount);
			after = BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slotCount - 1), data, this.GetSlotValue(blockIndex, slotCount - 1), next);
		}
		else
		{
			after = next - after;
		}
		// The run does not fit, so the buffer is allocated as next + needed + spare, the bytes
		// before end and the run shifted by needed are copied across, and needed is added to every
		// later offset.
		if (data.Length - after < needed)
		{
			needed += ((extra >= 0) ? extra : this.Slack);
			byte[] grown = new byte[next + needed + this.ComputeSlotSize(slotCount, after)];
			Buffer.BlockCopy(data, 0, grown, 0, end);
			Buffer.BlockCopy(data, limit, grown, limit + needed, after - limit);
			data = grown;
			this.OnBlockReplaced(blockIndex, data);
			if (this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, limit + needed, after - limit);
			}
			this.ClearSlotFlag(blockIndex, data, after + needed, next + needed);
			this.SetBlockSlot(blockIndex, slot + 1, needed);
			return key;
		}
		// Otherwise the run fits in the current buffer and is shifted in place, with the growth
		// capped by the free bytes after it.
		needed = ((extra >= 0) ? Math.Min(needed + extra, data.Length - after) : this.ClampGrowth(data.Length - after, needed));
		Buffer.BlockCopy(data, limit, data, limit + needed, after - limit);
		this.ClearSlotFlag(blockIndex, data, after + needed, Math.Min(next + needed, data.Length));
		if (this.IsOpen())
		{
			this.NotifyBytesMoved(blockIndex, data, limit + needed, after - limit);
		}
		this.SetBlockSlot(blockIndex, slot + 1, needed);
		return key;
	}

	/// <summary>
	/// Makes room in a block for range.Checksum() new slots that need range.Current() bytes,
	/// inserting them before slot, or appending them when slot lies outside the block, and returns
	/// the data offset where the new bytes start so the caller can write them. The prevStart,
	/// prevEnd, start, end and nextStart arguments supply offsets that are already known; -1 makes
	/// the method read them from the block. range.TrySeek(space) reports whether the entries fit in
	/// that many bytes, and TrySeek(-1) is called before a larger buffer is allocated.
	/// </summary>
	protected int InsertIntoBlock(int blockIndex, int slot, IndexRange range, int prevStart, int prevEnd, int start, int end, int nextStart)
	{
		int offset;
		int slotCount = this.GetSlotCountAt(blockIndex);
		byte[] data = this.GetBlock(blockIndex);
		// Append case: try the space after the last entry's end first, then the space left once
		// the last entry is trimmed to its used bytes, and only then allocate a bigger buffer.
		if (slot < 0 || slot >= slotCount)
		{
			if (start < 0)
			{
				offset = this.GetSlotValue(blockIndex, slotCount);
			}
			else
			{
				offset = start;
			}
			if (range.TrySeek(data.Length - offset))
			{
				slotCount += range.Checksum();
				this.SetBlockSlotCountAt(blockIndex, slotCount);
				this.SetSlotValue(blockIndex, slotCount, offset + range.Current());
				return offset;
			}
			int used;
			if (prevEnd < 0)
			{
				int from = ((prevStart >= 0) ? prevStart : this.GetSlotValue(blockIndex, slotCount - 1));
				used = BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slotCount - 1), data, from, offset);
			}
			else
			{
				used = prevEnd;
			}
			if (range.TrySeek(data.Length - used))
			{
				// The last old entry is cut back so that the new entries fill the final Current
				// bytes of the buffer.
				this.SetSlotValue(blockIndex, slotCount, data.Length - range.Current());
				offset = data.Length - range.Current();
				slotCount += range.Checksum();
				this.SetBlockSlotCountAt(blockIndex, slotCount);
				this.SetSlotValue(blockIndex, slotCount, data.Length);
				return offset;
			}
			range.TrySeek(-1);
			// The new buffer keeps the bytes up to the last entry's used end and is sized as
			// offset plus the larger of the needed bytes and ComputeSlotSize's spare.
			byte[] grown = new byte[offset + Math.Max(range.Current(), this.ComputeSlotSize(slotCount, used))];
			Buffer.BlockCopy(data, 0, grown, 0, used);
			this.OnBlockReplaced(blockIndex, grown);
			slotCount += range.Checksum();
			this.SetBlockSlotCountAt(blockIndex, slotCount);
			this.SetSlotValue(blockIndex, slotCount, offset + range.Current());
			return offset;
		}
		int added = range.Checksum();
		int prevUsed;
		if (slot == 0)
		{
			offset = 0;
			prevUsed = 0;
		}
		else
		{
			offset = ((start >= 0) ? start : this.GetSlotValue(blockIndex, slot));
			if (prevEnd < 0)
			{
				int from;
				if (prevStart < 0)
				{
					from = this.GetSlotValue(blockIndex, slot - 1);
				}
				else
				{
					from = prevStart;
				}
				prevUsed = BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slot - 1), data, from, offset);
			}
			else
			{
				prevUsed = prevEnd;
			}
			// The gap before the target entry is enough: the old entry keeps its bytes, and the
			// new entries take the end of the gap.
			if (range.TrySeek(offset - prevUsed))
			{
				// Slot records from slot onward move up by added seven-byte records; this also
				// moves their stored end offsets, so only the two start offsets that now sit in
				// new records need writing.
				Buffer.BlockCopy(this.Blocks[blockIndex], slot * 7 + 4, this.Blocks[blockIndex], (slot + added) * 7 + 4, (slotCount - slot) * 7);
				this.SetBlockSlotCountAt(blockIndex, slotCount + added);
				this.SetSlotValue(blockIndex, slot + added, offset);
				offset -= range.Current();
				this.SetSlotValue(blockIndex, slot, offset);
				return offset;
			}
		}
		int nextOffset = ((nextStart >= 0) ? nextStart : this.GetSlotValue(blockIndex, slot + 1));
		int usedEnd = ((end >= 0) ? end : BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slot), data, offset, nextOffset));
		if (range.TrySeek(offset - prevUsed + nextOffset - usedEnd))
		{
			if (slot > 0)
			{
				int free = offset - prevUsed + nextOffset - usedEnd;
				// The leftover space is kept in front of the new entries in proportion to the gap
				// before. For example, gap before 10, gap after 6 and Current 8 leave 8 spare
				// bytes, and 8 / 16 * 10 = 5 of them stay before; the new entries start 5 bytes
				// after the previous entry's used end, and the old entry moves up by 3.
				free = (int)((double)(free - range.Current()) / (double)free * (double)(offset - prevUsed));
				prevUsed += free;
			}
			int length = usedEnd - offset;
			usedEnd = prevUsed + range.Current();
			Buffer.BlockCopy(data, offset, data, usedEnd, length);
			this.ClearSlotFlag(blockIndex, data, usedEnd + length, nextOffset);
			if (this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, usedEnd, length);
			}
			Buffer.BlockCopy(this.Blocks[blockIndex], slot * 7 + 4, this.Blocks[blockIndex], (slot + added) * 7 + 4, (slotCount - slot) * 7);
			this.SetBlockSlotCountAt(blockIndex, slotCount + added);
			this.SetSlotValue(blockIndex, slot + added, usedEnd);
			if (slot > 0)
			{
				this.SetSlotValue(blockIndex, slot, prevUsed);
			}
			return prevUsed;
		}
		// Otherwise find the block's final entry and its used end, so that everything from offset
		// onward can move up as one run.
		int lastOffset;
		int lastEnd;
		if (slot + 1 < slotCount)
		{
			lastOffset = this.GetSlotValue(blockIndex, slotCount);
			lastEnd = BlockMath.FindEnd(this.ReadBlockByte(blockIndex, slotCount - 1), data, this.GetSlotValue(blockIndex, slotCount - 1), lastOffset);
		}
		else
		{
			lastOffset = nextOffset;
			lastEnd = usedEnd;
		}
		// Try the free bytes after the final entry's space, then after its used bytes; the run
		// moves up by Current, and every later offset grows by the same amount.
		if (range.TrySeek(data.Length - lastOffset) || range.TrySeek(data.Length - lastEnd))
		{
			prevUsed = offset + range.Current();
			lastEnd -= offset;
			Buffer.BlockCopy(data, offset, data, prevUsed, lastEnd);
			this.SetBlockSlot(blockIndex, slot + 1, range.Current());
			this.ClearSlotFlag(blockIndex, data, prevUsed + lastEnd, Math.Min(lastOffset + lastEnd, data.Length));
			if (this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, prevUsed, lastEnd);
			}
			Buffer.BlockCopy(this.Blocks[blockIndex], slot * 7 + 4, this.Blocks[blockIndex], (slot + added) * 7 + 4, (slotCount - slot) * 7);
			this.SetBlockSlotCountAt(blockIndex, slotCount + added);
			this.SetSlotValue(blockIndex, slot + added, prevUsed);
			return offset;
		}
		// Last in-place option: combine the gap before with the free tail, split in proportion as
		// above, and set the final end offset to the buffer length.
		if (range.TrySeek(offset - prevUsed + data.Length - lastEnd))
		{
			int free = offset - prevUsed + data.Length - lastEnd;
			free = (int)((double)(free - range.Current()) / (double)free * (double)(offset - prevUsed));
			prevUsed += free;
			free = lastEnd - offset;
			lastEnd = prevUsed + range.Current();
			Buffer.BlockCopy(data, offset, data, lastEnd, free);
			this.SetBlockSlot(blockIndex, slot + 1, lastEnd - offset);
			this.ClearSlotFlag(blockIndex, data, lastEnd + free, data.Length);
			if (this.IsOpen())
			{
				this.NotifyBytesMoved(blockIndex, data, lastEnd, free);
			}
			Buffer.BlockCopy(this.Blocks[blockIndex], slot * 7 + 4, this.Blocks[blockIndex], (slot + added) * 7 + 4, (slotCount - slot) * 7);
			slotCount += added;
			this.SetBlockSlotCountAt(blockIndex, slotCount);
			this.SetSlotValue(blockIndex, slot + added, lastEnd);
			this.SetSlotValue(blockIndex, slot, prevUsed);
			this.SetSlotValue(blockIndex, slotCount, data.Length);
			return prevUsed;
		}
		// Nothing fits: allocate lastOffset plus the larger of Current and the ComputeSlotSize
		// spare, copy the bytes before offset unchanged and the run from offset shifted up by
		// Current, then install the new buffer.
		range.TrySeek(-1);
		byte[] grownBlock = new byte[lastOffset + Math.Max(range.Current(), this.ComputeSlotSize(slotCount, lastEnd))];
		int gap = range.Current();
		if (offset > 0)
		{
			Buffer.BlockCopy(data, 0, grownBlock, 0, offset);
		}
		Buffer.BlockCopy(data, offset, grownBlock, offset + gap, lastEnd - offset);
		this.OnBlockReplaced(blockIndex, grownBlock);
		Buffer.BlockCopy(this.Blocks[blockIndex], slot * 7 + 4, this.Blocks[blockIndex], (slot + added) * 7 + 4, (slotCount - slot) * 7);
		this.SetBlockSlotCountAt(blockIndex, slotCount + added);
		this.SetBlockSlot(blockIndex, slot + added + 1, gap);
		this.SetSlotValue(blockIndex, slot + added, offset + gap);
		if (this.IsOpen())
		{
			this.NotifyBytesMoved(blockIndex, grownBlock, offset + gap, lastEnd - offset);
		}
		return offset;
	}

	/// <summary>
	/// Spare bytes for growing a block. A full block of 32 slots gets Slack in compact memory mode
	/// and eight times Slack otherwise. Any other block scales its used bytes by the expected
	/// further slots per existing slot; for example, TreeOrder 100, 4 slots and 200 used bytes give
	/// capacity min(28, 25) = 25, a ratio of 6.25 and a spare of 1250.
	/// </summary>
	protected int ComputeSlotSize(int slotCount, int used)
	{
		if (slotCount == 32)
		{
			if (this.Owner.Worksheet.Workbook.Settings.GetMemoryMode() == CellFlags2.Compact)
			{
				return this.Slack;
			}
			return this.Slack << 3;
		}
		else
		{
			float ratio = (float)this.ComputeSlotCapacity(slotCount) / (float)slotCount;
			return (int)(ratio * (float)used);
		}
	}

	/// <summary>
	/// needed plus Slack, but no more than available; for example, available 20, needed 5 and Slack
	/// 16 give 20.
	/// </summary>
	private int ClampGrowth(int available, int needed)
	{
		return Math.Min(available, needed + this.Slack);
	}

	protected void SetBlockSlot(int blockIndex, int slot, int delta)
	{
		BitWriter.WriteBlockValues(this.Blocks[blockIndex], slot, delta, this.GetBlockCapacity(blockIndex));
	}

	/// <summary>
	/// Adds delta to the stored start offsets from slot through the slot count, where the last one
	/// is the block's end offset, and clamps only that last value to limit. Slots 0 and 1 both
	/// begin at the first stored value, because slot 0's start is fixed at 0. For example, 3 slots,
	/// slot 2 and delta 10 raise values 2 and 3 by 10, and value 3 is then capped at limit.
	/// </summary>
	internal static void WriteBlockValues(byte[] block, int slot, int delta, int limit)
	{
		int remaining;
		int offset;
		if (slot > 1)
		{
			remaining = BitWriter.GetBlockSlotCount(block) - slot + 1;
			offset = (slot - 1) * 7 + 4 + 4;
		}
		else
		{
			remaining = BitWriter.GetBlockSlotCount(block);
			offset = 8;
		}
		while (remaining > 1)
		{
			int value = (block[offset] << 16 | block[offset + 1] << 8 | block[offset + 2]) + delta;
			block[offset] = (byte)(value >> 16);
			block[offset + 1] = (byte)(value >> 8);
			block[offset + 2] = (byte)value;
			offset += 7;
			remaining--;
		}
		int last = Math.Min((block[offset] << 16 | block[offset + 1] << 8 | block[offset + 2]) + delta, limit);
		block[offset] = (byte)(last >> 16);
		block[offset + 1] = (byte)(last >> 8);
		block[offset + 2] = (byte)last;
	}

	public override int Order
	{
		get
		{
			return this.TreeOrder;
		}
		set
		{
			this.TreeOrder = value;
		}
	}

	/// <summary>
	/// The setter also sets SplitLimit to SeekTo(value) multiplied by 32 and then halved.
	/// </summary>
	public override int StartKey
	{
		get
		{
			return this.BaseKey;
		}
		set
		{
			this.BaseKey = value;
			this.SplitLimit = this.SeekTo(value) << 5 >> 1;
		}
	}

	public int PageSizeValue()
	{
		return this.PageSize;
	}

	/// <summary>
	/// Sets the page size, derives Slack from it and passes the size on to both codecs.
	/// </summary>
	public void SetPageSize(int pageSize)
	{
		this.PageSize = pageSize;
		this.Slack = BlockMath.ComputeSlack(pageSize);
		this.ValueBuffer.SetMark(this.PageSize);
		this.Encoder.SetMark(this.PageSize);
	}

	/// <summary>
	/// Starts a block that holds one entry. Scratch is loaded and sized with TrySeek(-1),
	/// SetBlockIndex gets that size plus SplitLimit, Store writes the entry at offset 0 of slot 0,
	/// and the block start becomes the entry's row rounded down to its window.
	/// </summary>
	private void CreateBlock(int blockIndex, BorderStyles entry, int flags)
	{
		this.Scratch.Load(entry, flags);
		this.Scratch.TrySeek(-1);
		int size = this.Scratch.Current();
		this.SetBlockIndex(blockIndex, size + this.SplitLimit);
		this.Scratch.Store(this, blockIndex, 0, 0, entry);
		this.SetBlockSlotCountAt(blockIndex, 1);
		this.SetBlockStart(blockIndex, entry.RowIndex);
		this.ItemCount++;
	}

	/// <summary>
	/// Inserts one entry before the entry at key, or after the last entry when key is negative, and
	/// returns the new entry's key. A new block is started when the writer is empty, when an
	/// appended row lies past the last block's window, when key's block lies past the last block,
	/// or when inserting at slot 0 a row that comes before that block's window. Otherwise the entry
	/// goes into the existing block through InsertIntoBlock, and the header counter is bumped.
	/// </summary>
	public override int InsertEntry(int key, BorderStyles entry, int flags)
	{
		int blockIndex = this.LastBlockIndex;
		if (blockIndex < 0)
		{
			this.CreateBlock(0, entry, flags);
			return 0;
		}
		int slot;
		int result;
		if (key < 0)
		{
			// For example, if the last block starts at 64, rows 64 to 95 join it and row 96 starts
			// a new block.
			if (entry.RowIndex >= this.GetBlockStart(blockIndex) + 32)
			{
				blockIndex++;
				this.CreateBlock(blockIndex, entry, flags);
				return blockIndex << 5;
			}
			slot = this.GetSlotCountAt(blockIndex);
			result = (blockIndex << 5 | slot);
		}
		else
		{
			slot = key >> 5;
			if (slot > blockIndex)
			{
				blockIndex++;
				this.CreateBlock(blockIndex, entry, flags);
				return blockIndex << 5;
			}
			blockIndex = slot;
			slot = key & 31;
			if (slot == 0 && entry.RowIndex < this.GetBlockStart(blockIndex))
			{
				this.CreateBlock(blockIndex, entry, flags);
				return key;
			}
			result = key;
		}
		this.Scratch.Load(entry, flags);
		int offset = this.InsertIntoBlock(blockIndex, slot, this.Scratch, -1, -1, -1, -1, -1);
		this.Scratch.Store(this, blockIndex, slot, offset, entry);
		this.ItemCount++;
		this.IncrementHeaderAt(blockIndex);
		return result;
	}

	/// <summary>
	/// Zero entries return key unchanged, and one entry goes through InsertEntry; more entries are
	/// wrapped in ValueBuffer and placed by InsertFromCodec, with ItemCount raised by the full
	/// count up front.
	/// </summary>
	public override int InsertEntries(int key, BorderStyles[] entries, int flags)
	{
		if (entries.Length == 0)
		{
			return key;
		}
		if (entries.Length == 1)
		{
			return this.InsertEntry(key, entries[0], flags);
		}
		this.ValueBuffer.SetEntries(entries);
		this.ItemCount += entries.Length;
		return this.InsertFromCodec(key, this.ValueBuffer, entries.Length, flags);
	}

	/// <summary>
	/// Zero copies return key unchanged, and one goes through InsertEntry; more are described by
	/// Encoder as one entry repeated and placed by InsertFromCodec.
	/// </summary>
	public override int InsertRepeated(int key, BorderStyles entry, int count, int flags)
	{
		if (count == 0)
		{
			return key;
		}
		if (count == 1)
		{
			return this.InsertEntry(key, entry, flags);
		}
		this.Encoder.SetContext(entry);
		this.ItemCount += count;
		return this.InsertFromCodec(key, this.Encoder, count, flags);
	}

	/// <summary>
	/// Places count entries supplied by a codec, which gives each entry's row through Skip and
	/// splits, sizes and stores runs through its Transform overloads. It first decides whether a
	/// leading run can join an existing block whose 32-row window matches the first row (merge),
	/// and whether a trailing run belongs at slot 0 of the block that follows (lastKey above -1).
	/// Those runs are inserted with InsertIntoBlock, and whatever remains is handed to
	/// codec.Transform(this, blockIndex, first, end, flags).
	/// </summary>
	private int InsertFromCodec(int key, StreamCodecBase codec, int count, int flags)
	{
		int first = 0;
		int result;
		int end = count;
		// rowKey is the window of the first entry's row.
		int rowKey = BitWriter.AlignDown(codec.Skip(first));
		int blockIndex = 0;
		if (this.LastBlockIndex < 0)
		{
			result = 0;
		}
		else
		{
			bool merge = false;
			int lastKey = -1;
			if (key < 0)
			{
				// Appending: a first row past the last block's window opens a new block after it;
				// otherwise the run merges into the last block.
				if (rowKey > this.GetBlockStart(this.LastBlockIndex))
				{
					blockIndex = this.LastBlockIndex + 1;
					result = blockIndex << 5;
				}
				else
				{
					merge = true;
					blockIndex = this.LastBlockIndex;
					result = (blockIndex << 5 | this.GetSlotCountAt(blockIndex));
				}
			}
			else
			{
				result = key;
				blockIndex = key >> 5;
				if (blockIndex > this.LastBlockIndex)
				{
					if (rowKey == this.GetBlockStart(this.LastBlockIndex))
					{
						blockIndex = this.LastBlockIndex;
						merge = true;
						result = (this.LastBlockIndex << 5 | this.GetSlotCountAt(blockIndex));
					}
				}
				else
				{
					int slot = key & 31;
					if (slot == 0)
					{
						// lastKey is the window of the final entry's row, reset to -1 once no
						// trailing run goes into a following block.
						lastKey = BitWriter.AlignDown(codec.Skip(end - 1));
						if (rowKey < this.GetBlockStart(blockIndex))
						{
							if (lastKey == rowKey || lastKey < this.GetBlockStart(blockIndex))
							{
								lastKey = -1;
							}
							if (blockIndex > 0 && rowKey == this.GetBlockStart(blockIndex - 1))
							{
								merge = true;
								blockIndex--;
								result = (blockIndex << 5 | this.GetSlotCountAt(blockIndex));
							}
						}
						else if (lastKey > rowKey && blockIndex < this.LastBlockIndex && lastKey != this.GetBlockStart(blockIndex + 1))
						{
							lastKey = -1;
						}
					}
					else if (slot >= this.GetSlotCountAt(blockIndex))
					{
						lastKey = BitWriter.AlignDown(codec.Skip(end - 1));
						if (rowKey == this.GetBlockStart(blockIndex))
						{
							merge = true;
							if (lastKey == rowKey || blockIndex == this.LastBlockIndex || lastKey < this.GetBlockStart(blockIndex + 1))
							{
								lastKey = -1;
							}
						}
						else
						{
							blockIndex++;
							result = blockIndex << 5;
							if (blockIndex > this.LastBlockIndex || lastKey < this.GetBlockStart(blockIndex))
							{
								lastKey = -1;
							}
						}
					}
					else
					{
						// The key falls between two entries of one block, so the whole run is
						// inserted there in one call and nothing is split.
						int length = end - first;
						codec.Transform(first, length, flags);
						int offset = this.InsertIntoBlock(blockIndex, slot, codec, -1, -1, -1, -1, -1);
						codec.Transform(this, blockIndex, slot, offset);
						return key;
					}
				}
			}
			if (merge)
			{
				// The merged block takes the entries whose rows lie below the end of its window;
				// Transform(first + 1, rowKey) gives where they stop, bounded by end.
				rowKey += 32;
				int split = Math.Min(end, codec.Transform(first + 1, rowKey));
				int length = split - first;
				codec.Transform(first, length, flags);
				int slotCount = this.GetSlotCountAt(blockIndex);
				int offset = this.InsertIntoBlock(blockIndex, -1, codec, -1, -1, -1, -1, -1);
				codec.Transform(this, blockIndex, slotCount, offset);
				result = (blockIndex << 5 | slotCount);
				if (split == end)
				{
					return result;
				}
				blockIndex++;
				first = split;
				rowKey = BitWriter.AlignDown(codec.Skip(first));
			}
			// The trailing run, starting at the index that Transform(end - 2, lastKey) returns,
			// goes in at slot 0 of the current block; if it reaches back to first, nothing else is
			// left to place.
			if (lastKey > -1)
			{
				int split = codec.Transform(end - 2, lastKey);
				int length = end - split;
				codec.Transform(split, length, flags);
				int offset = this.InsertIntoBlock(blockIndex, 0, codec, -1, -1, -1, -1, -1);
				codec.Transform(this, blockIndex, 0, offset);
				if (split == first)
				{
					return result;
				}
				end = split;
			}
		}
		codec.Transform(this, blockIndex, first, end, flags);
		return result;
	}

	/// <summary>
	/// Passes the range size, but at least SplitLimit, to SetBlockFlag.
	/// </summary>
	internal void SetSlotCapacity(int blockIndex, IndexRange range, bool flag)
	{
		this.SetBlockFlag(blockIndex, Math.Max(range.Current(), this.SplitLimit), flag);
	}

	/// <summary>
	/// Inserts a row given as a tree node. A BlockMath whose owner is a BitWriter has its slot
	/// record and bytes moved straight from that writer's block through MoveEntries or
	/// CreateBlockFrom; any other node falls back to the base implementation. The choice of block
	/// follows InsertEntry, with the node's GetDepth standing in for the row.
	/// </summary>
	public override int InsertReference(int key, TreeNode node, int flags)
	{
		if (!(node is BlockMath) || !(((BlockMath)node).GetOwner() is BitWriter))
		{
			return base.InsertReference(key, node, flags);
		}
		BlockMath reference = (BlockMath)node;
		if (this.LastBlockIndex < 0)
		{
			this.CreateBlockFrom(0, reference);
			return 0;
		}
		int blockIndex;
		int slot;
		int result;
		if (key < 0)
		{
			if (reference.GetDepth() >= this.GetBlockStart(this.LastBlockIndex) + 32)
			{
				this.CreateBlockFrom(this.LastBlockIndex + 1, reference);
				return this.LastBlockIndex << 5;
			}
			blockIndex = this.LastBlockIndex;
			slot = this.GetSlotCountAt(blockIndex);
			result = (blockIndex << 5 | slot);
		}
		else
		{
			blockIndex = key >> 5;
			if (blockIndex > this.LastBlockIndex)
			{
				this.CreateBlockFrom(this.LastBlockIndex + 1, reference);
				return this.LastBlockIndex << 5;
			}
			slot = key & 31;
			if (slot == 0 && reference.GetDepth() < this.GetBlockStart(blockIndex))
			{
				this.CreateBlockFrom(blockIndex, reference);
				return key;
			}
			result = key;
		}
		BitWriter source = (BitWriter)reference.GetOwner();
		this.MoveEntries(blockIndex, source.Blocks[reference.GetIndex() >> 5], reference.GetData(), reference.GetIndex() & 31, slot, 1, reference.GetExtent());
		this.IncrementHeaderAt(blockIndex);
		return result;
	}

	/// <summary>
	/// Counts the entry and copies its single slot and bytes from the source writer into a fresh
	/// block sized by MoveIntoBlock.
	/// </summary>
	private void CreateBlockFrom(int blockIndex, BlockMath reference)
	{
		this.ItemCount++;
		int index = reference.GetIndex();
		BitWriter source = (BitWriter)reference.GetOwner();
		this.MoveIntoBlock(blockIndex, source.Blocks[index >> 5], reference.GetData(), index & 31, 1, reference.GetExtent());
	}

	/// <summary>
	/// Inserts count rows from another collection, starting at its key start, where a negative
	/// start means its first entry. A single row goes through InsertReference. From a non-BitWriter
	/// source, rows are inserted one at a time, each after the previous result. From a BitWriter,
	/// the leading and trailing runs merge into neighbouring blocks as in InsertFromCodec, and the
	/// rest is copied block by block: a partial first source block, whole middle blocks, and the
	/// first count slots of the final one.
	/// </summary>
	public override int CopyRange(int key, CellCollection source, int start, int count, int flags)
	{
		if (count == 0)
		{
			return key;
		}
		if (count == 1)
		{
			return this.InsertReference(key, source.GetRowAt((start < 0) ? source.GetAdjacentIndex(-1, false) : start, true), flags);
		}
		if (!(source is BitWriter))
		{
			this.EnsureCapacity(count);
			IPositionCursor cursor = source.GetCursorRange(start, -1, false);
			start = cursor.Position();
			TreeNode node = source.GetRowAt(start, true);
			int first = this.InsertReference(key, node, flags);
			int current = first;
			// The block header is saved before the row-by-row inserts, each of which bumps its
			// counter; when the header is restored and bumped once, the counter ends one above the
			// saved value instead of one per insert.
			int header = this.ReadUShort(current);
			// limit is the end of the first row's 32-row window.
			int limit = BitWriter.AlignDown(node.GetDepth()) + 32;
			for (int i = 1; i < count; i++)
			{
				start = cursor.Position();
				node = source.GetRowAt(start, true);
				this.GetCursor(current, true).Matches(0, 0, node.GetDepth());
				if (node.GetDepth() >= limit)
				{
					this.RestoreHeader(current, header);
					this.ReadUInt(current);
					current = this.InsertReference(this.GetAdjacentIndex(current, false), node, flags);
					header = this.ReadUShort(current);
				}
				else
				{
					current = this.InsertReference(this.GetAdjacentIndex(current, false), node, flags);
				}
			}
			this.GetCursor(current, true).Matches(0, 0, 0);
			this.RestoreHeader(current, header);
			this.ReadUInt(current);
			return first;
		}
		BitWriter writer = (BitWriter)source;
		int sourceBlock;
		int sourceSlot;
		if (start < 0)
		{
			start = 0;
			sourceBlock = 0;
			sourceSlot = 0;
		}
		else
		{
			sourceBlock = start >> 5;
			sourceSlot = (start & 31);
		}
		int blockIndex;
		int result;
		if (this.LastBlockIndex < 0)
		{
			blockIndex = 0;
			result = 0;
		}
		else
		{
			int firstKey = writer.GetBlockStart(sourceBlock);
			bool merge = false;
			int lastKey = -1;
			if (key < 0)
			{
				if (firstKey > this.GetBlockStart(this.LastBlockIndex))
				{
					blockIndex = this.LastBlockIndex + 1;
					result = blockIndex << 5;
				}
				else
				{
					merge = true;
					blockIndex = this.LastBlockIndex;
					result = (blockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex));
				}
			}
			else
			{
				result = key;
				blockIndex = key >> 5;
				if (blockIndex > this.LastBlockIndex)
				{
					if (firstKey == this.GetBlockStart(this.LastBlockIndex))
					{
						blockIndex = this.LastBlockIndex;
						merge = true;
						result = (this.LastBlockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex));
					}
				}
				else
				{
					int slot = key & 31;
					if (slot == 0)
					{
						lastKey = source.GetEntryAt(source.GetSlotRank(start) + count - 1);
						int lastRow = BitWriter.AlignDown(source.GetEntryIndex(lastKey));
						if (firstKey < this.GetBlockStart(blockIndex))
						{
							if (lastRow == firstKey || lastRow < this.GetBlockStart(blockIndex))
							{
								lastKey = -1;
							}
							if (blockIndex > 0 && firstKey == this.GetBlockStart(blockIndex - 1))
							{
								merge = true;
								blockIndex--;
								result = (blockIndex << 5 | this.GetSlotCountAt(blockIndex));
							}
						}
						else if (lastRow > firstKey && blockIndex < this.LastBlockIndex && lastRow == this.GetBlockStart(blockIndex + 1))
						{
							lastKey = -1;
						}
					}
					else if (slot >= this.GetSlotCountAt(blockIndex))
					{
						lastKey = source.GetEntryAt(source.GetSlotRank(start) + count - 1);
						int lastStart = writer.GetBlockStart(lastKey >> 5);
						if (firstKey == this.GetBlockStart(blockIndex))
						{
							merge = true;
							if (lastStart == firstKey || blockIndex == this.LastBlockIndex || lastStart < this.GetBlockStart(blockIndex + 1))
							{
								lastKey = -1;
							}
						}
						else
						{
							blockIndex++;
							result = (blockIndex << 5);
							if (blockIndex > this.LastBlockIndex || lastStart < this.GetBlockStart(blockIndex))
							{
								lastKey = -1;
							}
						}
					}
					else
					{
						this.MoveEntries(blockIndex, writer.Blocks[sourceBlock], writer.GetBlockBytes(sourceBlock), sourceSlot, slot, count, -1);
						this.IncrementHeaderAt(blockIndex);
						return result;
					}
				}
			}
			if (merge)
			{
				// The merge takes the rest of the source block, or fewer slots if count runs out
				// first.
				int moved = writer.GetSlotCountAt(sourceBlock) - sourceSlot;
				if (moved > count)
				{
					moved = count;
				}
				this.MoveEntries(blockIndex, writer.Blocks[sourceBlock], writer.GetBlockBytes(sourceBlock), sourceSlot, this.GetSlotCountAt(blockIndex), moved, -1);
				this.IncrementHeaderAt(blockIndex);
				if (moved == count)
				{
					return result;
				}
				count -= moved;
				sourceBlock++;
				sourceSlot = 0;
				blockIndex++;
			}
			if (lastKey > -1)
			{
				// lastKey is the source key of the final row, and its slot plus one is how many
				// rows of that block belong to the range, capped by count. For example, last slot
				// 4 with count 10 moves 5 rows from slot 0, while count 3 moves 3 rows starting at
				// slot 2.
				int skip = (lastKey & 31) + 1;
				int moved;
				if (skip > count)
				{
					skip -= count;
					moved = count;
				}
				else
				{
					moved = skip;
					skip = 0;
				}
				int lastBlock = lastKey >> 5;
				this.MoveEntries(blockIndex, writer.Blocks[lastBlock], writer.GetBlockBytes(lastBlock), skip, 0, moved, -1);
				this.IncrementHeaderAt(blockIndex);
				if (moved == count)
				{
					return result;
				}
				count -= moved;
			}
		}
		// Counts how many source blocks the remaining rows span. For example, 2 rows left in the
		// first block, 32 in each following block and count 40 give running totals 2, 34 and 66,
		// so 3 blocks.
		int total = writer.GetSlotCountAt(sourceBlock) - sourceSlot;
		int blocksNeeded;
		if (total < count)
		{
			blocksNeeded = sourceBlock + 1;
			do
			{
				total += writer.GetSlotCountAt(blocksNeeded++);
			}
			while (total < count);
			blocksNeeded -= sourceBlock;
		}
		else
		{
			blocksNeeded = 1;
		}
		this.SetNextBlockCount(blockIndex, blocksNeeded);
		this.ItemCount += count;
		if (sourceSlot > 0)
		{
			total = Math.Min(writer.GetSlotCountAt(sourceBlock), sourceSlot + count) - sourceSlot;
			// Each copied block is sized by the byte span of its source slots, from the first
			// copied slot's start to the last copied slot's end.
			this.SetBlockFlag(blockIndex, writer.GetSlotValue(sourceBlock, sourceSlot + total) - writer.GetSlotValue(sourceBlock, sourceSlot), false);
			this.OnEntriesMovedRange(blockIndex, writer.Blocks[sourceBlock], writer.GetBlockBytes(sourceBlock), sourceSlot, total, -1);
			if (count == total)
			{
				return result;
			}
			count -= total;
			blocksNeeded--;
			sourceBlock++;
			blockIndex++;
		}
		while (blocksNeeded > 1)
		{
			total = writer.GetSlotCountAt(sourceBlock);
			this.SetBlockFlag(blockIndex, writer.GetSlotValue(sourceBlock, total) - writer.GetSlotValue(sourceBlock, 0), false);
			this.OnEntriesMovedRange(blockIndex, writer.Blocks[sourceBlock], writer.GetBlockBytes(sourceBlock), 0, total, -1);
			count -= total;
			blocksNeeded--;
			blockIndex++;
			sourceBlock++;
		}
		this.SetBlockFlag(blockIndex, writer.GetSlotValue(sourceBlock, count) - writer.GetSlotValue(sourceBlock, 0), false);
		this.OnEntriesMovedRange(blockIndex, writer.Blocks[sourceBlock], writer.GetBlockBytes(sourceBlock), 0, count, -1);
		return result;
	}

	public override int ItemTotal
	{
		get
		{
			return this.ItemCount;
		}
	}

	/// <summary>
	/// Searches every block for row and returns its key, or the negated insertion key minus one.
	/// </summary>
	public override int GetPrevIndex(int row)
	{
		if (this.LastBlockIndex < 0)
		{
			return -1;
		}
		return this.SearchBlocks(row, 0, this.LastBlockIndex);
	}

	/// <summary>
	/// Finds row using hint, a key near where the row is expected. The result is a key when found
	/// and -(insertion key) - 1 otherwise; for example, -97 means insert at key 96, which is block
	/// 3, slot 0. The hint's block is checked first: a matching window is searched around the hint
	/// slot, and otherwise the distance in windows between the row and the hint block bounds the
	/// range of blocks searched.
	/// </summary>
	public override int GetIndexOf(int row, int hint)
	{
		if (this.LastBlockIndex < 0)
		{
			return -1;
		}
		if (row < 0)
		{
			return -1;
		}
		if (hint < 0)
		{
			return this.SearchBlocks(row, 0, this.LastBlockIndex);
		}
		int blockIndex = hint >> 5;
		int rowStart = BitWriter.AlignDown(row);
		int blockStart;
		if (blockIndex > this.LastBlockIndex)
		{
			blockStart = this.GetBlockStart(this.LastBlockIndex);
			if (blockStart == rowStart)
			{
				return this.SearchBlock(row & 31, this.LastBlockIndex);
			}
			if (blockStart < rowStart)
			{
				// The row lies past the last window, so the insertion point is slot 0 of the block
				// after the last.
				return -(this.LastBlockIndex + 1 << 5) - 1;
			}
			if (this.LastBlockIndex == 0)
			{
				return -1;
			}
			// Blocks start at distinct multiples of 32 in ascending order, so a row that is
			// (blockStart - rowStart) / 32 windows lower can lie no more than that many blocks
			// back.
			return this.SearchBlocks(row, Math.Max(0, this.LastBlockIndex - (blockStart - rowStart >> 5)), this.LastBlockIndex - 1);
		}
		blockStart = this.GetBlockStart(blockIndex);
		if (blockStart == rowStart)
		{
			int offset = row & 31;
			int slot = hint & 31;
			int lastSlot = this.GetLastSlotIndex(blockIndex);
			if (slot > lastSlot)
			{
				return this.SearchBlock(offset, blockIndex);
			}
			int slotOffset = this.GetSlotOffset(blockIndex, slot);
			if (offset == slotOffset)
			{
				return hint;
			}
			if (offset > slotOffset)
			{
				if (slot == lastSlot)
				{
					// -(key) - 2 encodes insertion one past slot, which here means after the last
					// slot.
					return -(blockIndex << 5) - slot - 2;
				}
				return this.SearchSlots(offset, blockIndex, slot + 1, lastSlot);
			}
			if (slot == 0)
			{
				return -(blockIndex << 5) - 1;
			}
			return this.SearchSlots(offset, blockIndex, 0, slot - 1);
		}
		if (blockStart < rowStart)
		{
			if (blockIndex == this.LastBlockIndex)
			{
				return -(this.LastBlockIndex + 1 << 5) - 1;
			}
			return this.SearchBlocks(row, blockIndex + 1, Math.Min(this.LastBlockIndex, blockIndex + (rowStart - blockStart >> 5)));
		}
		if (blockIndex == 0)
		{
			return -1;
		}
		return this.SearchBlocks(row, Math.Max(0, blockIndex - (blockStart - rowStart >> 5)), blockIndex - 1);
	}

	/// <summary>
	/// Like GetIndexOf, but limited to keys from from to to, where negative bounds are open; it
	/// returns the same found-or-negated encoding. If from's window holds the row, the search stays
	/// in that block between from's slot and to's slot, or the last slot; otherwise it moves to the
	/// blocks after from, limited by to's block.
	/// </summary>
	public override int FindIndex(int row, int from, int to)
	{
		if (this.LastBlockIndex < 0)
		{
			return -1;
		}
		int blockIndex;
		if (from < 0)
		{
			if (to < 0)
			{
				return this.SearchBlocks(row, 0, this.LastBlockIndex);
			}
			blockIndex = 0;
		}
		else if (from > 0)
		{
			blockIndex = from >> 5;
			if (blockIndex > this.LastBlockIndex)
			{
				// -(last << 5) - 32 - 1 encodes insertion at slot 0 of the block after the last.
				return -(this.LastBlockIndex << 5) - 32 - 1;
			}
			int value = this.GetBlockStart(blockIndex);
			if (row < value)
			{
				return -from - 1;
			}
			if (row < value + 32)
			{
				from &= 31;
				value = this.GetLastSlotIndex(blockIndex);
				if (from == value)
				{
					value = this.GetSlotOffset(blockIndex, from);
					row &= 31;
					if (value == row)
					{
						return blockIndex << 5 | from;
					}
					// The insertion point is before the slot when its offset is larger than the
					// row's, and after it when smaller.
					return -(blockIndex << 5) - from - ((value < row) ? 2 : 1);
				}
				if (from > value)
				{
					return -(blockIndex << 5) - value - 2;
				}
				if (to > -1 && to >> 5 == blockIndex)
				{
					to &= 31;
					if (to <= value)
					{
						if (from < to)
						{
							return this.SearchSlots(row & 31, blockIndex, from, to);
						}
						value = this.GetSlotOffset(blockIndex, from);
						row &= 31;
						if (value == row)
						{
							return blockIndex << 5 | from;
						}
						return -(blockIndex << 5) - from - ((value < row) ? 2 : 1);
					}
				}
				return this.SearchSlots(row & 31, blockIndex, from & 31, value);
			}
			blockIndex++;
			if (blockIndex > this.LastBlockIndex)
			{
				return -(this.LastBlockIndex << 5) - 32 - 1;
			}
		}
		else
		{
			blockIndex = 0;
		}
		if (to < 0)
		{
			return this.SearchBlocks(row, blockIndex, this.LastBlockIndex);
		}
		int endBlock = to >> 5;
		if (endBlock > this.LastBlockIndex)
		{
			return this.SearchBlocks(row, blockIndex, this.LastBlockIndex);
		}
		int endStart = this.GetBlockStart(endBlock);
		if (row < endStart)
		{
			if (endBlock == blockIndex)
			{
				return -(endBlock << 5) - 1;
			}
			return this.SearchBlocks(row, blockIndex, endBlock - 1);
		}
		if (row < endStart + 32)
		{
			return this.SearchSlots(row & 31, endBlock, 0, Math.Min(to & 31, this.GetSlotCountAt(endBlock) - 1));
		}
		return -(endBlock + 1 << 5) - 1;
	}

	/// <summary>
	/// Binary search over blocks low to high by window start, where each step also narrows the far
	/// bound by the window distance. For example, when looking for row 330 (window 320) with a
	/// middle block starting at 64, (320 - 64) / 32 = 8, so high drops to at most middle + 8. A
	/// missing window yields slot 0 of the block where it would go, negated minus one. Requires low
	/// &lt;= high.
	/// </summary>
	private int SearchBlocks(int row, int low, int high)
	{
		int rowStart = BitWriter.AlignDown(row);
		while (true)
		{
			int middle = low + high >> 1;
			int blockStart = this.GetBlockStart(middle);
			if (rowStart == blockStart)
			{
				return this.SearchBlock(row & 31, middle);
			}
			if (rowStart < blockStart)
			{
				if (low == middle)
				{
					return -(middle << 5) - 1;
				}
				high = middle - 1;
				low = Math.Max(low, middle - (blockStart - rowStart >> 5));
			}
			else
			{
				if (high == middle)
				{
					return -(middle + 1 << 5) - 1;
				}
				low = middle + 1;
				high = Math.Min(high, middle + (rowStart - blockStart >> 5));
			}
		}
	}

	/// <summary>
	/// Blocks with up to five slots are compared one slot at a time; larger ones use the binary
	/// search.
	/// </summary>
	private int SearchBlock(int offset, int blockIndex)
	{
		int count = this.GetSlotCountAt(blockIndex);
		if (count > 5)
		{
			return this.SearchSlots(offset, blockIndex, 0, count - 1);
		}
		int current = this.GetSlotOffset(blockIndex, 0);
		if (offset == current)
		{
			return blockIndex << 5;
		}
		if (offset < current)
		{
			return -(blockIndex << 5) - 1;
		}
		if (count == 1)
		{
			return -(blockIndex << 5) - 2;
		}
		current = this.GetSlotOffset(blockIndex, 1);
		if (offset == current)
		{
			return (blockIndex << 5) + 1;
		}
		if (offset < current)
		{
			return -(blockIndex << 5) - 2;
		}
		if (count == 2)
		{
			return -(blockIndex << 5) - 3;
		}
		current = this.GetSlotOffset(blockIndex, 2);
		if (offset == current)
		{
			return (blockIndex << 5) + 2;
		}
		if (offset < current)
		{
			return -(blockIndex << 5) - 3;
		}
		if (count == 3)
		{
			return -(blockIndex << 5) - 4;
		}
		current = this.GetSlotOffset(blockIndex, 3);
		if (offset == current)
		{
			return (blockIndex << 5) + 3;
		}
		if (offset < current)
		{
			return -(blockIndex << 5) - 4;
		}
		if (count == 4)
		{
			return -(blockIndex << 5) - 5;
		}
		current = this.GetSlotOffset(blockIndex, 4);
		if (offset == current)
		{
			return (blockIndex << 5) + 4;
		}
		if (offset < current)
		{
			return -(blockIndex << 5) - 5;
		}
		return -(blockIndex << 5) - 6;
	}

	/// <summary>
	/// Turns a slot position from BinarySearchSlots into a key: a found slot is added to the block
	/// base, and a miss encoded as -(slot) - 1 becomes -((block &lt;&lt; 5) + slot) - 1.
	/// </summary>
	private int SearchSlots(int offset, int blockIndex, int low, int high)
	{
		int position = this.BinarySearchSlots(blockIndex, offset, low, high);
		if (position >= 0)
		{
			return (blockIndex << 5) + position;
		}
		return -(blockIndex << 5) + position;
	}

	/// <summary>
	/// Finds offset among all slots of a block; a single-slot block is compared directly and
	/// returns 0, -1 (insert before) or -2 (insert after).
	/// </summary>
	private int FindSlot(int blockIndex, int offset)
	{
		int lastSlot = this.GetLastSlotIndex(blockIndex);
		if (lastSlot == 0)
		{
			int first = this.GetSlotOffset(blockIndex, 0);
			if (first == offset)
			{
				return 0;
			}
			if (first < offset)
			{
				return -2;
			}
			return -1;
		}
		else
		{
			return this.BinarySearchSlots(blockIndex, offset, 0, lastSlot);
		}
	}

	/// <summary>
	/// Slot offsets within a block are distinct and ascending within 0 to 31, so when the middle
	/// offset is below the target by d, the target lies at most d slots further on, which caps
	/// high; low is narrowed the same way. For example, target 20 with middle slot 3 holding 17
	/// caps high at 6. A miss returns -(insertion slot) - 1.
	/// </summary>
	private int BinarySearchSlots(int blockIndex, int offset, int low, int high)
	{
		while (true)
		{
			int middle = low + high >> 1;
			int value = this.GetSlotOffset(blockIndex, middle);
			if (value == offset)
			{
				return middle;
			}
			if (value < offset)
			{
				if (middle == high)
				{
					return -middle - 2;
				}
				high = Math.Min(middle + offset - value, high);
				low = middle + 1;
			}
			else
			{
				if (low == middle)
				{
					return -middle - 1;
				}
				low = Math.Max(middle + offset - value, low);
				high = middle - 1;
			}
		}
	}

	/// <summary>
	/// Row stored at key.
	/// </summary>
	public override int GetEntryIndex(int key)
	{
		return this.GetBlockOffset(this.Blocks[key >> 5], key & 31);
	}

	public override bool IsSealed
	{
		get
		{
			return this.IsShared;
		}
		set
		{
			this.IsShared = value;
		}
	}

	/// <summary>
	/// Returns a BlockMath cursor for key. A shared writer always gets a new cursor. Otherwise the
	/// cached cursor is reused when its index still equals key after GetCount has been called on
	/// it; when ExceptionFormatter.ShouldLog() is true, that check runs inside a try block and any
	/// exception leads to a new cursor, which then replaces the cache.
	/// </summary>
	public override TreeNode GetCursor(int key, bool create)
	{
		if (this.IsShared)
		{
			return new BlockMath(this, key, this.Context, this.Owner);
		}
		if (this.CachedCursor != null && this.CachedCursor.GetIndex() == key)
		{
			if (ExceptionFormatter.ShouldLog())
			{
				try
				{
					this.CachedCursor.GetCount();
					if (this.CachedCursor.GetIndex() == key)
					{
						return this.CachedCursor;
					}
				}
				catch
				{
				}
			}
			else
			{
				this.CachedCursor.GetCount();
				if (this.CachedCursor.GetIndex() == key)
				{
					return this.CachedCursor;
				}
			}
		}
		this.CachedCursor = new BlockMath(this, key, this.Context, this.Owner);
		return this.CachedCursor;
	}

	/// <summary>
	/// fields is a bit mask: 1 fills RowIndex, 2 fills Flags from the format byte, and any value
	/// above 3 reads the remaining styles through BlockMath.ReadStyles, starting at the slot's data
	/// offset.
	/// </summary>
	public override BorderStyles ReadEntry(int key, BorderStyles entry, int fields)
	{
		int blockIndex = key >> 5;
		int slot = key & 31;
		if ((fields & 1) != 0)
		{
			entry.RowIndex = this.GetBlockOffset(this.Blocks[blockIndex], slot);
		}
		if ((fields & 2) != 0)
		{
			entry.Flags = this.Blocks[blockIndex][4 + slot * 7 + 3];
		}
		if (fields > 3)
		{
			byte[] data = this.GetBlock(blockIndex);
			BlockMath.ReadStyles(this, data, this.GetSlotValue(blockIndex, slot), entry, fields);
		}
		return entry;
	}

	/// <summary>
	/// Only the format byte (bit 2) and the styles stored in the entry bytes (fields above 3) are
	/// written; the row bit has no effect here.
	/// </summary>
	public override void WriteEntry(int key, BorderStyles entry, int fields)
	{
		if ((fields & 2) != 0)
		{
			this.SetFormatIndex(key, entry.Flags);
		}
		if (fields > 3)
		{
			BlockMath.WriteStyles(this.GetBlock(key >> 5), key, this, null, entry, fields, null);
		}
	}

	/// <summary>
	/// Size that BlockMath.GetEntrySize reports for the entry bytes at the key's start offset.
	/// </summary>
	public override int GetEntrySize(int key)
	{
		return BlockMath.GetEntrySize(this.GetBlock(key >> 5), BitWriter.GetSlotValueBytes(this.Blocks[key >> 5], key & 31));
	}

	/// <summary>
	/// Writes only the outline level, passing field mask 16 to WriteStyles.
	/// </summary>
	public override void SetEntryValue(int key, int level)
	{
		BorderStyles styles = new BorderStyles();
		styles.OutlineLevel = level;
		BlockMath.WriteStyles(this.GetBlock(key >> 5), key, this, null, styles, 16, null);
	}

	/// <summary>
	/// Format byte, the fourth byte of the slot record.
	/// </summary>
	public override byte GetFormatIndex(int key)
	{
		return this.Blocks[key >> 5][4 + (key & 31) * 7 + 3];
	}

	public override void SetFormatIndex(int key, byte value)
	{
		this.Blocks[key >> 5][4 + (key & 31) * 7 + 3] = value;
	}

	public override byte GetTextIndex(int key)
	{
		return BlockMath.GetTextIndex(this.GetBlock(key >> 5), this.ReadInt(key));
	}

	public override void SetTextIndex(int key, byte value)
	{
		BlockMath.WriteTextIndex(this.GetBlock(key >> 5), key, this, this.ReadInt(key), value);
	}

	public override int GetEntryLength(int key)
	{
		return BlockMath.GetEntryLength(this.GetBlock(key >> 5), this.ReadInt(key));
	}

	/// <summary>
	/// Writes only the height, passing field mask 8 to WriteStyles.
	/// </summary>
	public override void SetShortValue(int key, int height)
	{
		BorderStyles styles = new BorderStyles();
		styles.Height = (short)height;
		BlockMath.WriteStyles(this.GetBlock(key >> 5), key, this, null, styles, 8, null);
	}

	public override TreeNode WrapReference(object value)
	{
		return new BlockMath(this, this.Context, this.Owner, value);
	}

	public override int GetSlotOf(object value)
	{
		return BlockMath.GetSlotOf(value);
	}

	public override int GetSlotIndex(object value)
	{
		return BlockMath.GetSlotIndex(value);
	}

	public override int GetBlockIndex(object value)
	{
		return BlockMath.GetBlockIndex(value);
	}

	public override int GetIndexAt(int row, int hint)
	{
		return this.GetIndexOf(row, hint);
	}

	/// <summary>
	/// Maps a zero-based rank to a key by adding up slot counts block by block. For example, blocks
	/// with 5 and 7 slots and rank 9 stop at block 1, since 5 + 7 &gt; 9, giving key 32 + 4 = 36. A
	/// rank past the end returns -(last &lt;&lt; 5) minus the last block's slot count.
	/// </summary>
	public override int GetEntryAt(int rank)
	{
		if (this.LastBlockIndex < 0)
		{
			return -1;
		}
		if (rank == 0)
		{
			return 0;
		}
		int counted = 0;
		for (int i = 0; i <= this.LastBlockIndex; i++)
		{
			int size = this.GetSlotCountAt(i);
			if (counted + size > rank)
			{
				return (i << 5) + rank - counted;
			}
			counted += size;
		}
		return -(this.LastBlockIndex << 5) - this.GetSlotCountAt(this.LastBlockIndex);
	}

	/// <summary>
	/// Zero-based rank of key: its slot plus the slot counts of every earlier block.
	/// </summary>
	public override int GetSlotRank(int key)
	{
		int blockIndex = (key >> 5) - 1;
		key &= 31;
		while (blockIndex > -1)
		{
			key += this.GetSlotCountAt(blockIndex);
			blockIndex--;
		}
		return key;
	}

	/// <summary>
	/// With previous true, returns the key before key, where a negative key means the last entry
	/// and key 0 yields -1. With previous false, returns the key after key, where a negative key
	/// yields 0 and the last entry yields the negated key one past the last slot.
	/// </summary>
	public override int GetAdjacentIndex(int key, bool previous)
	{
		if (this.LastBlockIndex < 0)
		{
			return -1;
		}
		if (previous)
		{
			if (key < 0)
			{
				return this.LastBlockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex) - 1;
			}
			if (key > 0)
			{
				int blockIndex = key >> 5;
				if (blockIndex > this.LastBlockIndex)
				{
					return this.LastBlockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex) - 1;
				}
				if ((key & 31) == 0)
				{
					return blockIndex - 1 << 5 | this.GetSlotCountAt(blockIndex - 1) - 1;
				}
				return key - 1;
			}
			return -1;
		}
		if (key < 0)
		{
			return 0;
		}
		int current = key >> 5;
		if ((key & 31) < this.GetSlotCountAt(current) - 1)
		{
			return key + 1;
		}
		if (current < this.LastBlockIndex)
		{
			return current + 1 << 5;
		}
		return -(this.LastBlockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex));
	}

	/// <summary>
	/// Reverse cursor over every entry, with open row bounds of -1 and the last key as its end, or
	/// -1 when the writer is empty.
	/// </summary>
	public override IPositionCursor GetFirstCursor()
	{
		return new BitWriter.ReverseCursor(this, -1, 0, -1, (this.LastBlockIndex < 0) ? -1 : (this.LastBlockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex) - 1));
	}

	/// <summary>
	/// Builds a cursor over keys start to end and fills in the row at each end; negative start or
	/// end mean open ends with -1 rows. A start past the data is clamped to the slot after the
	/// last, and an end past the data to the last slot of the block in question.
	/// </summary>
	public override IPositionCursor GetCursorRange(int start, int end, bool forward)
	{
		int startRow;
		int endRow;
		if (start < 0)
		{
			start = 0;
			startRow = -1;
		}
		else if (this.LastBlockIndex < 0)
		{
			startRow = 0;
		}
		else
		{
			int blockIndex = start >> 5;
			if (blockIndex > this.LastBlockIndex)
			{
				int lastSlot = this.GetLastSlotIndex(this.LastBlockIndex);
				start = (this.LastBlockIndex << 5) + lastSlot + 1;
				startRow = this.GetBlockOffset(this.Blocks[this.LastBlockIndex], lastSlot) + 1;
			}
			else
			{
				int slot = start & 31;
				int lastSlot = this.GetLastSlotIndex(blockIndex);
				if (slot > lastSlot)
				{
					start = (blockIndex << 5) + lastSlot + 1;
					startRow = this.GetBlockOffset(this.Blocks[blockIndex], lastSlot) + 1;
				}
				else
				{
					startRow = this.GetBlockOffset(this.Blocks[blockIndex], slot);
				}
			}
		}
		if (end < 0)
		{
			end = ((this.LastBlockIndex < 0) ? -1 : (this.LastBlockIndex << 5 | this.GetSlotCountAt(this.LastBlockIndex) - 1));
			endRow = -1;
		}
		else if (this.LastBlockIndex < 0)
		{
			endRow = 0;
			end = -1;
		}
		else
		{
			int blockIndex = end >> 5;
			if (blockIndex > this.LastBlockIndex)
			{
				int lastSlot = this.GetLastSlotIndex(this.LastBlockIndex);
				end = (this.LastBlockIndex << 5) + lastSlot;
				endRow = this.GetBlockOffset(this.Blocks[this.LastBlockIndex], lastSlot) + 1;
			}
			else
			{
				int lastSlot = this.GetLastSlotIndex(blockIndex);
				int slot = end & 31;
				if (slot > lastSlot)
				{
					end = (blockIndex << 5) + lastSlot;
					endRow = this.GetBlockOffset(this.Blocks[blockIndex], lastSlot);
				}
				else
				{
					endRow = this.GetBlockOffset(this.Blocks[blockIndex], slot);
				}
			}
		}
		if (forward)
		{
			return new BitWriter.ForwardCursor(this, startRow, start, endRow, end);
		}
		return new BitWriter.ReverseCursor(this, startRow, start, endRow, end);
	}

	public override IPositionCursor CreateCursor(int startRow, int start, int endRow, int end, bool forward)
	{
		if (forward)
		{
			return new BitWriter.ForwardCursor(this, startRow, start, endRow, end);
		}
		return new BitWriter.ReverseCursor(this, startRow, start, endRow, end);
	}

	/// <summary>
	/// Expected number of further slots for a block: 32 minus the slots in use, capped at 8 below
	/// TreeOrder 8, and otherwise at TreeOrder / 4 but never below 8. For example, TreeOrder 100
	/// with 30 slots gives min(2, 25) = 2.
	/// </summary>
	protected int ComputeSlotCapacity(int slotCount)
	{
		if (this.TreeOrder < 8)
		{
			return Math.Min(8, 32 - slotCount);
		}
		return Math.Min(32 - slotCount, Math.Max(this.TreeOrder >> 2, 8));
	}

	/// <summary>
	/// Block count derived from TreeOrder with a floor of 10; for example, TreeOrder 1000 gives 32,
	/// and anything under 320 gives 10.
	/// </summary>
	protected int ComputeBlockLimit()
	{
		return Math.Max((this.TreeOrder >> 5) + 1, 10);
	}

	/// <summary>
	/// Hands a span of count entries to RemoveSpan. A negative count takes the entries ending at
	/// key, or at the last entry when key is negative, and reaches back; a positive count takes the
	/// entries starting at key, or at the first entry when key is negative, and goes forward. A
	/// span longer than the data stops at the first or last entry. For example, key at block 3,
	/// slot 4 and count -10 find 5 entries in block 3 and take 5 more from the end of block 2 if it
	/// has that many.
	/// </summary>
	public override void MoveBy(int key, int count)
	{
		if (count < 0)
		{
			count = -count;
			int blockIndex;
			if (key < 0)
			{
				blockIndex = this.LastBlockIndex;
				key = this.GetSlotCountAt(this.LastBlockIndex);
			}
			else
			{
				blockIndex = key >> 5;
				key = (key & 31) + 1;
			}
			if (key >= count)
			{
				this.RemoveSpan(blockIndex, key - count, blockIndex, key - 1);
				return;
			}
			count -= key;
			key--;
			for (int i = blockIndex - 1; i > -1; i--)
			{
				if (this.GetSlotCountAt(i) >= count)
				{
					this.RemoveSpan(i, this.GetSlotCountAt(i) - count, blockIndex, key);
					return;
				}
				count -= this.GetSlotCountAt(i);
			}
			this.RemoveSpan(0, 0, blockIndex, key);
			return;
		}
		int first;
		if (key < 0)
		{
			key = 0;
			first = 0;
		}
		else
		{
			first = key >> 5;
			key &= 31;
		}
		if (this.GetSlotCountAt(first) - key >= count)
		{
			this.RemoveSpan(first, key, first, key + count - 1);
			return;
		}
		count -= this.GetSlotCountAt(first) - key;
		for (int next = first + 1; next <= this.LastBlockIndex; next++)
		{
			if (this.GetSlotCountAt(next) >= count)
			{
				this.RemoveSpan(first, key, next, count - 1);
				return;
			}
			count -= this.GetSlotCountAt(next);
		}
		this.RemoveSpan(first, key, this.LastBlockIndex, this.GetSlotCountAt(this.LastBlockIndex) - 1);
	}

	/// <summary>
	/// Passes the key span start to end to RemoveSpan, where open ends mean the first and last
	/// entry, and returns its result; an empty writer or a reversed span returns 0 without calling
	/// it.
	/// </summary>
	public override int CountBetween(int start, int end)
	{
		if (this.LastBlockIndex < 0)
		{
			return 0;
		}
		int firstBlock;
		if (start < 0)
		{
			firstBlock = 0;
			start = 0;
		}
		else
		{
			firstBlock = start >> 5;
			start &= 31;
		}
		int lastBlock;
		if (end < 0)
		{
			lastBlock = this.LastBlockIndex;
			end = this.GetSlotCountAt(this.LastBlockIndex) - 1;
		}
		else
		{
			lastBlock = end >> 5;
			end &= 31;
		}
		if (firstBlock > lastBlock || (firstBlock == lastBlock && start > end))
		{
			return 0;
		}
		return this.RemoveSpan(firstBlock, start, lastBlock, end);
	}

	/// <summary>
	/// Within one block, calls CopyEntries with the remove flag for the slot run and returns the
	/// run's length. Across blocks, a partial first block (from firstSlot to its end) and a partial
	/// last block (up to lastSlot) go through CopyEntries, the whole blocks between them go through
	/// CountInBlock (or ComputeBlockTotal for a single block), and the returned counts are added
	/// up.
	/// </summary>
	private int RemoveSpan(int firstBlock, int firstSlot, int lastBlock, int lastSlot)
	{
		if (firstBlock == lastBlock)
		{
			this.CopyEntries(firstBlock, firstSlot, lastSlot - firstSlot + 1, true, null);
			return lastSlot - firstSlot + 1;
		}
		int removed = 0;
		if (firstSlot > 0)
		{
			removed = this.CopyEntries(firstBlock, firstSlot, -1, true, null);
			firstBlock++;
		}
		if (lastSlot < this.GetLastSlotIndex(lastBlock))
		{
			removed += this.CopyEntries(lastBlock, 0, lastSlot + 1, true, null);
			lastBlock--;
		}
		if (firstBlock < lastBlock)
		{
			removed += this.CountInBlock(firstBlock, lastBlock - firstBlock + 1);
		}
		else if (firstBlock == lastBlock)
		{
			removed += this.ComputeBlockTotal(firstBlock);
		}
		return removed;
	}

	/// <summary>
	/// Counts entries from key start to key end inclusive without walking slots. For example, start
	/// at block 1, slot 3 of 10 and end at block 3, slot 4 of 8, with block 2 holding 6: 10 - 3 =
	/// 7, minus 8 - 4 - 1 = 3, gives 4, and adding 6 and 8 for blocks 2 and 3 gives 18.
	/// </summary>
	public override int CountRange(int start, int end)
	{
		int count;
		if (start < 0)
		{
			if (end < 0)
			{
				return this.ItemCount;
			}
			count = 0;
			start = 0;
		}
		else
		{
			int slot = start & 31;
			start >>= 5;
			count = this.GetSlotCountAt(start) - slot;
			start++;
		}
		if (end < 0)
		{
			if (start == 0)
			{
				return this.ItemCount;
			}
			end = this.LastBlockIndex + 1;
		}
		else
		{
			int endSlot = end & 31;
			end >>= 5;
			count -= this.GetSlotCountAt(end) - endSlot - 1;
			end++;
		}
		if (start < end)
		{
			while (start < end)
			{
				count += this.GetSlotCountAt(start);
				start++;
			}
		}
		return count;
	}

	/// <summary>
	/// Shifts the rows of every entry from key onward by delta, forward when positive and backward
	/// when negative, and regroups the entries into 32-row windows. A key past its block's last
	/// slot starts at the next block; delta 0, or a key past the last block, does nothing.
	/// ItemCount is saved and restored so that the total stays as it was, whatever the block
	/// helpers do to it.
	/// </summary>
	public override void RemoveRange(int key, int delta)
	{
		if (delta == 0)
		{
			return;
		}
		int blockIndex = key >> 5;
		int slot = key & 31;
		if (blockIndex > this.LastBlockIndex)
		{
			return;
		}
		if (slot >= this.GetSlotCountAt(blockIndex))
		{
			blockIndex++;
			if (blockIndex > this.LastBlockIndex)
			{
				return;
			}
			slot = 0;
		}
		int savedCount = this.ItemCount;
		if (delta > 0)
		{
			this.ShiftForward(blockIndex, slot, delta);
		}
		else
		{
			this.ShiftBackward(blockIndex, slot, delta);
		}
		this.ItemCount = savedCount;
	}

	/// <summary>
	/// Forward shift. When delta is a multiple of 32, every entry keeps its offset and only block
	/// starts move, after the first block is split at slot. Otherwise rem = delta mod 32 and
	/// threshold = 32 - rem: entries with offset below threshold stay in their window with offset +
	/// rem, and entries at or above threshold spill into the next window with offset - threshold.
	/// For example, delta 5 and an entry at row 92 (window 64, offset 28): 28 &gt;= 27, so it lands
	/// in window 96 at offset 1, which is row 97.
	/// </summary>
	private void ShiftForward(int blockIndex, int slot, int delta)
	{
		byte[] block = this.Blocks[blockIndex];
		byte[] data = this.GetBlockBytes(blockIndex);
		int slotCount = this.GetSlotCountAt(blockIndex);
		if ((delta & 31) == 0)
		{
			if (slot > 0)
			{
				this.CopyEntries(blockIndex, slot, -1, true, data);
				blockIndex++;
				this.MoveIntoBlock(blockIndex, block, data, slot, slotCount - slot, -1);
				this.ShiftBlockStart(blockIndex, delta);
				blockIndex++;
				if (blockIndex > this.LastBlockIndex)
				{
					return;
				}
			}
			this.ShiftBlocksFrom(blockIndex, delta);
			return;
		}
		int rem = delta & 31;
		int threshold = 32 - rem;
		int nextStart = -1;
		int slotOffset = this.GetSlotOffset(blockIndex, slot);
		// The first block keeps its entries before slot unchanged; from slot onward they are split
		// at threshold into those that stay and those that carry into the next window.
		if (slot > 0)
		{
			if (slotOffset < threshold)
			{
				int target;
				if (slot + 1 == slotCount)
				{
					target = slotCount;
				}
				else
				{
					target = this.BinarySearchSlots(blockIndex, threshold, slot + 1, slotCount - 1);
					if (target < 0)
					{
						target = -target - 1;
					}
				}
				if (target < slotCount)
				{
					// Adding -threshold turns the offsets of the spilling entries into offsets in
					// the next window.
					BitWriter.AddToSlots(block, target, -threshold);
					nextStart = this.GetBlockStart(blockIndex) + 32;
					// The entry at slot still falls in the current window after the shift.
					if (slotOffset + delta < 32)
					{
						this.CopyEntries(blockIndex, target, -1, true, data);
						this.AddToSlotsAt(blockIndex, slot, delta);
					}
					else
					{
						this.CopyEntries(blockIndex, slot, -1, true, data);
						blockIndex++;
						this.MoveIntoBlock(blockIndex, block, data, slot, target - slot, -1);
						this.ShiftBlockStart(blockIndex, delta);
						this.AddToSlotsAt(blockIndex, 0, rem);
					}
				}
				else if (slotOffset + delta < 32)
				{
					BitWriter.AddToSlots(block, slot, delta);
				}
				else
				{
					this.CopyEntries(blockIndex, slot, -1, true, data);
					blockIndex++;
					this.MoveIntoBlock(blockIndex, block, data, slot, slotCount - slot, -1);
					this.ShiftBlockStart(blockIndex, delta);
					this.AddToSlotsAt(blockIndex, 0, rem);
				}
				slot = target;
			}
			else
			{
				nextStart = this.GetBlockStart(blockIndex) + 32;
				BitWriter.AddToSlots(block, slot, -threshold);
				this.CopyEntries(blockIndex, slot, -1, true, data);
			}
			blockIndex++;
		}
		else
		{
			int found = this.FindSlot(blockIndex, threshold);
			if (found < 0)
			{
				found = -found - 1;
			}
			if (found == 0)
			{
				nextStart = this.GetBlockStart(blockIndex) + 32;
				BitWriter.AddToSlots(block, 0, -threshold);
				this.ComputeBlockTotal(blockIndex);
			}
			else
			{
				if (found < slotCount)
				{
					BitWriter.AddToSlots(block, found, -threshold);
					nextStart = this.GetBlockStart(blockIndex) + 32;
					this.CopyEntries(blockIndex, found, -1, true, data);
					if (slotOffset + delta < 32)
					{
						this.IncrementHeaderAt(blockIndex);
						this.AddToSlotsAt(blockIndex, 0, delta);
					}
					else
					{
						this.ShiftBlockStart(blockIndex, delta);
						this.AddToSlotsAt(blockIndex, 0, rem);
					}
				}
				else if (slotOffset + delta < 32)
				{
					this.AddToSlotsAt(blockIndex, 0, delta);
					this.IncrementHeaderAt(blockIndex);
				}
				else
				{
					this.ShiftBlockStart(blockIndex, delta);
					this.AddToSlotsAt(blockIndex, 0, rem);
				}
				blockIndex++;
				slot = found;
			}
		}
		// Loop over later blocks. block, data, slot and slotCount describe the carry, meaning
		// slots slot to slotCount - 1 of block that spilled from the previous window and must land
		// in window nextStart + delta. Each block is split at threshold: its low part stays with
		// offset + rem, and its high part becomes the next carry.
		while (blockIndex <= this.LastBlockIndex)
		{
			byte[] nextData = this.GetBlock(blockIndex);
			byte[] nextBlock = this.Blocks[blockIndex];
			int blockStart = this.GetBlockStart(blockIndex);
			int split = this.FindSlot(blockIndex, threshold);
			if (split < 0)
			{
				split = -split - 1;
			}
			if (split == 0)
			{
				BitWriter.AddToSlots(nextBlock, 0, -threshold);
				if (slot < slotCount)
				{
					if (slot > 0)
					{
						this.OnEntriesMovedRange(blockIndex, block, data, slot, slotCount - slot, -1);
					}
					else
					{
						this.OnEntriesMoved(blockIndex, block, data, -1);
					}
					this.SetBlockStart(blockIndex, nextStart + delta);
					blockIndex++;
				}
				else
				{
					if (blockIndex == this.LastBlockIndex)
					{
						this.SetBlockStart(blockIndex, blockStart + 32 + delta);
						return;
					}
					this.ComputeBlockTotal(blockIndex);
				}
				slot = 0;
				slotCount = BitWriter.GetBlockSlotCount(nextBlock);
				block = nextBlock;
				data = nextData;
				nextStart = blockStart + 32;
			}
			else
			{
				if (slot < slotCount)
				{
					// The carry's target window is this block's own window, so the carry is placed
					// first and this block's low part is appended after it with offsets raised by
					// rem.
					if (nextStart == blockStart)
					{
						this.OnEntriesMovedRange(blockIndex, block, data, slot, slotCount - slot, -1);
						this.MoveEntries(blockIndex, nextBlock, nextData, 0, slotCount - slot, split, -1);
						this.SetBlockStart(blockIndex, nextStart + delta);
						this.AddToSlotsAt(blockIndex, slotCount - slot, rem);
						slotCount = BitWriter.GetBlockSlotCount(nextBlock);
						if (split < slotCount)
						{
							BitWriter.AddToSlots(nextBlock, split, -threshold);
							block = nextBlock;
							data = nextData;
							nextStart += 32;
						}
						else if (blockIndex == this.LastBlockIndex)
						{
							return;
						}
						blockIndex++;
						slot = split;
						continue;
					}
					this.MoveIntoBlock(blockIndex, block, data, slot, slotCount - slot, -1);
					this.SetBlockStart(blockIndex, nextStart + delta);
					blockIndex++;
				}
				slot = split;
				slotCount = BitWriter.GetBlockSlotCount(nextBlock);
				// For shifts beyond one window, the block's start moves by delta rounded down to a
				// multiple of 32; for example, start 64 and delta 40 give 96.
				if (delta > 32)
				{
					BitWriter.SetBlockStartBytes(nextBlock, blockStart + delta);
				}
				if (split < slotCount)
				{
					BitWriter.AddToSlots(nextBlock, split, -threshold);
					BitWriter.SetBlockSlotCount(nextBlock, split);
					BitWriter.AddToSlots(nextBlock, 0, rem);
					this.OnEntriesMoved(blockIndex, nextBlock, nextData, -1);
					nextStart = blockStart + 32;
					block = nextBlock;
					data = nextData;
				}
				else
				{
					BitWriter.AddToSlots(nextBlock, 0, rem);
				}
				blockIndex++;
			}
		}
		// A carry left over after the last block becomes a new block in the shifted window.
		if (slot < slotCount)
		{
			this.MoveIntoBlock(blockIndex, block, data, slot, slotCount - slot, -1);
			this.SetBlockStart(blockIndex, nextStart + delta);
		}
	}

	/// <summary>
	/// Backward shift, mirroring ShiftForward. A multiple of 32 moves block starts, and a block
	/// whose shifted window meets the previous block's window is merged into it. Otherwise rem =
	/// -delta mod 32 and keep = 32 - rem: entries with offset at or above rem stay with offset -
	/// rem, and lower ones drop into the previous window with offset + keep. For example, delta -5
	/// and an entry at row 67 (window 64, offset 3): 3 &lt; 5, so it moves to window 32 at offset
	/// 30, which is row 62.
	/// </summary>
	private void ShiftBackward(int blockIndex, int slot, int delta)
	{
		byte[] block = null;
		byte[] data = null;
		if ((delta & 31) == 0)
		{
			if (blockIndex > 0)
			{
				int prevStart = this.GetBlockStart(blockIndex - 1);
				int blockStart = this.GetBlockStart(blockIndex);
				// The shifted window equals the previous block's window, so this block's slots are
				// appended to that block.
				if (blockStart + delta == prevStart)
				{
					block = this.Blocks[blockIndex];
					data = this.GetBlockBytes(blockIndex);
					this.MoveEntries(blockIndex - 1, block, data, 0, this.GetSlotCountAt(blockIndex - 1), this.GetSlotCountAt(blockIndex), -1);
					this.ComputeBlockTotal(blockIndex);
					if (blockIndex > this.LastBlockIndex)
					{
						return;
					}
				}
				else
				{
					this.SetBlockStart(blockIndex, blockStart + delta);
					blockIndex++;
				}
			}
			else
			{
				this.ShiftBlockStart(blockIndex, delta);
				blockIndex++;
			}
			this.ShiftBlocksFrom(blockIndex, delta);
			return;
		}
		int slotCount = 0;
		int rem = -delta & 31;
		int keep = 32 - rem;
		int nextStart = -1;
		// Starting mid-block: the slots from slot onward are lowered by the shift in place, and
		// the block's window start plus 32 becomes the target for the carry.
		if (slot > 0)
		{
			block = this.Blocks[blockIndex];
			data = this.GetBlockBytes(blockIndex);
			slotCount = this.GetSlotCountAt(blockIndex);
			this.ComputeBlockTotal(blockIndex);
			BitWriter.AddToSlots(block, slot, delta);
			slot = 0;
			nextStart = this.GetBlockStartOffset(block) + 32;
		}
		else if (blockIndex > 0)
		{
			nextStart = this.GetBlockStart(blockIndex);
			int firstOffset = this.GetSlotOffset(blockIndex, 0);
			// The first entry's new row falls in the previous block's window, so the regrouping
			// starts from that block.
			if (BitWriter.AlignDown(nextStart + firstOffset + delta) == this.GetBlockStart(blockIndex - 1))
			{
				if (firstOffset >= rem)
				{
					slotCount = this.GetSlotCountAt(blockIndex - 1);
					this.MoveEntries(blockIndex - 1, this.Blocks[blockIndex], this.GetBlockBytes(blockIndex), 0, slotCount, this.GetSlotCountAt(blockIndex), -1);
					this.AddToSlotsAt(blockIndex - 1, slotCount, -rem);
					if (blockIndex == this.LastBlockIndex)
					{
						this.ComputeBlockTotal(blockIndex);
						return;
					}
					this.ComputeBlockTotal(blockIndex);
					nextStart += 32;
				}
				blockIndex--;
				block = this.Blocks[blockIndex];
				data = this.GetBlockBytes(blockIndex);
				slotCount = this.GetSlotCountAt(blockIndex);
				this.ComputeBlockTotal(blockIndex);
			}
		}
		// Same carry loop as the forward shift: each block is split at rem, the low part drops
		// into the lower window with offset + keep, and the high part, at offset - rem, becomes
		// the next carry.
		while (blockIndex <= this.LastBlockIndex)
		{
			byte[] nextBlock = this.Blocks[blockIndex];
			byte[] nextData = this.GetBlockBytes(blockIndex);
			int blockStart = this.GetBlockStart(blockIndex);
			int split = this.FindSlot(blockIndex, rem);
			if (split < 0)
			{
				split = -split - 1;
			}
			if (split == 0)
			{
				BitWriter.AddToSlots(nextBlock, 0, -rem);
				if (slot < slotCount)
				{
					this.OnEntriesMovedRange(blockIndex, block, data, slot, slotCount - slot, -1);
					this.SetBlockStart(blockIndex, nextStart + delta);
					blockIndex++;
				}
				else
				{
					if (blockIndex == this.LastBlockIndex)
					{
						this.SetBlockStart(blockIndex, blockStart + 32 + delta);
						return;
					}
					this.ComputeBlockTotal(blockIndex);
				}
				slot = 0;
				slotCount = BitWriter.GetBlockSlotCount(nextBlock);
				block = nextBlock;
				data = nextData;
				nextStart = blockStart + 32;
			}
			else
			{
				if (slot < slotCount)
				{
					if (nextStart == blockStart)
					{
						this.OnEntriesMovedRange(blockIndex, block, data, slot, slotCount - slot, -1);
						this.MoveEntries(blockIndex, nextBlock, nextData, 0, slotCount - slot, split, -1);
						this.AddToSlotsAt(blockIndex, slotCount - slot, keep);
						this.SetBlockStart(blockIndex, nextStart + delta);
						slotCount = BitWriter.GetBlockSlotCount(nextBlock);
						if (split < slotCount)
						{
							BitWriter.AddToSlots(nextBlock, split, -rem);
							block = nextBlock;
							data = nextData;
							nextStart += 32;
						}
						else if (blockIndex == this.LastBlockIndex)
						{
							return;
						}
						blockIndex++;
						slot = split;
						continue;
					}
					this.MoveIntoBlock(blockIndex, block, data, slot, slotCount - slot, -1);
					this.SetBlockStart(blockIndex, nextStart + delta);
					blockIndex++;
				}
				slot = split;
				slotCount = BitWriter.GetBlockSlotCount(nextBlock);
				// The block's start becomes blockStart + delta rounded down, the window its low
				// part drops into, and its high part is cut out with CopyEntries as the carry for
				// the next window.
				BitWriter.SetBlockStartBytes(nextBlock, blockStart + delta);
				if (split < slotCount)
				{
					BitWriter.AddToSlots(nextBlock, split, -rem);
					this.CopyEntries(blockIndex, split, -1, true, nextData);
					this.AddToSlotsAt(blockIndex, 0, keep);
					nextStart = blockStart + 32;
					block = nextBlock;
					data = nextData;
				}
				else
				{
					BitWriter.AddToSlots(nextBlock, 0, keep);
				}
				blockIndex++;
			}
		}
		if (slot < slotCount)
		{
			this.MoveIntoBlock(blockIndex, block, data, slot, slotCount - slot, -1);
			this.SetBlockStart(blockIndex, nextStart + delta);
		}
	}

	/// <summary>
	/// Fills a fresh block with count slots from a source header and buffer: the byte span between
	/// their start and end offsets, plus the ComputeSlotSize spare, is passed to SetBlockIndex
	/// before OnEntriesMovedRange copies them.
	/// </summary>
	private void MoveIntoBlock(int blockIndex, byte[] header, byte[] data, int slot, int count, int extra)
	{
		int size = BitWriter.GetSlotValueBytes(header, slot + count) - BitWriter.GetSlotValueBytes(header, slot);
		this.SetBlockIndex(blockIndex, size + this.ComputeSlotSize(count, size));
		this.OnEntriesMovedRange(blockIndex, header, data, slot, count, extra);
	}

	/// <summary>
	/// Moves the start of every block from blockIndex to the last by delta, rounding each result
	/// down to a window.
	/// </summary>
	private void ShiftBlocksFrom(int blockIndex, int delta)
	{
		while (blockIndex <= this.LastBlockIndex)
		{
			this.ShiftBlockStart(blockIndex++, delta);
		}
	}

	private void AddToSlotsAt(int blockIndex, int slot, int delta)
	{
		BitWriter.AddToSlots(this.Blocks[blockIndex], slot, delta);
	}

	/// <summary>
	/// Adds delta to the five-bit row offset of every slot from slot to the end, keeping the three
	/// flag bits; callers must keep each result within 0 to 31, because the sum is OR-ed back
	/// without masking.
	/// </summary>
	internal static void AddToSlots(byte[] block, int slot, int delta)
	{
		int count = BitWriter.GetBlockSlotCount(block);
		int offset = slot * 7 + 4;
		while (slot < count)
		{
			int value = block[offset];
			block[offset] = (byte)(value & -32 | (value & 31) + delta);
			slot++;
			offset += 7;
		}
	}

	/// <summary>
	/// The sequential, sequential-styled and streamed kinds get a RowCursor2; every other kind gets
	/// a CellRowView.
	/// </summary>
	public override RowCollection3 CreateRowRange(Cells cells, RowCollection rows, RangeKind2 kind)
	{
		if (kind == RangeKind2.Sequential || kind == RangeKind2.SequentialStyled || kind == RangeKind2.Streamed)
		{
			return new RowCursor2(cells, rows, kind);
		}
		return new CellRowView(cells, rows);
	}

	/// <summary>
	/// Cursor that walks forward from start; the constructor takes the block and slot from the
	/// start key (block 0 for an open start) and then calls Rewind.
	/// </summary>
	private sealed class ForwardCursor : CursorBase2
	{
		internal ForwardCursor(BitWriter owner, int startRow, int start, int endRow, int end) : base(owner, startRow, start, endRow, end)
		{
			if (start > -1)
			{
				this.block = start >> 5;
				this.slot = (start & 31);
			}
			else
			{
				this.block = 0;
			}
			this.Rewind();
		}

		/// <summary>
		/// Block and slot of the current position.
		/// </summary>
		private int block;

		private int slot;

		private int endBlock;

		private int endSlot;
	}

	/// <summary>
	/// Cursor that walks backward from end; an open end of -1 leaves block at -1 before Rewind
	/// runs.
	/// </summary>
	private sealed class ReverseCursor : CursorBase2
	{
		internal ReverseCursor(BitWriter owner, int startRow, int start, int endRow, int end) : base(owner, startRow, start, endRow, end)
		{
			if (end > -1)
			{
				this.block = end >> 5;
				this.slot = (end & 31);
			}
			else
			{
				this.block = -1;
			}
			this.Rewind();
		}

		/// <summary>
		/// Block and slot of the current position.
		/// </summary>
		private int block;

		private int slot;

		private int startBlock;

		private int startSlot;
	}
}
