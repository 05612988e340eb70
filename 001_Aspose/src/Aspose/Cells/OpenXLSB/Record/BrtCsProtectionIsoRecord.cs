/*
 * Writes chart sheet protection with an ISO hash, identifier 679. It holds the spin count and two
 * 4-byte slots that contain 1 when content or object editing is disallowed. The algorithm data
 * follows.
 */
using Aspose.Cells.Encryption;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtCsProtectionIsoRecord : XlsbRecord
	{
		internal BrtCsProtectionIsoRecord(Protection protection)
		{
			identifier = 679;
			EncrypterInfo algorithmInfo = protection._AlgorithmInfo;
			int num = 12;
			// The size is 12 fixed bytes plus whatever the shared helper's GetSizeOf reports; the
			// same helper's Write then fills the buffer from offset 12.
			num += XlsbWorkBookProtectionIsoRecord.GetSizeOf(algorithmInfo);
			data = new byte[num];
			int pos = 0;
			Array.Copy(BitConverter.GetBytes(algorithmInfo.SpintCount), 0, data, pos, 4);
			pos += 4;
			if (!protection.AllowEditingContent)
			{
				data[pos] = 1;
			}
			pos += 4;
			if (!protection.AllowEditingObject)
			{
				data[pos] = 1;
			}
			pos += 4;
			XlsbWorkBookProtectionIsoRecord.Write(algorithmInfo, data, pos);
		}
	}
}
