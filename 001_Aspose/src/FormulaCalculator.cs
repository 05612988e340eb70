/*
 * Turns formula text into record bytes and reads fields from existing record bytes. The formula is
 * parsed from its first character, or from the second when it starts with '='. The node tree then
 * goes to WorksheetRecordWriter.BuildRecord with the sheet index, cell position and combined build
 * flags. Any exception on that path is rethrown as a Formula CellsException carrying the original
 * message and the formula text. The two byte readers pick the XLSB layout or the other one from
 * the worksheets' load settings.
 */
using System;
using Aspose.Cells;

internal sealed class FormulaCalculator
{
	internal FormulaCalculator(WorksheetCollection worksheets)
	{
		this.worksheets = worksheets;
		this.parser = new FormulaParser7(this.worksheets);
		this.calculator = new WorksheetRecordWriter(this.worksheets);
	}

	internal byte[] CalculateFormulaBytes(int sheetIndex, string formula, int row, int column, ParseOptions options, ValueKind6 valueKind, bool buildFlag1, bool recordFlag, bool buildFlag2)
	{
		byte[] result;
		try
		{
			FormulaNode2 filledSVM = this.ParseFormula(formula);
			result = this.calculator.BuildRecord(filledSVM, this.worksheets, sheetIndex, row, column, WorksheetRecordWriter.BuildFlags(buildFlag1, buildFlag2, false), valueKind, options, recordFlag);
		}
		catch (Exception ex)
		{
			throw new CellsException(ExceptionType.Formula, ex.Message + StringTable.GetString(-301352431) + formula + StringTable.GetString(-301449723));
		}
		return result;
	}

	internal FormulaNode2 ParseFormula(string formula)
	{
		int num = 1;
		// An empty formula fails here on formula[0], and CalculateFormulaBytes wraps that like any
		// other error.
		if (formula[0] != '=')
		{
			num = 0;
		}
		return this.parser.Parse(formula, num);
	}

	internal bool MatchesRecordType(byte recordType, byte[] data)
	{
		bool result;
		if (this.worksheets.GetLoadSettings().IsXlsb())
		{
			result = (BitConverter.ToInt32(data, 0) == 7 && data[4] == recordType);
		}
		else
		{
			result = (data[0] == 5 && data[2] == recordType);
		}
		return result;
	}

	internal void ReadRecordHeader(byte[] data, out int row, out int column)
	{
		if (this.worksheets.GetLoadSettings().IsXlsb())
		{
			row = BitConverter.ToInt32(data, 5);
			column = BitWriter2.ReadUInt16(data, 9);
		}
		else
		{
			// In the non-XLSB layout the row is 16 bits at offset 3 and the column a single byte,
			// so columns stay within 0 to 255.
			row = BitConverter.ToUInt16(data, 3);
			column = data[5];
		}
	}

	[FieldFlag]
	private WorksheetCollection worksheets;

	internal WorksheetRecordWriter calculator;

	private FormulaParser7 parser;
}
