/*
 * Builds a 48-byte syg buffer with syh set to 476 from a PageSetup: the left, right, top, bottom,
 * header and footer margins in inches, as six 8-byte doubles at offsets 0 to 40 in BitConverter's
 * machine byte order.
 */
using System;
using System.Text;

sealed class PrintOptionsRecord : RecordBase
{
    internal PrintOptionsRecord(Aspose.Cells.PageSetup c)
    {
        syh = 476;
        syg = new byte[48];
        Array.Copy(BitConverter.GetBytes(c.LeftMarginInch), 0, syg, 0, 8);
        Array.Copy(BitConverter.GetBytes(c.RightMarginInch), 0, syg, 8, 8);
        Array.Copy(BitConverter.GetBytes(c.TopMarginInch), 0, syg, 16, 8);
        Array.Copy(BitConverter.GetBytes(c.BottomMarginInch), 0, syg, 24, 8);
        Array.Copy(BitConverter.GetBytes(c.HeaderMarginInch), 0, syg, 32, 8);
        Array.Copy(BitConverter.GetBytes(c.FooterMarginInch), 0, syg, 40, 8);
    }
}
