/*
 * Writes pivot table UI settings with identifier 2072 as a 9-byte base plus the source data name's
 * characters.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginPivotTableUISettingsRecord : XlsbRecord
	{
		internal BrtBeginPivotTableUISettingsRecord(PivotTableUISettings settings)
		{
			identifier = 2072;
			int num = 9;
			if (settings._sourceDataName != null)
			{
				num += settings._sourceDataName.Length * 2;
			}
			data = new byte[num];
			// Bit 2 of byte 4 marks hidden relationships. The string starts at offset 5, and a
			// null name still occupies its 4-byte prefix.
			if (settings._hideRel)
			{
				data[4] = 2;
			}
			XlsbHelper.WriteXLNullableWideString(data, 5, settings._sourceDataName);
		}
	}
}
