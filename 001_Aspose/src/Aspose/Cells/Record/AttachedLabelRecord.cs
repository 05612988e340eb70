/*
 * Builds the 2-byte chart attached-label record, whose first byte is a bit set of the label parts
 * that DataLabels asks to show.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents ATTACHEDLABEL excel biff record.
	/// </summary>
	internal class AttachedLabelRecord : BIFFRecord
	{
		internal AttachedLabelRecord()
		{
			Identifier = 0x100C;
			Length = 2;

			data = new byte[Length];

		}

		/// <summary>
		/// Bits are ORed into the existing byte, so a second call keeps earlier bits. Percentage
		/// (0x02, plus 0x04 when category names also show) is set only for pie types, and bubble
		/// size (0x20) only for bubble types. Category name, and series name on area charts, share
		/// bit 0x10.
		/// </summary>
		internal void SetLabel(DataLabels labels)
		{
			if (labels.ShowValue)
				data[0] |= 0x01;
			if (labels.ShowPercentage && ChartObjUtil.IsPie(labels.Type))
			{
				data[0] |= 0x02;
				if (labels.ShowCategoryName)
					data[0] |= 0x04;
			}

			if (labels.ShowCategoryName)
			{
				data[0] |= 0x10;
			}
			if (labels.ShowSeriesName && ChartObjUtil.IsArea(labels.Chart.Type))
			{
				data[0] |= 0x10;
			}

			if (labels.ShowBubbleSize && ChartObjUtil.IsBubble(labels.Type))
			{
				data[0] |= 0x20;
			}
		}
	}
}
