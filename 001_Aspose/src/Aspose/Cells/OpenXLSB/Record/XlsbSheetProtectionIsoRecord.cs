/*
 * Builds the sheet protection record with hashed password data (type 678). The spin count goes at
 * offset 0, then the 16 protection flags are written by SetProtectionInfo. The algorithm data
 * starts at the offset it returns.
 */
using Aspose.Cells.Encryption;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSheetProtectionIsoRecord : XlsbRecord
    {
        internal XlsbSheetProtectionIsoRecord(Protection protection)
        {
			identifier = 678;
			EncrypterInfo algorithmInfo = protection.AlgorithmInfo;
			int size = 68;
			size += XlsbWorkBookProtectionIsoRecord.GetSizeOf(algorithmInfo);
			data = new byte[size];
			Array.Copy(BitConverter.GetBytes(algorithmInfo.SpintCount), 0, data, 0, 4);
			// Passing 2 places the flag slots at 4 through 64 and returns 68, matching the base
			// size.
			int offset = XlsbSheetProtectionRecord.SetProtectionInfo(protection, data, 2);
			XlsbWorkBookProtectionIsoRecord.Write(algorithmInfo, data, offset);
        }
    }
}
