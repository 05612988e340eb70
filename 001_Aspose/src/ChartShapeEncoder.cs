/*
 * Builds a two-byte payload under tag 4191 that describes a 3-D bar shape: byte 0 is 1 for
 * cylinder and cone shapes, and byte 1 is 1 for cone and pyramid shapes that run to a point, or 2
 * for those that run to the maximum. Both setters only set bytes and never clear them, so a second
 * setter call keeps the codes set by the first.
 */
using Aspose.Cells.Charts;

internal sealed class ChartShapeEncoder : TaggedBlock
{
	internal ChartShapeEncoder()
	{
		SetTag(4191);
		SetSize(2);
		Data = new byte[2];
	}

	internal void SetBar3DShapeCodes(Bar3DShapeType shapeType)
	{
		// Any other shape leaves both bytes untouched, which is zero on a fresh instance;
		// ConeToMax, for example, gives {1, 2}.
		switch (shapeType)
		{
		case Bar3DShapeType.Cylinder:
			Data[0] = 1;
			break;
		case Bar3DShapeType.ConeToPoint:
			Data[0] = 1;
			Data[1] = 1;
			break;
		case Bar3DShapeType.ConeToMax:
			Data[0] = 1;
			Data[1] = 2;
			break;
		case Bar3DShapeType.PyramidToPoint:
			Data[1] = 1;
			break;
		case Bar3DShapeType.PyramidToMax:
			Data[1] = 2;
			break;
		}
	}

	/// <summary>
	/// Cone and pyramid chart types all get byte 1 = 1, never 2, and types outside the three groups
	/// leave Data unchanged.
	/// </summary>
	internal void SetChartTypeCodes(ChartType chartType)
	{
		switch (chartType)
		{
		case ChartType.Cylinder:
		case ChartType.CylinderStacked:
		case ChartType.Cylinder100PercentStacked:
		case ChartType.CylindricalBar:
		case ChartType.CylindricalBarStacked:
		case ChartType.CylindricalBar100PercentStacked:
		case ChartType.CylindricalColumn3D:
			Data[0] = 1;
			break;
		case ChartType.Cone:
		case ChartType.ConeStacked:
		case ChartType.Cone100PercentStacked:
		case ChartType.ConicalBar:
		case ChartType.ConicalBarStacked:
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.ConicalColumn3D:
			Data[0] = 1;
			Data[1] = 1;
			break;
		case ChartType.Pyramid:
		case ChartType.PyramidStacked:
		case ChartType.Pyramid100PercentStacked:
		case ChartType.PyramidBar:
		case ChartType.PyramidBarStacked:
		case ChartType.PyramidBar100PercentStacked:
		case ChartType.PyramidColumn3D:
			Data[1] = 1;
			break;
		}
	}
}
