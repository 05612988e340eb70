/*
 * Builds BIFF record 0x01B0 for a conditional format: a 14-byte header with condition count, id
 * with redraw bit, bounding range of all areas and area count, followed by one 8-byte entry per
 * area.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometry;

namespace Aspose.Cells.Record
{
    internal class CondFmtRecord:BIFFRecord
    {
        internal CondFmtRecord():base()
        {
            Identifier = 0x01B0;
        }
        internal void SetFormatConditions(FormatConditionCollection fcs, int count, int nID)
        {
            int refsCount = fcs.RangeCount;
            int len = 14 + refsCount*8;
            // The payload must fit 8224 bytes, which allows at most 1026 areas, since 14 + 1026 *
            // 8 = 8222; more areas raise a CellsException of type Limitation.
            if (len <= 8224)
            {
                Length = (short) len;
            }
            else
            {
                throw new CellsException(ExceptionType.Limitation,
                                         "There are too much ranges in one conditional formatting.");
            }

            data = new byte[Length];

            int index = 0;
            Array.Copy(BitConverter.GetBytes((short) count), 0, data, index, 2);
            // nID is shifted left one bit with the redraw flag in bit 0, so nID 2 without redraw
            // gives 4.
            Array.Copy(BitConverter.GetBytes((short) (nID << 1 | (fcs._isRedraw ? 0x01 : 0))), 0, data, index + 2, 2);
            index = 12;
            Array.Copy(BitConverter.GetBytes((ushort) refsCount), 0, data, index, 2);
            index += 2;

            // The start values begin at the largest row and column so any area lowers them; with
            // no areas they stay 0xffff and 0xff while the end values stay 0.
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
        }

        /// <summary>
        /// Writes one area as four unsigned 16-bit values, start row, end row, start column and end
        /// column, returning 8 so the caller can advance its offset.
        /// </summary>
        internal static int WriteCellAreaToBin(byte[] buffer, int offset, CellArea ca)
        {
            Array.Copy(BitConverter.GetBytes((ushort)ca.StartRow), 0, buffer, offset, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ca.EndRow), 0, buffer, offset + 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ca.StartColumn), 0, buffer, offset + 4, 2);
            Array.Copy(BitConverter.GetBytes((ushort)ca.EndColumn), 0, buffer, offset + 6, 2);
            return 8;
        }
    }
}
