/*
 * Empty class with only a public parameterless constructor; it holds no state.
 */
using Aspose.Cells;

namespace Aspose.Cells
{
	///<exclude/>
	internal sealed class RichValuePlaceholder
	{
		public RichValuePlaceholder() { }
	}
}
