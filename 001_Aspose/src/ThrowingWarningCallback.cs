/*
 * Turns load warnings into CellsException throws, except that DefinedName warnings are corrected
 * in place and FontSubstitution warnings are ignored.
 */
using Aspose.Cells;

internal sealed class ThrowingWarningCallback : IWarningCallback
{
	public void Warning(global::Aspose.Cells.WarningInfo info)
	{
		switch (info.Type)
		{
		case ExceptionType.DefinedName:
			// A null ErrorObject leaves just the prefix, since the null-conditional yields null
			// and concatenation treats it as empty.
			info.CorrectedObject = StringTable.GetString(-301353922) + info.ErrorObject?.ToString();
			break;
		// Font warnings, like unknown types, surface as InvalidData; FileFormat uses a fixed
		// message instead of the description.
		case ExceptionType.Font:
			throw new CellsException(ExceptionType.InvalidData, info.Description);
		case ExceptionType.FileFormat:
			throw new CellsException(ExceptionType.UnsupportedStream, StringTable.GetString(-301381275));
		case ExceptionType.InvalidData:
			throw new CellsException(ExceptionType.InvalidData, info.Description);
		case ExceptionType.IO:
			throw new CellsException(ExceptionType.IO, info.Description);
		case ExceptionType.Limitation:
			throw new CellsException(ExceptionType.Limitation, info.Description);
		case ExceptionType.InvalidOperator:
			throw new CellsException(ExceptionType.InvalidOperator, info.Description);
		case ExceptionType.FontSubstitution:
			break;
		default:
			throw new CellsException(ExceptionType.InvalidData, info.Description);
		}
	}
}
