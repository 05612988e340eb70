/*
 * Writes the sheet protection record (type 535): a 2-byte password hash followed by 16 option
 * slots of 4 bytes each. SetProtectionInfo is shared so that the hashed-password variant can reuse
 * the same flag layout at a shifted offset.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSheetProtectionRecord : XlsbRecord
    {
        internal XlsbSheetProtectionRecord(Protection protection)
        {
			identifier = 535;
			data = new byte[66];
			// Only the first two bytes of the hash are copied into the 66-byte buffer.
			Array.Copy(BitConverter.GetBytes(protection.XlsHashPassword), 0, data, 0, 2);
            SetProtectionInfo(protection, data, 0);
        }

        /// <summary>
        /// Sets the first byte of each 4-byte slot, starting at 2 + additional. A slot is left
        /// untouched when its option is off, so the buffer must start zeroed. Returns 66 +
        /// additional, the end of the 16 slots; with additional 0 the slots run from 2 to 62 and it
        /// returns 66.
        /// </summary>
        internal static int SetProtectionInfo(Protection protection, byte[] data, int additional)
        {
            // This slot is inverted: it is set when editing content is not allowed, while every
            // other slot is set when its option is allowed.
            if (!protection.AllowEditingContent)
            {
                data[2 + additional] = 0x01;
            }
            if (protection.AllowEditingObject)
            {
                data[6 + additional] = 0x01;
            }
            if (protection.AllowEditingScenario)
            {
                data[10 + additional] = 0x01;
            }
            if (protection.AllowFormattingCell)
            {
                data[14 + additional] = 0x01;
            }
            if (protection.AllowFormattingColumn)
            {
                data[18 + additional] = 0x01;
            }
            if (protection.AllowFormattingRow)
            {
                data[22 + additional] = 0x01;
            }
            if (protection.AllowInsertingColumn)
            {
                data[26 + additional] = 0x01;
            }
            if (protection.AllowInsertingRow)
            {
                data[30 + additional] = 0x01;
            }
            if (protection.AllowInsertingHyperlink)
            {
                data[34 + additional] = 0x01;
            }
            if (protection.AllowDeletingColumn)
            {
                data[38 + additional] = 0x01;
            }
            if (protection.AllowDeletingRow)
            {
                data[42 + additional] = 0x01;
            }
            if (protection.AllowSelectingLockedCell)
            {
                data[46 + additional] = 0x01;
            }
            if (protection.AllowSorting)
            {
                data[50 + additional] = 0x01;
            }
            if (protection.AllowFiltering)
            {
                data[54 + additional] = 0x01;
            }
            if (protection.AllowUsingPivotTable)
            {
                data[58 + additional] = 0x01;
            }
            if (protection.AllowSelectingUnlockedCell)
            {
                data[62 + additional] = 0x01;
            }
            return 66 + additional;
        }
    }
}
