/*
 * Derives from StyleDefaults2 and adds only a parameterless constructor.
 */
using com.aspose.cells;
namespace Aspose.Cells
{
	internal sealed class DefaultHeap : StyleDefaults2
	{
		public DefaultHeap()
		{
		}
	}
}
