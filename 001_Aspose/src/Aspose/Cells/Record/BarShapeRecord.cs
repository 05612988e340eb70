/*
 * Builds the 2-byte 3D bar shape record. SetBarShape sets the bytes from an explicit shape, and
 * Set3DInfo sets them from a chart type. Both only set bytes and never clear them, so a box shape
 * is the zeroed start, and calling both combines their values.
 */
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents the bar shape record in Excel file.
	/// </summary>
	class BarShapeRecord : BIFFRecord
	{
		internal BarShapeRecord()
		{
			this.Identifier = 0x105f;
			this.Length = 2;
			this.data = new byte[2];
		}

		internal void SetBarShape(Charts.Bar3DShapeType barShape)
		{
			switch (barShape)
			{
				case Charts.Bar3DShapeType.Box:
					break;
				case Charts.Bar3DShapeType.Cylinder:
					this.data[0] = 0x01;
					break;
				case Charts.Bar3DShapeType.ConeToPoint:
					this.data[0] = 0x01;
					this.data[1] = 0x01;
					break;
				case Charts.Bar3DShapeType.ConeToMax:
					this.data[0] = 0x01; 
					this.data[1] = 0x02;
					break;
				case Charts.Bar3DShapeType.PyramidToPoint:
					this.data[1] = 0x01;
					break;
				case Charts.Bar3DShapeType.PyramidToMax:
					this.data[1] = 0x02;
					break;
			}
		}

		/// <summary>
		/// Cylinder types set byte 0, cone types set both bytes, and pyramid types set byte 1;
		/// other types leave the bytes as they are.
		/// </summary>
		internal void Set3DInfo(Charts.ChartType type)
		{
			switch (type)
			{
				case Charts.ChartType.Cylinder:
				case Charts.ChartType.CylinderStacked:
				case Charts.ChartType.Cylinder100PercentStacked:

				case Charts.ChartType.CylindricalBar:
				case Charts.ChartType.CylindricalBarStacked:
				case Charts.ChartType.CylindricalBar100PercentStacked:
				case Charts.ChartType.CylindricalColumn3D:
					this.data[0] = 0x01;
					break;

				case Charts.ChartType.Cone:
				case Charts.ChartType.ConeStacked:
				case Charts.ChartType.Cone100PercentStacked:
				
				case Charts.ChartType.ConicalBar:
				case Charts.ChartType.ConicalBarStacked:
				case Charts.ChartType.ConicalBar100PercentStacked:

				case Charts.ChartType.ConicalColumn3D:
					this.data[0] = 0x01;
					this.data[1] = 0x01;
					break;

				case Charts.ChartType.Pyramid:
				case Charts.ChartType.PyramidStacked:
				case Charts.ChartType.Pyramid100PercentStacked:

				case Charts.ChartType.PyramidBar:
				case Charts.ChartType.PyramidBarStacked:
				case Charts.ChartType.PyramidBar100PercentStacked:

				case Charts.ChartType.PyramidColumn3D:
					this.data[1] = 0x01;
					break;
			}
		}
	}
}
