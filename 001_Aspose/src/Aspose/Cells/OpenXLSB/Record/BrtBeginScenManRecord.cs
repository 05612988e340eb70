/*
 * Writes the scenario manager record with identifier 500: 2-byte current and shown values, then
 * the range list from offset 4.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginScenManRecord : XlsbRecord
	{
		internal BrtBeginScenManRecord(ScenarioCollection s)
		{
			identifier = 500;
			// 8 is the 4 header bytes plus a 4-byte range count. Each range takes 16 bytes, and a
			// null list counts as none.
			int num = 8 + ((s.Sqref == null) ? 0 : (s.Sqref.Count * 16));
			data = new byte[num];
			Array.Copy(BitConverter.GetBytes(s.Current), 0, data, 0, 2);
			Array.Copy(BitConverter.GetBytes(s.Show), 0, data, 2, 2);
			int offset = 4;
			XlsbHelper.WriteSQREFS(s.Sqref, data, offset);
		}
	}
}
