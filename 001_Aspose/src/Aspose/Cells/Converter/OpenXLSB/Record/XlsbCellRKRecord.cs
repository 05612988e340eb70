/*
 * Declares XlsbCellRKRecord, a class with no fields or methods.
 */
namespace Aspose.Cells.Converter.OpenXLSB.Record
{
	class XlsbCellRKRecord
	{
		}
}
