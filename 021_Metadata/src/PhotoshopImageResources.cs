/*
 * Reads and edits resource blocks stored in one length-prefixed section of an image stream. Each
 * block is a signature, a 16-bit id, a name length byte, the name padded to even size, a 4-byte
 * data length, and data padded to even size. Lookups reread the section from the stream on every
 * call, so they see earlier edits. Removals and insertions rewrite the section length to match.
 */
using System;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

internal class PhotoshopImageResources : BinaryStreamBase, IImageResources, IBlockSource
{
	internal static readonly Encoding utf8 = new UTF8Encoding();

	public bool HasBlocks()
	{
		return GetResourceBlocks().Count > 0;
	}

	public ImageResourceBlock[] GetBlocks()
	{
		return GetResourceBlocks().ToArray();
	}

	public void WriteNativeFieldToFile()
	{
	}

	internal static ImageResourceBlock FindBlock(System.Collections.Generic.List<ImageResourceBlock> blocks, ImageResourceID id)
	{
		return FindResourceBlock(blocks, id);
	}

	/// <summary>
	/// Parses blocks in file order until the position reaches position plus length. A data length
	/// that is negative or runs past the section or the stream throws InvalidFormatException.
	/// </summary>
	internal System.Collections.Generic.List<ImageResourceBlock> ReadBlocks(long position, long length)
	{
		System.Collections.Generic.List<ImageResourceBlock> blocks = new System.Collections.Generic.List<ImageResourceBlock>();
		this.ActiveStream().Seek(position, SeekOrigin.Begin);
		long end = position + length;
		while (this.ActiveStream().Position < end)
		{
			// The fixed header is 4 signature, 2 id, 1 name length and 4 data length bytes, making
			// 11. Name and pad bytes are added below; the data is not counted.
			int totalLength = 11;

			String signature = this.GetConverter().ReadString(this.ActiveStream(), 4);
			uint id = this.GetConverter().ReadUInt(this.ActiveStream(), 2);
			int nameLength = this.ActiveStream().ReadByte();
			totalLength += nameLength; // name
			String name = nameLength > 0 ? this.GetConverter().ReadString(this.ActiveStream(), nameLength) : null;

			// The length byte plus name must be even: a 3-byte name gives 4 with no pad, while an
			// empty name gives 1, so one pad byte is skipped and the header is 12.
			if (!NumberMath.IsEven((long) (nameLength + 1)))
			{
				totalLength++;
				this.ActiveStream().Position++;
			}

			int intLength = this.GetConverter().ReadInt(this.ActiveStream(), 4);
			long dataPosition = this.ActiveStream().Position;
			if (intLength < 0 || intLength > end - dataPosition || intLength > this.ActiveStream().Length - dataPosition)
			{
				throw new InvalidFormatException("Image resource block length exceeds the resource section.");
			}

			byte[] data = this.GetConverter().ReadBytes(this.ActiveStream(), intLength);
			if (!NumberMath.IsEven((long) intLength))
			{
				this.ActiveStream().Position++;
			}

			blocks.Add(new ImageResourceBlock(signature, (ImageResourceID) id, name, data, dataPosition, totalLength));
		}

		return blocks;
	}

	/// <summary>
	/// Removes the block's bytes starting at its data offset minus its header length; RemoveBlock
	/// then corrects the section length.
	/// </summary>
	internal void SkipBlock(ImageResourceBlock block)
	{
		long pos = block.GetDataOffset() - block.GetHeaderLength();
		this.GetConverter().RemoveBytes(this.ActiveStream(), pos, (long) block.GetTotalLength());
	}

	/// <summary>
	/// Writes the same layout ReadBlocks parses, with zero pad bytes where ReadBlocks skips them.
	/// </summary>
	internal void WriteBlock(ImageResourceBlock block, long position)
	{
		this.GetConverter().InsertBytes(this.ActiveStream(), position, position + block.GetTotalLength());
		this.ActiveStream().Seek(position, SeekOrigin.Begin);
		this.GetConverter().WriteString(this.ActiveStream(), block.Signature);
		this.GetConverter().WriteUInt16(this.ActiveStream(), (ushort) block.ID);
		byte[] nameBytes = utf8.GetBytes(block.Name ?? String.Empty);
		this.ActiveStream().WriteByte((Byte) nameBytes.Length);
		if (nameBytes.Length > 0)
		{
			this.GetConverter().WriteBytes(this.ActiveStream(), nameBytes);
		}

		if (!NumberMath.IsEven((long) (nameBytes.Length + 1)))
		{
			this.ActiveStream().WriteByte((Byte) 0);
		}

		this.GetConverter().WriteInt32(this.ActiveStream(), block.Data.Length);
		this.GetConverter().WriteBytes(this.ActiveStream(), block.Data);
		if (block.IsDataOdd())
		{
			this.ActiveStream().WriteByte((Byte) 0);
		}
	}

	internal ImageResourceBlock FindBlockById(ImageResourceID id)
	{
		return FindResourceBlock(id);
	}

	/// <summary>
	/// Raises the section length first, then writes the block right after that field, ahead of
	/// existing blocks.
	/// </summary>
	protected void AppendBlock(ImageResourceBlock block)
	{
		long rsrcSectionOffset = GetImageResourceSectionOffset();
		this.ActiveStream().Seek(rsrcSectionOffset, SeekOrigin.Begin);
		int oldSectionLength = this.GetConverter().ReadInt(this.ActiveStream(), 4) + block.GetTotalLength();

		this.GetConverter().WriteInt32At(this.ActiveStream(), rsrcSectionOffset, oldSectionLength);
		WriteBlock(block, rsrcSectionOffset + 4);
	}

	/// <summary>
	/// Acts on the first block with this id; returns false and changes nothing when none exists.
	/// </summary>
	internal bool RemoveBlock(ImageResourceID id)
	{
		ImageResourceBlock block = FindBlockById(id);
		if (block == null)
		{
			return false;
		}

		SkipBlock(block);
		long rsrcSectionOfsset = GetImageResourceSectionOffset();
		this.ActiveStream().Seek(rsrcSectionOfsset, SeekOrigin.Begin);
		int oldSectionLength = this.GetConverter().ReadInt(this.ActiveStream(), 4) - block.GetTotalLength();
		this.GetConverter().WriteInt32At(this.ActiveStream(), rsrcSectionOfsset, oldSectionLength);
		return true;
	}

	private static ImageResourceBlock FindResourceBlock(System.Collections.Generic.List<ImageResourceBlock> blocks, ImageResourceID id)
	{
		for (int i = 0; i < blocks.Count; i++)
		{
			if (blocks[i].ID == id)
			{
				return blocks[i];
			}
		}

		return null;
	}

	private System.Collections.Generic.List<ImageResourceBlock> GetResourceBlocks()
	{
		return this.ReadResourceBlocks(GetImageResourceSectionOffset());
	}

	private System.Collections.Generic.List<ImageResourceBlock> ReadResourceBlocks(long position)
	{
		this.ActiveStream().Seek(position, SeekOrigin.Begin);
		int resourceLength = this.GetConverter().ReadInt(this.ActiveStream(), 4);
		long dataPosition = this.ActiveStream().Position;
		return this.ReadBlocks(dataPosition, resourceLength);
	}

	private ImageResourceBlock FindResourceBlock(ImageResourceID id)
	{
		System.Collections.Generic.List<ImageResourceBlock> blocks = GetResourceBlocks();
		return FindResourceBlock(blocks, id);
	}

	/// <summary>
	/// If the value at offset 26 is 100, reading it leaves the position at 30, so the section
	/// starts at 130.
	/// </summary>
	private long GetImageResourceSectionOffset()
	{
		this.ActiveStream().Seek(26, SeekOrigin.Begin);
		int idatLength = this.GetConverter().ReadInt(this.ActiveStream(), 4);
		return this.ActiveStream().Position + idatLength;
	}
}
