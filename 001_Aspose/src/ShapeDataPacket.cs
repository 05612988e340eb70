/*
 * Serializes a header/footer pair into the payload of a record with type 677: a 10-byte prefix
 * holding two block ids and a flags byte, followed by the two blocks. The constructor sizes the
 * buffer with MeasureBlock before WriteBlock fills it, so the two methods must agree on each
 * block's byte count.
 */
using System;

internal sealed class ShapeDataPacket : RecordBase
{
	internal ShapeDataPacket(HeaderFooter2 headerFooter)
	{
		this.RecordType = 677;
		// The 10 fixed bytes are two 4-byte ids plus a 2-byte flag field.
		int size = 10;
		DataBlock firstBlock = headerFooter.FirstBlock;
		DataBlock secondBlock = headerFooter.SecondBlock;
		size += ShapeDataPacket.MeasureBlock(firstBlock);
		size += ShapeDataPacket.MeasureBlock(secondBlock);
		this.Data = new byte[size];
		int offset = 0;
		ValueConverter.WriteInt32(this.Data, offset, firstBlock.Id);
		offset += 4;
		if (secondBlock != null)
		{
			ValueConverter.WriteInt32(this.Data, offset, secondBlock.Id);
		}
		// The second id slot is skipped even when there is no second block, which leaves its four
		// bytes at zero.
		offset += 4;
		if (headerFooter.FlagBit0)
		{
			this.Data[offset] |= 1;
		}
		if (headerFooter.FlagBit1)
		{
			this.Data[offset] |= 2;
		}
		if (headerFooter.FlagBit2)
		{
			this.Data[offset] |= 4;
		}
		offset += 2;
		offset = ShapeDataPacket.WriteBlock(firstBlock, this.Data, offset);
		offset = ShapeDataPacket.WriteBlock(secondBlock, this.Data, offset);
	}

	internal static int WriteBlock(DataBlock block, byte[] buffer, int offset)
	{
		if (block == null || block.Text == null || block.HeaderData == null)
		{
			// A block without text or header data takes the same 12 bytes MeasureBlock counts for
			// it. The first eight are left as they are (zero in the constructor's new array), and
			// the last four hold -1.
			ValueConverter.WriteInt32(buffer, offset + 8, -1);
			offset += 12;
			return offset;
		}
		ValueConverter.WriteInt32(buffer, offset, block.HeaderData.Length);
		offset += 4;
		Buffer.BlockCopy(block.HeaderData, 0, buffer, offset, block.HeaderData.Length);
		offset += block.HeaderData.Length;
		ValueConverter.WriteInt32(buffer, offset, block.BodyData == null ? 0 : block.BodyData.Length);
		offset += 4;
		if (block.BodyData != null)
		{
			Buffer.BlockCopy(block.BodyData, 0, buffer, offset, block.BodyData.Length);
			offset += block.BodyData.Length;
		}
		offset = BinaryRecordCodec.WriteNullableString(buffer, offset, block.Text);
		return offset;
	}

	internal static int MeasureBlock(DataBlock block)
	{
		int size = 12;
		if (block == null || block.Text == null || block.HeaderData == null)
		{
			return size;
		}
		if (block.HeaderData != null)
		{
			size += block.HeaderData.Length;
		}
		if (block.BodyData != null)
		{
			size += block.BodyData.Length;
		}
		if (block.Text != null)
		{
			// Text is counted at two bytes per UTF-16 char.
			size += block.Text.Length * 2;
		}
		return size;
	}
}
