/*
 * Writes a 5-byte member unique name index record with identifier 58: the 4-byte index, then byte
 * 4 set to 1 when IsSet holds.
 */
using Aspose.Cells.Metas;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtMdxMbrIstrRecord : XlsbRecord
	{
		public BrtMdxMbrIstrRecord(MemberUniqueNameIndex d)
		{
			identifier = 58;
			int num = 5;
			data = new byte[num];
			Array.Copy(BitConverter.GetBytes(d.Index), 0, data, 0, 4);
			if (d.IsSet)
			{
				data[4] = 1;
			}
		}
	}
}
