/*
 * Serializes set metadata into record 374. It writes the string reference index, the order type as
 * one byte at offset 4, and the sort number count at offset 8.
 */
using System;
using System.Text;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginMdxSetRecord : XlsbRecord
    {
         public BrtBeginMdxSetRecord(MdxSetMetaRecord d)
         {
             identifier = 374;
             data = new byte[12];
             Array.Copy(BitConverter.GetBytes(d.stringRefIndex), 0, data, 0, 4);
             data[4] = (byte)d.OrderType;
             Array.Copy(BitConverter.GetBytes(d.CountOfSortNumbers), 0, data, 8, 4);
         }
    }
}
