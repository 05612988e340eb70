/*
 * Writes a legacy protected range with identifier 536: a 2-byte password hash, the area list and
 * the name. The final 4 reserved bytes stay zero.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtRangeProtectionRecord : XlsbRecord
	{
		internal BrtRangeProtectionRecord(ProtectedRange range)
		{
			identifier = 536;
			int num = 6 + range.m_Areas.Count * 16;
			num += 4 + range.Name.Length * 2 + 4;
			data = new byte[num];
			int pos = 0;
			Array.Copy(BitConverter.GetBytes(range.HashPassword), 0, data, pos, 2);
			pos += 2;
			XlsbHelper.WriteSQREFS(range.m_Areas, data, pos);
			// Skips the area count and 16 bytes per area, matching the size pass. With two areas,
			// the cursor moves from 2 to 38.
			pos += 4 + range.m_Areas.Count * 16;
			pos = XlsbHelper.WriteXLWideString(data, pos, range.Name);
		}
	}
}
