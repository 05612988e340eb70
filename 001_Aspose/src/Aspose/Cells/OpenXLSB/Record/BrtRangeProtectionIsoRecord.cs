/*
 * Writes an ISO-hash protected range with identifier 680. It holds the spin count, the area list,
 * the name and 4 zero bytes, followed by the algorithm data.
 */
using Aspose.Cells.Encryption;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtRangeProtectionIsoRecord : XlsbRecord
	{
		internal BrtRangeProtectionIsoRecord(ProtectedRange range)
		{
			identifier = 680;
			EncrypterInfo algorithmInfo = range.AlgorithmInfo;
			// 8 is the spin count plus the 4-byte area count; each area takes 16 bytes.
			int num = 8 + range.m_Areas.Count * 16;
			num += XlsbWorkBookProtectionIsoRecord.GetSizeOf(algorithmInfo);
			num += 4 + range.Name.Length * 2;
			num += 4;
			data = new byte[num];
			int pos = 0;
			Array.Copy(BitConverter.GetBytes(algorithmInfo.SpintCount), 0, data, pos, 4);
			pos += 4;
			XlsbHelper.WriteSQREFS(range.m_Areas, data, pos);
			// The area writer's return value is not used, so the cursor is advanced by hand with
			// the same 4 + 16-per-area formula used for sizing.
			pos += 4 + range.m_Areas.Count * 16;
			pos = XlsbHelper.WriteXLWideString(data, pos, range.Name);
			pos += 4;
			pos = XlsbWorkBookProtectionIsoRecord.Write(algorithmInfo, data, pos);
		}
	}
}
