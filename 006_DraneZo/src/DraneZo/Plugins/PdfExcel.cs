/*
 * Converts PDF inputs into spreadsheet files or streams. Process accepts only PdfToExcelOptions
 * and passes them to ConvertDocuments. That method builds one ExcelSaveOptions for the whole run
 * and appends the format's extension to file output paths. It then loads each input as a Document,
 * exports it to the output at the same index and collects one result per converted input. Because
 * Inputs and Outputs are paired by index, Outputs needs at least as many entries as Inputs.
 */
using System;
using System.IO;

namespace DraneZo.Plugins;

public sealed class PdfExcel : IPlugin, IDisposable
{
	public ResultContainer Process(IPluginOptions options)
	{
		if (options == null)
		{
			throw new ArgumentException("Please, provide options for plugin.", "options");
		}
		PdfToExcelOptions pdfToExcelOptions = options as PdfToExcelOptions;
		if (pdfToExcelOptions == null)
		{
			throw new InvalidOperationException("Options are not PdfToExcelOptions.");
		}
		return ConvertDocuments(pdfToExcelOptions);
	}

	public void Dispose()
	{
	}

	private ResultContainer ConvertDocuments(PdfToExcelOptions options)
	{
		ResultContainer resultContainer = new ResultContainer();
		ExcelSaveOptions excelSaveOptions = new ExcelSaveOptions
		{
			MinimizeTheNumberOfWorksheets = options.MinimizeTheNumberOfWorksheets,
			InsertBlankColumnAtFirst = options.InsertBlankColumnAtFirst
		};
		// The format is matched by member name: options.Format's name is parsed into
		// ExcelSaveOptions.ExcelFormat, and Enum.Parse throws ArgumentException if no member has
		// that name.
		excelSaveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), options.Format.ToString());
		// Every input stream is obtained before any conversion runs; the array is not read again
		// afterwards. Streams for file inputs are released at once, since those files are opened
		// again by path.
		Stream[] array = new Stream[options.Inputs.Count];
		for (int i = 0; i < options.Inputs.Count; i++)
		{
			array[i] = options.GetInputStream(i);
			if (options.Inputs[i].DataType == DataType.File)
			{
				array[i]?.Dispose();
			}
		}
		string excelExtensionForSaveFormat = GetExcelExtension(options.Format);
		for (int j = 0; j < options.Inputs.Count; j++)
		{
			if (options.Outputs[j].DataType == DataType.File)
			{
				FileDataSource fileDataSource = (FileDataSource)options.Outputs[j];
				// A path that does not end with a dot and the extension gets them appended, so
				// "report" with xlsx becomes "report.xlsx".
				if (!fileDataSource.Path.EndsWith("." + excelExtensionForSaveFormat, StringComparison.Ordinal))
				{
					string path = fileDataSource.Path + "." + excelExtensionForSaveFormat;
					options.Outputs[j] = new FileDataSource(path);
				}
			}
		}
		// An input whose DataType is neither File nor Stream leaves document null and is skipped,
		// so ResultCollection can hold fewer entries than Inputs.
		for (int k = 0; k < options.Inputs.Count; k++)
		{
			IDataSource dataSource = options.Inputs[k];
			Document document = null;
			switch (dataSource.DataType)
			{
			case DataType.File:
				document = new Document((dataSource as FileDataSource).Path);
				break;
			case DataType.Stream:
				document = new Document((dataSource as StreamDataSource).Data);
				break;
			}
			if (document == null)
			{
				continue;
			}
			using (document)
			{
				document.SetFlags(DocumentFlags.ExcelConversion);
				// For a file output, this stream is also held by ownedStream and closed when the
				// document block ends; for a stream output, ownedStream is null and nothing is
				// closed.
				Stream stream = options.GetOutputStream(k);
				using Stream ownedStream = options.Outputs[k].DataType == DataType.Stream ? null : stream;
				ExcelExporter.Export(document, stream, excelSaveOptions);
				IOperationResult iOperationResult = null;
				switch (options.Outputs[k].DataType)
				{
				case DataType.File:
					iOperationResult = new FileResult((options.Outputs[k] as FileDataSource).Path);
					break;
				case DataType.Stream:
					// The caller's output stream is left open, so the StreamResult holds a
					// usable stream.
					iOperationResult = new StreamResult(stream);
					break;
				}
				resultContainer.ResultCollection.Add(iOperationResult);
			}
		}
		return resultContainer;
	}

	/// <summary>
	/// Any value outside the named cases falls to the default and gives "xlsx"; XMLSpreadSheet2003
	/// maps to "xls".
	/// </summary>
	private string GetExcelExtension(PdfToExcelOptions.ExcelFormat format)
	{
		switch (format)
		{
		default:
			return "xlsx";
		case PdfToExcelOptions.ExcelFormat.XMLSpreadSheet2003:
			return "xls";
		case PdfToExcelOptions.ExcelFormat.CSV:
			return "csv";
		case PdfToExcelOptions.ExcelFormat.XLSM:
			return "xlsm";
		case PdfToExcelOptions.ExcelFormat.ODS:
			return "ods";
		case PdfToExcelOptions.ExcelFormat.XLSX:
			return "xlsx";
		}
	}
}
