/*
 * Declares an empty abstract base that only subclasses can construct.
 */
namespace Aspose.Cells.Cells.Importing
{
	internal abstract class AbstractRecord
	{
		protected AbstractRecord()
		{
		}
	}
}
