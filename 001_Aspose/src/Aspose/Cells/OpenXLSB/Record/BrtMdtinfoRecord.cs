/*
 * Writes a metadata type definition with identifier 335: 4-byte option, 4-byte minimum supported
 * version, then the name. 12 covers the two integers and the name's prefix.
 */
using Aspose.Cells.Metas;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtMdtinfoRecord : XlsbRecord
	{
		public BrtMdtinfoRecord(MetaTypeDefinition d)
		{
			identifier = 335;
			int num = 12 + d.Name.Length * 2;
			data = new byte[num];
			int pos = 0;
			Array.Copy(BitConverter.GetBytes(d.option), 0, data, pos, 4);
			pos += 4;
			Array.Copy(BitConverter.GetBytes(d.minSupportedVersion), 0, data, pos, 4);
			pos += 4;
			XlsbHelper.WriteXLWideString(data, pos, d.Name);
		}
	}
}
