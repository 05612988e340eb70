/*
 * Writes one scenario with identifier 502: a 2-byte input cell count, locked and hidden flags,
 * then the name, comment and user strings.
 */
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginSctRecord : XlsbRecord
	{
		internal BrtBeginSctRecord(Scenario s)
		{
			identifier = 502;
			int num = 10;
			// Each string reserves its 4-byte prefix even when null. The size is therefore 10
			// fixed bytes plus 12 prefix bytes plus 2 per character.
			num += 4 + ((s.m_Name != null) ? (s.m_Name.Length * 2) : 0);
			num += 4 + ((s.Comment != null) ? (s.Comment.Length * 2) : 0);
			num += 4 + ((s.User != null) ? (s.User.Length * 2) : 0);
			data = new byte[num];
			int num2 = 0;
			Array.Copy(BitConverter.GetBytes(s.InputCells.Count), 0, data, num2, 2);
			num2 += 2;
			// The locked flag sits at byte 2 and the cursor jumps to 6. Hidden sits at byte 6 and
			// the strings start at offset 10.
			data[num2] = (s.IsLocked ? ((byte)1) : ((byte)0));
			num2 += 4;
			data[num2] = (s.IsHidden ? ((byte)1) : ((byte)0));
			num2 += 4;
			num2 = XlsbHelper.WriteXLWideString(data, num2, s.m_Name);
			num2 = XlsbHelper.WriteXLWideString(data, num2, s.Comment);
			num2 = XlsbHelper.WriteXLWideString(data, num2, s.User);
		}
	}
}
