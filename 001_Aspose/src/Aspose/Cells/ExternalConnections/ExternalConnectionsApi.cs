/*
 * Enums for external connection settings: character set, connection property kind, text field data
 * type and text qualifier.
 */
namespace Aspose.Cells.ExternalConnections
{
	internal enum CharacterSetType
	{
		Macintosh,
		Windows,
		MSDOS
	}
	internal enum ExtConnPrType
	{
		OledbPr15,
		DataTablePr15,
		TextPr15,
		RangePr15
	}
	/// <summary>
	/// Although declared out of numeric order, the members still cover 0 to 9 with exactly one
	/// member each, e.g. General 0, Text 1, MDY 2 and EMD 9.
	/// </summary>
	internal enum TextFieldDataType
	{
		DMY = 3, DYM = 6, EMD = 9,
		General = 0, MDY = 2,
		MYD = 5, Skip = 8, Text = 1,
		YDM = 7, YMD = 4
	}
	internal enum TextQualifierType
	{
		DoubleQuote,
		SingleQuote,
		None
	}
}
