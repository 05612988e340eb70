/*
 * Lays out and writes fixed-length row records built from one shared Data buffer. SetContext
 * stores the BorderStyles cursor and sets Limit, the per-row record length, so it must run before
 * either writer. The three-argument Transform records the row count and size bounds, and the
 * four-argument writer depends on that count. The five-argument writer repeats Data once per row
 * into groups of up to 32 rows, aligned to 32-row blocks in the target. The four-argument writer
 * packs rows into an existing block and spreads spare Capacity as padding. Both writers move the
 * cursor's Position while they work and put it back before returning.
 */
using System;

internal sealed class BlockEncoder : StreamCodecBase {
  private BorderStyles context;
  private int count;

  public BlockEncoder ()
  {
  }

  public void SetContext(BorderStyles view)
  {
    this.context = view;
    // Limit is measured over the whole Data array, so each row record is that full length.
    this.Limit = BlockMath.ComputeLength(this.Data, 0, this.Data.Length, view);
  }

  public override int Checksum ()
  {
    return this.count;
  }

  public override int Skip(int j)
  {
    return this.context.Position + j;
  }

  public override int Transform(int i, int rowCount)
  {
    return rowCount - this.context.Position;
  }

  public override void Transform(int j, int rowCount, int colCount)
  {
    this.Offset = j;
    this.count = rowCount;
    // The total column count is rowCount times colCount, or times Mark when colCount is negative.
    // For example, colCount -1, Mark 3 and rowCount 4 give 12.
    colCount = ((colCount < 0) ? (this.Mark * rowCount) : (colCount * rowCount));
    // Both bounds share the record bytes, Limit * rowCount, and differ only in the size BlockMath
    // adds for the total column count.
    int baseSize = this.Limit * rowCount;
    this.UpperBound = baseSize + BlockMath.UpperSize(colCount);
    this.LowerBound = baseSize + BlockMath.LowerSize(colCount);
  }

  public override void Transform(BitWriter encoder, int sst, int originRow, int rowCount, int colCount)
  {
    BorderStyles view = this.context;
    int recordLength = this.Limit;
    // Each row slot is the record plus UpperSize(colCount) extra bytes, so consecutive records are
    // stride bytes apart.
    int stride = recordLength + BlockMath.UpperSize(colCount);
    // The template holds at most one 32-row block. For example, rowCount 100 and originRow 10 give
    // 32.
    int rowsInBlock = Math.Min(rowCount - originRow, 32);
    byte[] records = new byte[stride * rowsInBlock];
    byte[] header = new byte[0xe4];
    byte[] source = this.Data;
    int startIndex = view.Position;
    // The entries are built from position 0 so that the same header template can be based at any
    // block. The saved position is put back after the loop.
    view.Position = 0;
    byte lengthByte = BlockMath.EncodeLength(recordLength);
    int offset = 0;
    int row = 0;
    while (row < rowsInBlock)
    {
      // Every slot gets the same bytes, copied from the start of Data.
      Buffer.BlockCopy(source, 0, records, offset, recordLength);
      offset += stride;
      // offset has already moved on by one stride here, so the entry gets the start of the next
      // slot.
      encoder.WriteEntry(header, row, view, offset);
      encoder.WriteEntry(header, row, lengthByte);
      view.Position++;
      row++;
    }
    view.Position = startIndex;
    // startIndex becomes the absolute first row: the cursor position plus originRow.
    startIndex += originRow;
    int blockStart = BitWriter.AlignToBlock(startIndex);
    if (startIndex == blockStart)
    {
      // On an aligned start, this reserves one block per 32 rows, rounded up. For example, 70 rows
      // reserve (70+31)/32 = 3 blocks.
      encoder.ReserveBlocks(sst, ((rowCount - originRow) + 0x20 - 1) / 0x20);
      rowsInBlock = rowCount - originRow;
      if (rowsInBlock >= 0x20)
      {
        BitWriter.SetCount(header, 0x20);
      }
    }
    else
    {
      BitWriter.SetBase(header, blockStart);
      // This is the case where every row ends inside the first block. For example, startIndex 40,
      // blockStart 32 and 10 rows end at 50, which is at most 64.
      if ((startIndex + rowCount) - originRow <= (blockStart + 0x20))
      {
        encoder.Reserve(sst, records.Length);
        BitWriter.SetCount(header, rowsInBlock);
        BitWriter.ShiftBits(header, 0, startIndex - blockStart);
        // The length leaves out the gap after the last record. For example, stride 10,
        // recordLength 8 and 3 rows give 28 bytes.
        encoder.WriteBlock(sst, header, records, stride * (rowsInBlock - 1) + recordLength);
        return;
      }
      encoder.ReserveBlocks(sst, ((rowCount - blockStart) + 0x20 - 1) / 0x20 + 1);
      // The first block takes only the rows up to its end. For example, startIndex 40 and
      // blockStart 32 give 24 rows.
      rowsInBlock = (blockStart + 0x20) - startIndex;
      encoder.SetBlockSize(sst, stride * rowsInBlock, false);
      BitWriter.SetCount(header, rowsInBlock);
      BitWriter.ShiftBits(header, 0, startIndex - blockStart);
      encoder.WriteBlock(sst, header, records, 0, rowsInBlock, stride * (rowsInBlock - 1) + recordLength);
      // This shifts the header by the opposite amount, so later blocks start at bit 0.
      BitWriter.ShiftBits(header, 0, blockStart - startIndex);
      sst++;
      blockStart += 0x20;
      // What is left after the partial first block goes into whole blocks that start on 32-row
      // boundaries.
      rowsInBlock = (rowCount - originRow) - rowsInBlock;
      if (rowsInBlock <= 0x20)
      {
        encoder.SetBlockSize(sst, stride * rowsInBlock, false);
        BitWriter.SetCount(header, rowsInBlock);
        BitWriter.SetBase(header, blockStart);
        encoder.WriteBlock(sst, header, records, stride * (rowsInBlock - 1) + recordLength);
        return;
      }
      BitWriter.SetCount(header, 0x20);
    }
    // Each full block writes 32 rows, which is stride * 31 + recordLength bytes, and moves the
    // base on by 32.
    while (rowsInBlock > 0x20)
    {
      BitWriter.SetBase(header, blockStart);
      encoder.SetBlockSize(sst, records.Length, false);
      encoder.WriteBlock(sst++, header, records, 0, 0x20, stride * 0x1f + recordLength);
      blockStart += 0x20;
      rowsInBlock -= 0x20;
    }
    // The final block holds the remaining rows, at most 32.
    BitWriter.SetCount(header, rowsInBlock);
    BitWriter.SetBase(header, blockStart);
    encoder.SetBlockSize(sst, stride * rowsInBlock, false);
    encoder.WriteBlock(sst, header, records, stride * (rowsInBlock - 1) + recordLength);
  }

  public override int Transform(BitWriter encoder, int sst, int originRow, int originCol) {
    int rowCount = this.count;
    // count comes from the three-argument Transform, and a zero count throws DivideByZeroException
    // here. Spare bytes are split evenly, and the leftover goes one byte each to the first rows.
    // For example, Capacity 50, Limit 8 and 4 rows give 18 spare bytes, padding 4 and remainder 2.
    int padding = (this.Capacity - (this.Limit * rowCount)) / rowCount;
    int remainder = (this.Capacity - (this.Limit * rowCount)) - (padding * rowCount);
    byte[] data = encoder.GetBlock(sst);
    int index = originCol;
    byte[] bufferSrc = this.Data;
    int srcOffset = this.Limit;
    BorderStyles view = this.context;
    // The cursor is moved on by Offset and then once per row. The step after the loop subtracts
    // both, which puts Position back where it started.
    view.Position += this.Offset;
    int row = 0;
    while (row < rowCount) {
      Buffer.BlockCopy(bufferSrc, 0, data, index, srcOffset);
      index += srcOffset;
      if (padding > 0) {
        // Only the first byte of each padding gap is zeroed.
        data[index] = 0;
        index += padding;
      }
      if (remainder > 0) {
        if (padding == 0) {
          // The extra remainder byte is zeroed only when there is no padding gap before it.
          data[index] = 0;
        }
        index++;
        remainder--;
      }
      // Every row except the last gets the start of the following row.
      if (row < (rowCount - 1)) {
        encoder.WriteEntry(sst, originRow + row, view, index);
      } else {
        encoder.WriteEntry(sst, originRow + row, view);
      }
      encoder.WriteEntry(sst, originRow + row, BlockMath.EncodeLength(srcOffset));
      view.Position++;
      row++;
    }
    view.Position -= this.Offset + rowCount;
    if (encoder.IsBuffered()) {
      // The written length leaves out the last row's padding. The return value is the index just
      // past that padding.
      encoder.WriteBlock(sst, data, originCol, (index - padding) - originCol);
    }
    return index;
  }
}
