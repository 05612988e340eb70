/*
 * Converts character widths to integers scaled by a zoom factor and back, e.g. with a zoom of 100,
 * 2.5 becomes 250; ToInnerUnit truncates toward zero.
 */
namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthModelBuilderCharBased : IColumnWidthModelBuilder
	{
		private readonly double _zoom;

		public ColumnWidthModelBuilderCharBased(double zoom)
		{
			this._zoom = zoom;
		}

		public int ToInnerUnit(double width)
		{
			return (int)(width * this._zoom);
		}

		public double ToCharacters(int innerUnit)
		{
			return innerUnit / this._zoom;
		}
	}
}
