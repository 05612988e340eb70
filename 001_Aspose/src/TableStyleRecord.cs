/*
 * Builds a 24-byte record with tag 2192 for one table style element. The element's type code, size
 * and dataField are written as four-byte integers at offsets 12, 16 and 20.
 */
using System;
using System.Text;
using Aspose.Cells.Tables;

internal sealed class TableStyleRecord : TaggedBlock
{
    internal TableStyleRecord(TableStyleElement element)
    {
        base.SetTag(2192);
        base.SetSize(24);
        this.Data = new byte[base.GetSize()];
        // The first two bytes repeat the tag in little-endian order (144 + 8·256 = 2192), and
        // bytes 2 to 11 stay zero.
        this.Data[0] = 144;
        this.Data[1] = 8;
        int num = FormatCodeConverter.TableStyleElementToCode(element.Type);
        TableStyleElementType type = element.Type;
        // GrandTotalColumn and GrandTotalRow get the codes 7 and 2 instead of the converter's
        // result.
        if (type != TableStyleElementType.GrandTotalColumn)
        {
            if (type == TableStyleElementType.GrandTotalRow)
            {
                num = 2;
            }
        }
        else
        {
            num = 7;
        }
        Array.Copy(BitConverter.GetBytes(num), 0, this.Data, 12, 4);
        Array.Copy(BitConverter.GetBytes(element.Size), 0, this.Data, 16, 4);
        Array.Copy(BitConverter.GetBytes(element.dataField), 0, this.Data, 20, 4);
    }
}
