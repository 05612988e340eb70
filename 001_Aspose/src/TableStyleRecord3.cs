/*
 * Builds a 12-byte record of type 512 for one table style element: the element type code, then the
 * size, then DxfId, each written as 4 BitConverter bytes in the machine's byte order.
 */
using System;
using Aspose.Cells.Tables;

internal sealed class TableStyleRecord3 : RecordBase
{
    internal TableStyleRecord3(TableStyleElement tableStyleElement)
    {
        this.RecordType = 512;
        this.Data = new byte[12];
        // Grand total rows and columns are written with the TotalRow and LastColumn codes.
        if (tableStyleElement.Type == TableStyleElementType.GrandTotalRow)
        {
            Array.Copy(BitConverter.GetBytes(FormatCodeConverter.TableStyleElementToCode(TableStyleElementType.TotalRow)), 0, this.Data, 0, 4);
        }
        else if (tableStyleElement.Type == TableStyleElementType.GrandTotalColumn)
        {
            Array.Copy(BitConverter.GetBytes(FormatCodeConverter.TableStyleElementToCode(TableStyleElementType.LastColumn)), 0, this.Data, 0, 4);
        }
        else
        {
            Array.Copy(BitConverter.GetBytes(FormatCodeConverter.TableStyleElementToCode(tableStyleElement.Type)), 0, this.Data, 0, 4);
        }

        Array.Copy(BitConverter.GetBytes(tableStyleElement.Size), 0, this.Data, 4, 4);
        Array.Copy(BitConverter.GetBytes(tableStyleElement.DxfId), 0, this.Data, 8, 4);
    }
}
