/*
 * Builds record type 361, holding only the extern name as a length-prefixed string of 4 bytes plus
 * two per character.
 */
using Aspose.Cells.Consts;

namespace Aspose.Cells.OpenXLSB.Record
{
	class XlsbPlaceHoderNameRecord : XlsbRecord
	{
		internal XlsbPlaceHoderNameRecord(ExternName name)
		{
			identifier = 361;
			int len =  name.Name.Length;
			this.data = new byte[4 + len * 2];
			int offset = 0;
			offset = XlsbHelper.WriteXLWideString(this.data, offset, name.Name);
		}
	}
}
