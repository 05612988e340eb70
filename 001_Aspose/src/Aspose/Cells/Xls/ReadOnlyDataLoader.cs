/*
 * Looks up the workbook stream in the compound file root, first as "Workbook" and then as
 * "WORKBOOK", and throws a file-format CellsException when neither exists.
 */
using Aspose.Cells.Crypto;
using Aspose.Cells.Xls;
using Aspose.Cells.Xls.Records;
using System.IO;

namespace Aspose.Cells.Xls
{
    class ReadOnlyDataLoader
    {
       

        internal void ReadWorkbookData(Aspose.Ss.FileSystem fs)
        {
			MemoryStream ms = fs.Root.GetStream("Workbook");
			if (ms == null)
				ms = fs.Root.GetStream("WORKBOOK"); 
			if (ms == null)
				throw new CellsException(ExceptionType.FileFormat, "Invalid BIFF8 file.");
        }


		
    }
}
