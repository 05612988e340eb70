/*
 * Writes workbook write-protection with an ISO hash, identifier 676. The fields are spin count, a
 * read-only recommendation byte, user name, hash, salt and algorithm name. The size pass and the
 * write pass follow the same order.
 */
using Aspose.Cells.Encryption;
using Aspose.Cells.OpenXML;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtFileSharingIsoRecord : XlsbRecord
	{
		internal BrtFileSharingIsoRecord(WriteProtection protection)
		{
			identifier = 676;
			string text = protection._user;
			// A null user is replaced with a fixed default name, so the record always carries one.
			if (text == null)
			{
				text = "Aspose";
			}
			// 10 is a 4-byte spin count, a 2-byte flag and the user's 4-byte prefix; text.Length
			// << 1 gives 2 bytes per character.
			int num = 10 + (text.Length << 1);
			EncrypterInfo algorithmInfo = protection.AlgorithmInfo;
			num += 4 + algorithmInfo.HashValue.Length;
			num += 4 + algorithmInfo.SaltValue.Length;
			num += 4 + (algorithmInfo.AlgorithmName.Length << 1);
			data = new byte[num];
			int num2 = 0;
			Array.Copy(BitConverter.GetBytes(algorithmInfo.SpintCount), 0, data, num2, 4);
			num2 += 4;
			if (protection.RecommendReadOnly)
			{
				data[num2] = 1;
			}
			num2 += 2;
			num2 = XlsbHelper.WriteXLNullableWideString(data, num2, text);
			// Hash and salt are each a 4-byte byte count followed by the raw bytes, so a 64-byte
			// hash takes 68 bytes. The strings, in contrast, are sized by characters.
			Array.Copy(BitConverter.GetBytes(algorithmInfo.HashValue.Length), 0, data, num2, 4);
			num2 += 4;
			Array.Copy(algorithmInfo.HashValue, 0, data, num2, algorithmInfo.HashValue.Length);
			num2 += algorithmInfo.HashValue.Length;
			Array.Copy(BitConverter.GetBytes(algorithmInfo.SaltValue.Length), 0, data, num2, 4);
			num2 += 4;
			Array.Copy(algorithmInfo.SaltValue, 0, data, num2, algorithmInfo.SaltValue.Length);
			num2 += algorithmInfo.SaltValue.Length;
			num2 = XlsbHelper.WriteXLNullableWideString(data, num2, algorithmInfo.AlgorithmName);
		}
	}
}
