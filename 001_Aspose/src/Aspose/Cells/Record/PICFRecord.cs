using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Xls;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.Record
{
    internal class PICFRecord : BIFFRecord
    {
        internal PICFRecord(PicFormatOption picf)
        {
            // Layout of the 14 bytes: fill type at byte 0, image type at 2, option at 4 and an
            // 8-byte scale at 6.
            Identifier = 0x103C;
            Length = 14;
            data = new byte[Length];
            // A type not listed leaves byte 0 as zero.
            switch (picf.Type)
            {
                case FillPictureType.Stretch:
                    data[0] = 0x01;
                    break;
                case FillPictureType.Stack:
                    data[0] = 0x02;
                    break;
                case FillPictureType.StackAndScale:
                    data[0] = 0x03;
                    break;
            }
            Array.Copy(BitConverter.GetBytes(picf.ImageType), 0, data, 2, 2);
            Array.Copy(BitConverter.GetBytes(picf.Option), 0, data, 4, 2);
            Array.Copy(BitConverter.GetBytes(picf.Scale), 0, data, 6, 8);
        }
    }

	/// <summary>
	/// Represents SHTPROPS excel biff record.
	/// </summary>
	internal class ShtpRopsRecord : BIFFRecord
	{
		internal long StartPosition = 0;

		internal ShtpRopsRecord(Chart chart)
		{
			Identifier = 0x1044;
			Length = 4;
			data = new byte[4];
			int shtprops = chart.Shtprops;
			// Bits 0x0018 are added whenever the plot area is not both auto-positioned and
			// auto-sized. More than one chart group adds 0x0001.
			bool hasLayout = !(chart.PlotArea.IsAutoPos && chart.PlotArea.IsAutoSize);
			if (hasLayout)
				shtprops |= 0x0018;
			if (chart.chartGroups.Count > 1)
			{
				shtprops |= 0x0001;
			}
			Array.Copy(BitConverter.GetBytes((ushort)shtprops), 0, data, 0, 2);
			// The flags are written back to the chart, truncated to a byte, so bits set here are
			// kept by later writes.
			chart.Shtprops = (byte)shtprops;
			//	The empty cell mode used for the chart.
			//Value						Meaning
			//0						Display as a gap in the plotted area.
			//1						Display as a zero value.
			//2						Display as the value interpolated from adjacent non-empty cells.
			switch (chart.PlotEmptyCellsType)
			{
				case PlotEmptyCellsType.Zero:
					data[2] = 0x1;
					break;
				case PlotEmptyCellsType.Interpolated:
					data[2] = 0x2;
					break;
			}

		}

		/// <summary>
		/// Rebuilds the same 4 bytes as the constructor from the chart's current state. It starts
		/// from chart.Shtprops, so flags only ever accumulate.
		/// </summary>
		internal void WriteAgain(Chart chart)
		{
			data = new byte[4];
			int shtprops = chart.Shtprops;
			bool hasLayout = !(chart.PlotArea.IsAutoPos && chart.PlotArea.IsAutoSize);
			if (hasLayout)
				shtprops |= 0x0018;
			if (chart.chartGroups.Count > 1)
			{
				shtprops |= 0x0001;
			}
			Array.Copy(BitConverter.GetBytes((ushort)shtprops), 0, data, 0, 2);
			chart.Shtprops = (byte)shtprops;
			//	The empty cell mode used for the chart.
			//Value						Meaning
			//0						Display as a gap in the plotted area.
			//1						Display as a zero value.
			//2						Display as the value interpolated from adjacent non-empty cells.
			switch (chart.PlotEmptyCellsType)
			{
				case PlotEmptyCellsType.Zero:
					data[2] = 0x1;
					break;
				case PlotEmptyCellsType.Interpolated:
					data[2] = 0x2;
					break;
			}
		}


	}
}
