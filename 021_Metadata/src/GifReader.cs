/*
 * Walks a GIF stream block by block to collect its application extension blocks and the offset of
 * the trailer byte, so that data can be inserted before the trailer or an extension removed.
 * ReadBlocks starts from ReadHeader, skips any global color table, then branches on each
 * introducer byte. Image, plain text, graphic control and comment blocks are only skipped.
 * Application blocks become NamedEntry objects recording their start offset and byte length. The
 * write helpers depend on these recorded offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;

internal class GifReader : BinaryStreamBase
  {
    internal static readonly Encoding Utf8 = Encoding.UTF8;
    /// <summary>
    /// Stops at the first trailer byte (59) and returns with its offset stored. Running out of
    /// stream first, or meeting an introducer other than 33, 44 or 59, throws
    /// InvalidFormatException.
    /// </summary>
    internal EntryCollection ReadBlocks()
    {
      EntryCollection blockCollection = new EntryCollection();
      blockCollection.SetRoot(this.ReadHeader());
      this.InternalReadPackedFields(blockCollection.GetRoot().GetMajor());
      while (this.ActiveStream.Position < this.ActiveStream.Length)
      {
        int num = this.ActiveStream.ReadByte();
        if (num != 33)
        {
          switch (num)
          {
            case 44:
              this.ReadImageBlock();
              continue;
            case 59:
              // Position has already moved past the trailer, so subtracting 1 gives the trailer's
              // own offset, which WriteSubBlocks uses as its insert point.
              blockCollection.SetOffset(this.ActiveStream.Position - 1L);
              return blockCollection;
            default:
              throw new InvalidFormatException(StringTable.GetTagName(-510294801));
          }
        }
        else
        {
          // After the extension introducer 33, the next byte is the extension label that selects
          // the reader.
          switch (this.ActiveStream.ReadByte())
          {
            case 1:
              this.ReadPlainTextBlock();
              continue;
            case 249:
              this.ReadGraphicControlBlock();
              continue;
            case 254:
              this.ReadCommentBlock();
              continue;
            case 255:
              blockCollection.GetEntries().Add(this.ReadApplicationBlock());
              continue;
            default:
              throw new InvalidFormatException("Unknown label type");
          }
        }
      }
      throw new InvalidFormatException("File doesn't contain terminator.");
    }
    /// <summary>
    /// Seeks to offset 3 to step over the three signature bytes, so the stream is always re-read
    /// from the start whatever its current position. The byte after the two 16-bit sizes is the
    /// packed field byte that ReadBlocks passes on through GetMajor.
    /// </summary>
    internal FileVersionInfo ReadHeader()
    {
      FileVersionInfo gifHeaderBlock = new FileVersionInfo();
      this.ActiveStream.Seek(3L, SeekOrigin.Begin);
      gifHeaderBlock.SetLabel(this.GetConverter().ReadString(this.ActiveStream, 3));
      gifHeaderBlock.SetWidth(this.GetConverter().ReadUInt16(this.ActiveStream, 2));
      gifHeaderBlock.SetHeight(this.GetConverter().ReadUInt16(this.ActiveStream, 2));
      gifHeaderBlock.SetMajor((byte) this.ActiveStream.ReadByte());
      gifHeaderBlock.SetMinor((byte) this.ActiveStream.ReadByte());
      gifHeaderBlock.SetRevision((byte) this.ActiveStream.ReadByte());
      return gifHeaderBlock;
    }
    /// <summary>
    /// Protected virtual so a subclass can read an application block's payload differently for each
    /// identifier. The base version ignores the identifier and concatenates the sub-blocks.
    /// </summary>
    protected virtual byte[] ReadBlockData(string identifier)
    {
      return this.ReadApplicationData();
    }
    /// <summary>
    /// Calls ReadBlocks first to find the trailer offset. It asks ShiftBytes to move the content at
    /// that offset forward by the total length of all arrays, then writes the arrays in order
    /// starting at the old trailer offset.
    /// </summary>
    protected void WriteSubBlocks(byte[][] bytes)
    {
      EntryCollection blocks = this.ReadBlocks();
      int length = 0;
      for (int index = 0; index < bytes.Length; ++index)
        length += bytes[index].Length;
      this.GetConverter().ShiftBytes(this.ActiveStream, blocks.GetOffset(), blocks.GetOffset() + (long) length, 16);
      this.ActiveStream.Seek(blocks.GetOffset(), SeekOrigin.Begin);
      for (int index = 0; index < bytes.Length; ++index)
      {
        byte[] numArray = bytes[index];
        this.ActiveStream.Write(numArray, 0, numArray.Length);
      }
    }
    /// <summary>
    /// Passes the block's start offset and the byte count that ReadApplicationBlock recorded for
    /// it.
    /// </summary>
    protected void WriteExtension(NamedEntry chunk)
    {
      this.GetConverter().RemoveRange(this.ActiveStream, chunk.GetCreated(), chunk.GetModified());
    }
    /// <summary>
    /// When bit 0x80 is set, a color table follows, with 2^(N+1) three-byte entries, where N is the
    /// low three bits. For example, N = 7 skips 3 × 256 = 768 bytes. When the bit is clear, nothing
    /// is skipped.
    /// </summary>
    private void InternalReadPackedFields(byte packedFields)
    {
      byte num = packedFields;
      if (((int) num & 128) == 0)
        return;
      long offset = 3L;
      this.ActiveStream.Seek(offset * (long) Math.Pow(2.0, (double) (((int) packedFields & 7) + 1)), SeekOrigin.Current);
    }
    private void ReadImageBlock()
    {
      // Skips the four 16-bit position and size fields to reach the descriptor's packed byte.
      this.ActiveStream.Seek(8L, SeekOrigin.Current);
      byte packedFields = (byte) this.ActiveStream.ReadByte();
      this.InternalReadPackedFields(packedFields);
      // Skips the single byte that comes before the image data sub-blocks.
      this.ActiveStream.Seek(1L, SeekOrigin.Current);
      this.ReadDataSubBlocks();
    }
    private void ReadGraphicControlBlock()
    {
      // Skips the block-size byte, the four data bytes and the zero terminator, which is six bytes
      // in total.
      this.ActiveStream.Seek(6L, SeekOrigin.Current);
    }
    private void ReadCommentBlock()
    {
      this.ReadDataSubBlocks();
    }
    private void ReadPlainTextBlock()
    {
      // Skips the block-size byte and the twelve header bytes before the text sub-blocks.
      this.ActiveStream.Seek(13L, SeekOrigin.Current);
      this.ReadDataSubBlocks();
    }
    private NamedEntry ReadApplicationBlock()
    {
      NamedEntry gifApplicationBlock = new NamedEntry();
      // The introducer and label bytes have already been read, so the entry's start is two bytes
      // back.
      gifApplicationBlock.SetCreated(this.ActiveStream.Position - 2L);
      // Reads the block-size byte, then the 8-byte identifier and the 3-byte code that follow it.
      gifApplicationBlock.SetFlags(this.ActiveStream.ReadByte());
      gifApplicationBlock.SetName(this.GetConverter().ReadString(this.ActiveStream, 8));
      gifApplicationBlock.SetContent(this.GetConverter().ReadBytes(this.ActiveStream, 3));
      gifApplicationBlock.SetSignature(this.ReadBlockData(gifApplicationBlock.GetName()));
      // Stored through SetModified, this is the block's total length in bytes from its introducer
      // through its terminating zero sub-block.
      gifApplicationBlock.SetModified(this.ActiveStream.Position - gifApplicationBlock.GetCreated());
      return gifApplicationBlock;
    }
    /// <summary>
    /// Each sub-block starts with a length byte. A zero length ends the chain.
    /// </summary>
    private void ReadDataSubBlocks()
    {
      for (byte count = (byte) this.ActiveStream.ReadByte(); count > (byte) 0; count = (byte) this.ActiveStream.ReadByte())
        this.ActiveStream.Seek((long) count, SeekOrigin.Current);
    }
    /// <summary>
    /// Same chain walk as ReadDataSubBlocks, but it keeps each sub-block's bytes and joins them
    /// into one array with the length bytes removed.
    /// </summary>
    private byte[] ReadApplicationData()
    {
      List<byte[]> byteArrayList = new List<byte[]>();
      for (byte count = (byte) this.ActiveStream.ReadByte(); count > (byte) 0; count = (byte) this.ActiveStream.ReadByte())
      {
        byte[] bytes = this.GetConverter().ReadBytes(this.ActiveStream, (int) count);
        byteArrayList.Add(bytes);
      }
      return ArrayHelper.ConcatBytes((IList<byte[]>) byteArrayList);
    }
  }
