/*
 * Handles warnings raised while processing a workbook: a defined-name warning is resolved by
 * setting the corrected object to the error object prefixed with an underscore, and the call then
 * returns normally; every other warning type is thrown as a CellsException.
 */
using System;

namespace Aspose.Cells
{
	internal class DefaultWarningCallback : IWarningCallback
	{
		public void Warning(WarningInfo warningInfo)
		{
			switch (warningInfo.Type)
			{
			case ExceptionType.DefinedName:
				warningInfo.CorrectedObject = "_" + warningInfo.ErrorObject;
				break;
			case ExceptionType.Font:
				throw new CellsException(ExceptionType.InvalidData, warningInfo.Description);
			case ExceptionType.FileFormat:
				// File-format warnings use a fixed message instead of the warning's description.
				throw new CellsException(ExceptionType.UnsupportedStream, "Unsupported file format.");
			case ExceptionType.InvalidData:
				throw new CellsException(ExceptionType.InvalidData, warningInfo.Description);
			case ExceptionType.IO:
				throw new CellsException(ExceptionType.IO, warningInfo.Description);
			case ExceptionType.Limitation:
				throw new CellsException(ExceptionType.Limitation, warningInfo.Description);
			case ExceptionType.InvalidOperator:
				throw new CellsException(ExceptionType.InvalidOperator, warningInfo.Description);
			default:
				throw new CellsException(ExceptionType.InvalidData, warningInfo.Description);
			}
		}
	}
}
