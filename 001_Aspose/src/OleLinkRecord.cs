/*
 * Sets syh to 586 and syg to a 7-byte body. The first two bytes always hold the formula record's
 * option flags in BitConverter byte order. External links add the column index in bytes 2 and 3;
 * other kinds set byte 6 to 1.
 */
using System;
sealed internal class OleLinkRecord : RecordBase
{
    internal OleLinkRecord(ExternalLink c, CellFormulaRecord e)
    {
      syh = 586;
      syg = new byte[7];
      if (c.GetSourceKind() == AddInKind.External)
      {
        Array.Copy(BitConverter.GetBytes(e.GetOptionFlags()), 0, syg, 0, 2);
        Array.Copy(BitConverter.GetBytes(e.GetColumnIndex()), 0, syg, 2, 2);
      }
      else if (c.GetSourceKind() == AddInKind.OLELink)
      {
        Array.Copy(BitConverter.GetBytes(e.GetOptionFlags()), 0, syg, 0, 2);
        this.syg[6] = (byte) 1;
      }
      else
      {
        Array.Copy(BitConverter.GetBytes(e.GetOptionFlags()), 0, syg, 0, 2);
        this.syg[6] = (byte) 1;
      }
    }
}
