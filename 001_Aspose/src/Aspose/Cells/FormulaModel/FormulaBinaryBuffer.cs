/*
 * Carries the counters of a formula's two-pass serialization. Sizing passes add token bytes to
 * DataSize and extra trailing bytes to AdditionalSize. BuildBuffer then allocates Buffer with the
 * required length header and turns both counters into write offsets for the writing passes.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
  internal class FormulaBinaryBuffer
  {
    internal int DataSize;
    internal int AdditionalSize;
    internal byte[] Buffer;
    internal bool CombineAttr = false;

    public FormulaBinaryBuffer()
    {
    }

    public FormulaBinaryBuffer(byte[] buffer) => this.Buffer = buffer;

    /// <summary>
    /// Non-2003, not volatile, DataSize 10 and AdditionalSize 6 give a 24-byte buffer: 10 at bytes
    /// 0-3, 6 at bytes 14-17, data written from 4 and extra data from 18.
    /// </summary>
    internal void BuildBuffer(FormulaParseRelInfo relInfo, bool onlyBody)
    {
      // A leading whitespace record already carries the volatile marking, so no extra four bytes
      // are reserved; when the formula is not volatile the flag is dropped and that record is
      // written with 64.
      if (this.CombineAttr)
      {
        if (!relInfo.Volatile)
          this.CombineAttr = false;
      }
      else if (relInfo.Volatile)
        this.DataSize += 4;
      if (onlyBody)
      {
        this.Buffer = new byte[this.DataSize + this.AdditionalSize];
        this.AdditionalSize = this.DataSize;
        this.DataSize = 0;
      }
      else if (relInfo.Is2003)
      {
        this.Buffer = new byte[2 + this.DataSize + this.AdditionalSize];
        PalConvertUtil.ToBytes(this.Buffer, 0, (short) this.DataSize);
        this.AdditionalSize = this.DataSize + 2;
        this.DataSize = 2;
      }
      else
      {
        this.Buffer = new byte[8 + this.DataSize + this.AdditionalSize];
        PalConvertUtil.ToBytes(this.Buffer, 0, this.DataSize);
        PalConvertUtil.ToBytes(this.Buffer, this.DataSize + 4, this.AdditionalSize);
        this.AdditionalSize = this.DataSize + 8;
        this.DataSize = 4;
      }
      // A volatile formula without a combined leading record gets a four-byte record at the data
      // start: 25, 1, and two bytes that stay zero from allocation.
      if (this.CombineAttr || !relInfo.Volatile)
        return;
      this.Buffer[this.DataSize++] = (byte) 25;
      this.Buffer[this.DataSize++] = (byte) 1;
      this.DataSize += 2;
    }
  }
}
