/*
 * Serializes one revision entry for a defined name into a byte array in a single pass. Init first
 * sums the exact size, then writes a shared prefix through RevisionRRD, then fills the current and
 * the old values of the name in two mirrored halves. Each string costs 4 bytes plus 2 per
 * character, as both GetStringLength and the write steps compute, so the sizing and the writing
 * must stay in step or the writes overrun the array or leave a gap.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRDefNameRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Workbook workbook;
        [Internal.Porting.CXXRawPointerMember]
        private RevisionDefinedName rdn;

        internal XlsbBrtRRDefNameRecord(RevisionDefinedName rdn, Workbook workbook)
        {
            this.workbook = workbook;
            this.rdn = rdn;
            Init();
            this.identifier = 415;
        }

        private void Init()
        {
            // Size example: a name "Ab", both formulas null and all ten strings null gives 37 + 8
            // + 8 + 5*4 + 8 + 5*4 = 101 bytes.
            int len = 37;
            len += 4 + rdn._Name.Length * 2;
            // A missing formula still takes 8 bytes; the write pass skips the same 8, leaving them
            // zero.
            if (rdn.BinaryFormula == null)
            {
                len += 8;
            }
            else
            {
                len += rdn.BinaryFormula.Length;
            }

            len += GetStringLength(rdn.CustomMenu);
            len += GetStringLength(rdn.Description);
            len += GetStringLength(rdn.Help);
            len += GetStringLength(rdn.StatusBar);
            len += GetStringLength(rdn.Comment);
            if (rdn.OldBinaryFormula == null)
            {
                len += 8;
            }
            else
            {
                len += rdn.OldBinaryFormula.Length;
            }

            len += GetStringLength(rdn.OldCustomMenu);
            len += GetStringLength(rdn.OldDescription);
            len += GetStringLength(rdn.OldHelp);
            len += GetStringLength(rdn.OldStatusBar);
            len += GetStringLength(rdn.OldComment);

            this.data = new byte[len];

            RevisionRRD why = new RevisionRRD(rdn);
            // The count returned by Write is used as the offset where this record's own fields
            // begin.
            int current = why.Write(this.data);

            Array.Copy(BitConverter.GetBytes(rdn.LocalTabId), 0, this.data, current, 2);
            current += 2;

            // Low byte: 0x1 for a custom view, 0x2 for a built-in name.
            int flag = 0;
            if (rdn.IsCustomView) flag |= 0x1;
            if (rdn.IsButiltIn) flag |= 0x02;

            this.data[current] = (byte)flag;
            current++;

            // A constant byte, after which current advances by 2 so the following byte stays zero.
            this.data[current] = 9;

            current += 2;

            // Packs the current options: 0x2 for a function, the group id shifted left by 2 and
            // cut to a byte by the cast, and the shortcut key in the high byte. Example: function,
            // group 3, key 1 gives 2 | 12 | 0x100 = 0x10E. Bit 0x1 is added below when any of the
            // five text fields is non-empty.
            flag = 0;
            if (rdn.IsFunction) flag |= 2;
            flag |= (byte)(rdn.FunctionGroupId << 2);
            flag |= rdn.ShortcutKey << 8;

            // flag2 bits: 0x1 hidden, 0x2 custom menu, 0x4 description, 0x8 help, 0x10 status bar,
            // 0x20 comment, each set only for a non-null, non-empty string.
            int flag2 = 0;
            if (rdn.IsHidden) flag2 |= 1;
            if (!String.IsNullOrEmpty(rdn.CustomMenu))
            {
                flag2 |= 0x2;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.Description))
            {
                flag2 |= 0x4;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.Help))
            {
                flag2 |= 0x8;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.StatusBar))
            {
                flag2 |= 0x10;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.Comment))
            {
                flag2 |= 0x20;
                flag |= 0x1;
            }

            // Only the low two bytes of each int are copied, so shortcut key bits beyond the first
            // eight are lost.
            Array.Copy(BitConverter.GetBytes(flag), 0, this.data, current, 2);
            current += 2;
            Array.Copy(BitConverter.GetBytes(flag2), 0, this.data, current, 2);
            current += 2;
            // Two more bytes are skipped and stay zero before the old values.
            current += 2;
            // The old values are packed with the same bit layout as the current ones above.
            flag = 0;
            if (rdn.IsOldFunction) flag |= 2;
            flag |= (byte)(rdn.OldFunctionGroupId << 2);
            flag |= rdn.OldShortcutKey << 8;
            flag2 = 0;
            if (rdn.IsOldHidden) flag2 |= 1;
            if (!String.IsNullOrEmpty(rdn.OldCustomMenu))
            {
                flag2 |= 0x2;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.OldDescription))
            {
                flag2 |= 0x4;
                flag |= 0x1;
            }

            if (rdn.OldHelp != null && rdn.OldHelp != "")
            {
                flag2 |= 0x8;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.OldStatusBar))
            {
                flag2 |= 0x10;
                flag |= 0x1;
            }

            if (!String.IsNullOrEmpty(rdn.OldComment))
            {
                flag2 |= 0x20;
                flag |= 0x1;
            }

            Array.Copy(BitConverter.GetBytes(flag), 0, this.data, current, 2);
            current += 2;
            Array.Copy(BitConverter.GetBytes(flag2), 0, this.data, current, 2);
            current += 2;
            // Each group id is stored again as a single byte, followed by three zero bytes.
            this.data[current] = rdn.FunctionGroupId;
            current += 4;
            this.data[current] = rdn.OldFunctionGroupId;
            current += 4;
            // The name is written as a wide string, and the offset advances by the same 4 bytes
            // plus 2 per character.
            XlsbHelper.WriteXLWideString(this.data, current, rdn._Name);
            current += (4 + rdn._Name.Length * 2);

            if (rdn.BinaryFormula != null)
            {
                Array.Copy(rdn.BinaryFormula, 0, this.data, current, rdn.BinaryFormula.Length);
                current += rdn.BinaryFormula.Length;
            }
            else
            {
                current += 8;
            }

            // Each nullable string advances the offset by 4 even when null, matching
            // GetStringLength.
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.CustomMenu);
            current += 4 + (rdn.CustomMenu == null ? 0 : rdn.CustomMenu.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.Description);
            current += 4 + (rdn.Description == null ? 0 : rdn.Description.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.Help);
            current += 4 + (rdn.Help == null ? 0 : rdn.Help.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.StatusBar);
            current += 4 + (rdn.StatusBar == null ? 0 : rdn.StatusBar.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.Comment);
            current += 4 + (rdn.Comment == null ? 0 : rdn.Comment.Length * 2);

            if (rdn.OldBinaryFormula != null)
            {
                Array.Copy(rdn.OldBinaryFormula, 0, this.data, current, rdn.OldBinaryFormula.Length);
                current += rdn.OldBinaryFormula.Length;
            }
            else
            {
                current += 8;
            }

            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.OldCustomMenu);
            current += 4 + (rdn.OldCustomMenu == null ? 0 : rdn.OldCustomMenu.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.OldDescription);
            current += 4 + (rdn.OldDescription == null ? 0 : rdn.OldDescription.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.OldHelp);
            current += 4 + (rdn.OldHelp == null ? 0 : rdn.OldHelp.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.OldStatusBar);
            current += 4 + (rdn.OldStatusBar == null ? 0 : rdn.OldStatusBar.Length * 2);
            XlsbHelper.WriteXLNullableWideString(this.data, current, rdn.OldComment);
            current += 4 + (rdn.OldComment == null ? 0 : rdn.OldComment.Length * 2);
        }

        /// <summary>
        /// Size of a nullable wide string: 4 bytes plus 2 per character, or 4 for null; "Help"
        /// gives 12.
        /// </summary>
        private int GetStringLength(string str)
        {
            return 4 + (str == null ? 0 : str.Length * 2);
        }
    }
}
