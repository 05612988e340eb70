/*
 * Writes legacy write-protection with identifier 548: a read-only flag at byte 0, the 2-byte
 * password hash at byte 2 and the user name from byte 4.
 */
using Aspose.Cells.OpenXML;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtFileSharingRecord : XlsbRecord
	{
		internal BrtFileSharingRecord(WriteProtection protection)
		{
			identifier = 548;
			string text = protection._user;
			if (text == null)
			{
				text = "Aspose";
			}
			// A null user falls back to a fixed default name. 8 covers the 4 fixed bytes plus the
			// string's 4-byte prefix.
			int num = 8 + (text.Length << 1);
			data = new byte[num];
			if (protection.RecommendReadOnly)
			{
				data[0] = 1;
			}
			Array.Copy(BitConverter.GetBytes(protection.HashPassword), 0, data, 2, 2);
			Array.Copy(BitConverter.GetBytes(text.Length), 0, data, 4, 2);
			XlsbHelper.WriteXLNullableWideString(data, 4, text);
		}
	}
}
