/*
 * Process exports form field values to a CSV file and accepts only FormExporterValuesToCsvOptions.
 * Each input document gives one line of its selected field values, joined by the delimiter. The
 * lines are appended to the first output's file path, which is then returned as a FileResult.
 */
using System;
using System.IO;
using System.Text;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Form exporter
	/// </summary>
	public sealed class FormExporter : IPlugin
	{
		/// <inheritdoc />
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
			{
				throw new ArgumentException("no options", nameof(options));
			}

			var exporterValuesOptions = options as FormExporterValuesToCsvOptions;
			if (exporterValuesOptions != null)
			{
				return ExecuteCreateFormValues(exporterValuesOptions);
			}

			throw new InvalidOperationException("Unknown error");
		}

		private ResultContainer ExecuteCreateFormValues(FormExporterValuesToCsvOptions options)
		{
			// At least one output is needed, and only the first one is used.
			if (!options.AreInputsValid() || options.Outputs.Count == 0)
			{
				throw new ArgumentException("Source is invalid");
			}

			FileDataSource outputFile;
			if ((outputFile = options.Outputs[0] as FileDataSource) != null)
			{
				var path = outputFile.Path;
				SaveExportedValuesToCsv(options, path);
				return new ResultContainer {ResultCollection = {new FileResult(path)}};
			}

			throw new ArgumentException("Trying to save file to memory stream");
		}

		private static void SaveExportedValuesToCsv(FormExporterValuesToCsvOptions options, string path)
		{
			// Append mode keeps any existing file content and adds the new rows after it.
			using (var outFile = new StreamWriter(path, true))
			{
				foreach (var item in options.Inputs)
				{
					var builder = new StringBuilder();
					// Each input is cast to FileDataSource, so a non-file input throws
					// InvalidCastException.
					using var doc = new Document(((FileDataSource) item).Path);
					doc.SetFlags(DocumentFlags.Full);
					var fields = doc.Form.Fields;
					var checker = options.GetSelectField();
					var delimeter = options.GetDelimiter();

					foreach (var field in fields)
					{
						if (checker(field))
						{
							builder.Append($"{field.Value}{delimeter}");
						}
					}

					// This drops the trailing delimiter, so values a and b give "a,b," and then
					// "a,b". When no field is selected, an empty line is written.
					if (builder.Length > 0)
					{
						builder.Length -= 1;
					}

					outFile.WriteLine(builder);
				}
			}
		}
	}
}
