/*
 * Serializes a defined name into record type 39 in two passes that must agree. SetName first adds
 * up the payload length field by field, then writes the same fields in the same order. The layout
 * is 4 flag bytes, 1 shortcut byte, a 4-byte sheet index, the name text, the binary formula and
 * the comment. Only procedure names that are not macros add four more strings after that.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbNameRecord : XlsbRecord
    {
        internal XlsbNameRecord()
        {
			this.identifier = 39;
		}

		internal void SetName(Name name)
		{
			// The 9 bytes cover the fixed fields. For example, text "Ab" with no formula, no
			// comment and no procedure gives 9 + 8 + 8 + 4 = 29 bytes.
			int len = 9;
			string txt = name.Text;
			if(txt != null)
			{
				len += txt.Length * 2 + 4;
			}
			else
			{
				len += 4;
			}
			byte[] formula = name.BinaryFormula;
			byte[] refersToData = null;
			if(formula != null)
			{
				refersToData = new byte[formula.Length];
				if(refersToData != null)
				{
					Array.Copy(formula, 0, refersToData, 0, formula.Length);
					len += refersToData.Length;
				}
			}
			else
			{
				// Without a formula, an 8-byte block is reserved and later skipped, so it stays
				// zero.
				len += 8;
			}
			if(name.Comment != null)
			{
				len += name.Comment.Length * 2 + 4;
			}
			else
			{
				len += 4;
			}
			// This condition must match the one in the write phase; otherwise the buffer size and
			// the written bytes diverge.
			if(name.IsProc && !name.IsMacro)
			{
				if(name.CustMenu != null)
				{
					len += name.CustMenu.Length * 2 + 4;
				}
				else
				{
					len += 4;
				}
				if(name.Desc != null)
				{
					len += name.Desc.Length * 2 + 4;
				}
				else
				{
					len += 4;
				}
				if(name.HelpToptic != null)
				{
					len += name.HelpToptic.Length * 2 + 4;
				}
				else
				{
					len += 4;
				}
				if(name.StatusText != null)
				{
					len += name.StatusText.Length * 2 + 4;
				}
				else
				{
					len += 4;
				}
			}
			this.data = new byte[len];
			Array.Copy(BitConverter.GetBytes((int)name.Grbit), 0, this.data, 0, 4);
			this.data[4] = name.KeyShort;
			// The stored sheet index is one less than SheetIndex, so a SheetIndex of 0 is written
			// as -1.
			Array.Copy(BitConverter.GetBytes(name.SheetIndex - 1), 0, this.data, 5, 4);
			int offset = 9;
			offset = XlsbHelper.WriteXLWideString(this.data, offset, txt);
			if(refersToData != null)
			{
				Array.Copy(refersToData, 0, this.data, offset, refersToData.Length);
				offset += refersToData.Length;
			}
			else
			{
				offset += 8;
			}
			offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, name.Comment);
			if(name.IsProc && !name.IsMacro)
			{
				offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, name.CustMenu);
				offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, name.Desc);
				offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, name.HelpToptic);
				offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, name.StatusText);
			}
		}
    }
}
