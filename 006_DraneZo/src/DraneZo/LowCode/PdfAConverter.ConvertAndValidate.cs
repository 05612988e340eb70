/*
 * Converts PDF documents to a PDF/A version, or validates them against one, depending on the
 * options type passed to Process. Each input is opened with DocumentFlags.Compatible and disposed
 * after use. Conversion saves to the output at the same index, while validation produces one
 * ObjectResult per input, carrying a PdfAValidationResult.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Converts PDF documents to PDF/A.
	/// </summary>
	public sealed partial class PdfAConverter : IPlugin
	{
		/// <summary>
		/// Converts files to format specified with <see cref="PdfAOptionsBase.PdfAVersion"/> or validates.
		/// </summary>
		/// <param name="options"> The transform options. </param>
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null) throw new ArgumentException("The options parameter cannot be null.", nameof(options));

			if (options is PdfAConvertOptions convertOptions) return Convert(convertOptions);
			if (options is PdfAValidateOptions validateOptions) return Validate(validateOptions);

			throw new InvalidOperationException("Only values of type 'PdfAConvertOptions' and 'PdfAValidateOptions' are supported.");
		}

		private ResultContainer Convert(PdfAConvertOptions options)
		{
			// The counts must match exactly, and this is checked before any document is opened, so
			// a mismatch produces no partial output.
			if (options.Inputs.Count != options.Outputs.Count) throw new InvalidOperationException("Input and Output number doesn't match.");

			var container = new ResultContainer();

			for (var index = 0; index < options.Inputs.Count; index++)
			{
				using (var pdfDocument = OpenDocument(options.Inputs[index]))
				{
					// A false result from ConvertPdf stops the whole batch with an exception;
					// outputs already saved for earlier indexes remain.
					if (!ConvertPdf(pdfDocument, options.PdfAVersion))
						throw new ConvertException("Unable to convert a source file");

					var outputDataSource = options.Outputs[index];
					var conversionOptions = options.BuildConversionOptions(pdfDocument);
					pdfDocument.Convert(conversionOptions);

					// Output types other than file or stream are skipped: nothing is saved and no
					// result is added.
					switch (outputDataSource.DataType)
					{
						case Pdf.LowCode.DataType.File:
							var filePath = ((FileDataSource)outputDataSource).Path;
							pdfDocument.Save(filePath);
							container.ResultCollection.Add(new FileResult(filePath));
							break;
						case Pdf.LowCode.DataType.Stream:
							var stream = ((StreamDataSource)outputDataSource).Data;
							pdfDocument.Save(stream);
							container.ResultCollection.Add(new StreamResult(stream));
							break;
					}
				}
			}

			return container;
		}

		private ResultContainer Validate(PdfAValidateOptions options)
		{
			IDataSource inputDataSource = null;
			var container = new ResultContainer();

			foreach (var input in options.Inputs)
			{
				inputDataSource = input;

				using (var pdfDocument = OpenDocument(inputDataSource))
				{
					// Validation needs no outputs. The options built from the document also supply
					// the format that is reported as the standard version.
					var pdfaOptions = options.BuildConversionOptions(pdfDocument);
					var retVal = pdfDocument.Validate(pdfaOptions);
					var result = new PdfAValidationResult(inputDataSource, PdfAOptionsBase.ToStandardVersion(pdfaOptions.Format), retVal);
					container.ResultCollection.Add(new ObjectResult(result));
				}
			}

			return container;
		}

		private static Stream GetPdfStream(IDataSource dataSource)
		{
			var dataType = dataSource.DataType;
			if (dataType == Pdf.LowCode.DataType.File)
			{
				return File.OpenRead(((FileDataSource)dataSource).Path);
			}

			if (dataType == Pdf.LowCode.DataType.Stream)
			{
				return ((StreamDataSource)dataSource).Data;
			}

			throw new ArgumentException("The input data can only be of type 'file' or 'stream'.");
		}

		private static Document OpenDocument(IDataSource dataSource)
		{
			// The document reads from the stream that GetPdfStream returns; the Compatible flag is
			// set once the document is constructed.
			var pdfDocument = new Document(GetPdfStream(dataSource));
			pdfDocument.SetFlags(DocumentFlags.Compatible);
			return pdfDocument;
		}
	}
}
