/*
 * Maps the requested spreadsheet target type to the Aspose.Cells save format used to write a
 * workbook. The lookup table is rebuilt on every call, and a target type with no entry ends in an
 * exception rather than a fallback format.
 */
using System.Collections.Generic;
using Aspose.Cells;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class CellsFormatConverter : ImageConverterBase<Workbook, SaveFormat>
{
	public CellsFormatConverter(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
	{
	}

	/// <summary>
	/// The options are cast to SpreadsheetConvertOptions at each use, so any other options type
	/// throws an InvalidCastException before the lookup is reached.
	/// </summary>
	public override SaveFormat ResolveSaveFormat(Workbook context, ConvertOptions saveOptions)
	{
		// Xls and Xlt both map to Excel97To2003, so the two are written in the same binary save
		// format.
		Dictionary<SpreadsheetFileType, SaveFormat> dictionary = new Dictionary<SpreadsheetFileType, SaveFormat>
		{
			{ SpreadsheetFileType.Csv, SaveFormat.Csv },
			{ SpreadsheetFileType.Xls, SaveFormat.Excel97To2003 },
			{ SpreadsheetFileType.Xlsx, SaveFormat.Xlsx },
			{ SpreadsheetFileType.Xlsm, SaveFormat.Xlsm },
			{ SpreadsheetFileType.Xlsb, SaveFormat.Xlsb },
			{ SpreadsheetFileType.Ods, SaveFormat.Ods },
			{ SpreadsheetFileType.Xltx, SaveFormat.Xltx },
			{ SpreadsheetFileType.Xltm, SaveFormat.Xltm },
			{ SpreadsheetFileType.Tsv, SaveFormat.Tsv },
			{ SpreadsheetFileType.Xlam, SaveFormat.Xlam },
			{ SpreadsheetFileType.Fods, SaveFormat.Fods },
			{ SpreadsheetFileType.Dif, SaveFormat.Dif },
			{ SpreadsheetFileType.Sxc, SaveFormat.Sxc },
			{ SpreadsheetFileType.Xlt, SaveFormat.Excel97To2003 }
		};
        if (dictionary.ContainsKey(((SpreadsheetConvertOptions)saveOptions).Format))
        {
            return dictionary[((SpreadsheetConvertOptions)saveOptions).Format];
        }

        // Reached for any target type not listed in the table; the exception carries the requested
        // type.
        throw new FileTypeNotSupportedException(((SpreadsheetConvertOptions)saveOptions).Format);
    }
}
