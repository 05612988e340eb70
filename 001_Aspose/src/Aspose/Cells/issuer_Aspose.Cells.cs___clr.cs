/*
 * Builds a binary sort record for one sort key and the cell range it applies to; the constructor
 * sets a fixed tag. BuildSortRecord sizes Data at 42 bytes, plus one marker byte and the UTF-16
 * text when sorting by a non-empty value. It then sets the descending and icon flags and writes
 * the range, icon and text fields as BitConverter integers at fixed offsets.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    internal sealed class SortRecordBuilder : TaggedBlock
    {
        internal SortRecordBuilder()
        {
            SetTag(2175);
        }
        internal void BuildSortRecord(DataSorterKey rule, CellArea range)
        {
            int len = 42;
            byte[] bs = null;
            if (rule.Type == SortOnType.Value)
            {
                string value = rule.cdeg;
                if (!string.IsNullOrEmpty(value))
                {
                    bs = global::System.Text.Encoding.Unicode.GetBytes(value);
                    // Text adds its UTF-16 bytes plus a one-byte marker: "abc" takes 6 bytes,
                    // giving len 49.
                    len += bs.Length + 1;
                }
            }
            SetSize((short)len);
            Data = new byte[len];

            this.Data[0] = 0x7F;
            this.Data[1] = 0x08;
            if (rule.Order == SortOrder.Descending)
            {
                // Bit 0 of byte 12 marks descending order; icon sorting ORs in 0x6 below.
                this.Data[12] |= 0x1;
            }
            switch (rule.Type)
            {
                case SortOnType.Value:
                    if (bs != null)
                    {
                        // Offset 38 holds the character count, not the byte count; the marker byte
                        // 0x01 sits at 42 and the text starts at 43.
                        global::System.Array.Copy(global::System.BitConverter.GetBytes(bs.Length / 2), 0, this.Data, 38, 4);
                        this.Data[42] = 0x01;
                        global::System.Array.Copy(bs, 0, this.Data, 43, bs.Length);
                    }
                    break;
                case SortOnType.Icon:
                    this.Data[12] |= 0x6;
                    global::System.Array.Copy(global::System.BitConverter.GetBytes(AlignmentCode.leq(rule.IconSetType)), 0, this.Data, 30, 4);
                    global::System.Array.Copy(global::System.BitConverter.GetBytes(rule.IconId), 0, this.Data, 34, 4);
                    break;
            }
            // The range fills offsets 14 to 29 as four 4-byte values: start row, end row, start
            // column, end column.
            global::System.Array.Copy(global::System.BitConverter.GetBytes(range.StartRow), 0, this.Data, 14, 4);
            global::System.Array.Copy(global::System.BitConverter.GetBytes(range.EndRow), 0, this.Data, 18, 4);
            global::System.Array.Copy(global::System.BitConverter.GetBytes(range.StartColumn), 0, this.Data, 22, 4);
            global::System.Array.Copy(global::System.BitConverter.GetBytes(range.EndColumn), 0, this.Data, 26, 4);

        }
    }
}
