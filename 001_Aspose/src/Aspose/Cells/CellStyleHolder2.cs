/*
 * Holds a border type and a CellColor2 created with false.
 */
namespace Aspose.Cells
{
	internal sealed class CellStyleHolder2
	{
		internal Aspose.Cells.CellBorderType borderType;

		internal Aspose.Cells.CellColor2 styleData = new CellColor2(false);

		public CellStyleHolder2()
		{
		}
	}
}
