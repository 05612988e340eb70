/*
 * Exports a fixed set of metadata properties to a file path or a stream in a chosen format. Each
 * Export call builds a new exporter for the format and hands the path or stream to its
 * LoadFromPath or LoadFrom. The two-argument overloads pass null options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;

namespace GalnoRas.Metadata.Export
{
	public class ExportManager
	{
		readonly IEnumerable<MetadataProperty> properties;

		public ExportManager(IEnumerable<MetadataProperty> properties)
		{
			this.properties = properties;
		}

		public void Export(string filePath, ExportFormat format, ExportOptions exportOptions)
		{
			CreateExportManager(format, exportOptions).LoadFromPath(filePath);
		}

		public void Export(Stream document, ExportFormat format, ExportOptions exportOptions)
		{
			CreateExportManager(format, exportOptions).LoadFrom(document);
		}

		public void Export(string filePath, ExportFormat format)
		{
			CreateExportManager(format, null).LoadFromPath(filePath);
		}

		public void Export(Stream document, ExportFormat format)
		{
			CreateExportManager(format, null).LoadFrom(document);
		}

		/// <summary>
		/// The options object is cast to the type that the format expects. For example,
		/// CsvExportOptions passed with ExportFormat.Xml throws InvalidCastException, while null
		/// options cast without error.
		/// </summary>
		MetadataHolder CreateExportManager(ExportFormat format, ExportOptions exportOptions)
		{
			switch (format)
			{
				// Xls and Xlsx share ExcelExporter and differ only in the Aspose.Cells save
				// format.
				case ExportFormat.Xls:
					return new ExcelExporter(properties, Aspose.Cells.SaveFormat.Excel97To2003, (ExcelExportOptions)exportOptions);
				case ExportFormat.Xlsx:
					return new ExcelExporter(properties, Aspose.Cells.SaveFormat.Xlsx, (ExcelExportOptions)exportOptions);
				case ExportFormat.Xml:
					return new XmlMetadataExporter(properties, (XmlExportOptions)exportOptions);
				case ExportFormat.Csv:
					return new CsvMetadataExporter(properties, (CsvExportOptions)exportOptions);
				case ExportFormat.Json:
					return new JsonMetadataExporter(properties, (JsonExportOptions)exportOptions);
				default:
					throw new ArgumentOutOfRangeException("format", format, null);
			}
		}
	}
}
