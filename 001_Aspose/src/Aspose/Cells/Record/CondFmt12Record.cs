/*
 * Builds BIFF record 0x0879 for a conditional format. SetFormatConditions sizes the payload as 26
 * bytes plus 8 per cell area. It writes a header, the condition count, an id with a redraw bit,
 * the bounding range of all areas twice, and then each area via WriteCellAreaToBin.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometry;

namespace Aspose.Cells.Record
{
    internal class CondFmt12Record:BIFFRecord
    {
        internal CondFmt12Record()
        {
            Identifier = 0x0879;
        }
        internal void SetFormatConditions(FormatConditionCollection fcs, int count, int nID)
        {
            int refsCount = fcs.RangeCount;
            Length = (short)(26 + refsCount * 8);
            data = new byte[Length];
            data[0] = 0x79;
            data[1] = 0x08;
            data[2] = 0x01;
            int index = 12;
            Array.Copy(BitConverter.GetBytes((short)count), 0, data, index, 2);
            index += 2;
            // The id is shifted left one bit with the redraw flag in bit 0; for example, nID 3
            // with redraw on gives 7.
            Array.Copy(BitConverter.GetBytes((short)(nID << 1 | (fcs._isRedraw ? 0x01 : 0))), 0, data, index, 2);
            
            index += 10;

            Array.Copy(BitConverter.GetBytes((ushort)refsCount), 0, data, index, 2);
            index += 2;

            // The bounding range starts inverted so any area narrows it; with no areas the record
            // keeps rows 0xffff to 0 and columns 0xff to 0.
            int sr = 0xffff;
            int sc = 0xff;
            int er = 0;
            int ec = 0;

            byte[] buffer = data;
            for (int i = 0; i < refsCount; i++)
            {
                //Store the cells areas of this conditional format in BIFF(Ref8U)

                CellArea area = fcs.mAreas[i];

                if (area.StartRow < sr)
                {
                    sr = area.StartRow;
                }

                if (area.StartColumn < sc)
                {
                    sc = area.StartColumn;
                }

                if (area.EndRow > er)
                {
                    er = area.EndRow;
                }

                if (area.EndColumn > ec)
                {
                    ec = area.EndColumn;
                }
                index += WriteCellAreaToBin(buffer, index, area);

            }
            Array.Copy(BitConverter.GetBytes((ushort)sr), 0, data, 4, 2);
            Array.Copy(BitConverter.GetBytes((ushort)er), 0, data, 6, 2);
            Array.Copy(BitConverter.GetBytes((ushort)sc), 0, data, 8, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ec), 0, data, 10, 2);
            // The 8-byte bounding range at offset 4 is also copied to offset 16.
            Array.Copy(data, 4, data, 16, 8);
        }


        /// <summary>
        /// Writes one area as four unsigned 16-bit values, start row, end row, start column and end
        /// column, and returns the 8 bytes used so the caller can advance.
        /// </summary>
        internal static int WriteCellAreaToBin(byte[] buffer, int offset, CellArea ca)
        {
            Array.Copy(BitConverter.GetBytes((ushort)ca.StartRow), 0, buffer,        offset, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ca.EndRow), 0, buffer,        offset + 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ca.StartColumn), 0, buffer,        offset + 4, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ca.EndColumn), 0, buffer,        offset + 6, 2);
            return 8;
        }
    }
}
