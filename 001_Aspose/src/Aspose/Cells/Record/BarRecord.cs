/*
 * Builds the 6-byte bar and column chart group record. The constructor stores overlap and gap
 * width as 16-bit values, and SetBarType fills flag byte 4 from the chart type. Overlap is written
 * negated, so an overlap of 20 is stored as -20.
 */
using System;
using System.Text;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Record
{
	class BarRecord : BIFFRecord
	{
		internal BarRecord(int overlap, int gapWidth)
		{
			this.Identifier = 0x1017;
			this.Length = 6;
			this.data = new byte[6];
			// Both values are truncated to 16 bits.
			Array.Copy(BitConverter.GetBytes((short)-overlap), 0, this.data, 0, 2);
			Array.Copy(BitConverter.GetBytes((short)gapWidth), 0, this.data, 2, 2);
		}

		/// <summary>
		/// 0x01 is set for every bar-style type, 0x02 for stacking, and 0x04 is added for 100%
		/// stacking; for example 0x07 marks a 100% stacked bar. Clustered column types and any
		/// unlisted type leave the byte zero. A shadow then ORs in 0x08.
		/// </summary>
		internal void SetBarType(Charts.ChartType type, bool shadow)
		{
			switch (type)
			{
				case Charts.ChartType.ColumnStacked:
				case Charts.ChartType.Column3DStacked:
					this.data[4] = 0x02;
					break;
				case Charts.ChartType.Column100PercentStacked:
				case Charts.ChartType.Column3D100PercentStacked:
					this.data[4] = 0x06;
					break;
				case Charts.ChartType.Bar:
				case Charts.ChartType.Bar3DClustered:
					this.data[4] = 0x01;
					break;
				case Charts.ChartType.BarStacked:
				case Charts.ChartType.Bar3DStacked:
					this.data[4] = 0x03;
					break;
				case Charts.ChartType.Bar100PercentStacked:
				case Charts.ChartType.Bar3D100PercentStacked:
					this.data[4] = 0x07;
					break;
				case Charts.ChartType.CylinderStacked:
					this.data[4] = 0x02;
					break;
				case Charts.ChartType.Cylinder100PercentStacked:
					this.data[4] = 0x06;
					break;
				case Charts.ChartType.CylindricalBar:
					this.data[4] = 0x01;
					break;
				case Charts.ChartType.CylindricalBarStacked:
					this.data[4] = 0x03;
					break;
				case Charts.ChartType.CylindricalBar100PercentStacked:
					this.data[4] = 0x07;
					break;
				case Charts.ChartType.ConeStacked:
				case Charts.ChartType.PyramidStacked:
					this.data[4] = 0x02;
					break;
				case Charts.ChartType.Cone100PercentStacked:
				case Charts.ChartType.Pyramid100PercentStacked:
					this.data[4] = 0x06;
					break;
				case Charts.ChartType.ConicalBar:
				case Charts.ChartType.PyramidBar:
					this.data[4] = 0x01;
					break;
				case Charts.ChartType.ConicalBarStacked:
				case Charts.ChartType.PyramidBarStacked:
					this.data[4] = 0x03;
					break;
				case Charts.ChartType.ConicalBar100PercentStacked:
				case Charts.ChartType.PyramidBar100PercentStacked:
					this.data[4] = 0x07;
					break;
				case Charts.ChartType.Bubble:
				case Charts.ChartType.Bubble3D:
				case Charts.ChartType.Column:
				case Charts.ChartType.Column3D:
				case Charts.ChartType.Column3DClustered:
				case Charts.ChartType.Cone:
				case Charts.ChartType.ConicalColumn3D:
				case Charts.ChartType.Cylinder:
				default:
					break;
			}

			if (shadow)
			{
				this.data[4] |= 0x08;
			}
		}
	}
}
