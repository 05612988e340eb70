/*
 * Converts PDF documents to a PDF/A standard or validates them against one, depending on which
 * options subtype is passed to Process. Each input is opened from a file or stream with all
 * resources resolved. It is then either converted and saved to the output at the same index, or
 * validated into a per-input result. Both paths take their format and log settings from the
 * options object's shared conversion settings, which GetConversionOptions refreshes for every
 * document.
 */
using System;
using System.IO;

namespace DraneZo.Plugins
{
	/// <summary>
	/// PDF/A converter.
	/// </summary>
	public sealed class PdfAConverter : IPlugin
	{
		/// <inheritdoc />
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
				throw new ArgumentException("Value can not be null.", "options");

			if (options is PdfAConvertOptions optionsConvert)
				return ProcessInternal(optionsConvert);
			if (options is PdfAValidateOptions optionsValidate)
				return ProcessInternal(optionsValidate);

			throw new InvalidOperationException("Unexpected options type.");
		}

		private ResultContainer ProcessInternal(PdfAConvertOptions optionsConvert)
		{
			// Inputs and outputs are paired by index, so with 3 inputs and 2 outputs this throws
			// before any document is opened.
			if (optionsConvert.Inputs.Count != optionsConvert.Outputs.Count)
				throw new InvalidOperationException("The number of input sources is different from the number of output sources.");

			var results = new ResultContainer();

			for (int i = 0; i < optionsConvert.Inputs.Count; i++)
			{
				using (Document doc = OpenDocument(optionsConvert.Inputs[i]))
				{
					// A failed pre-check throws and stops the whole batch: outputs already saved
					// for earlier inputs remain, but no result container is returned.
					if(!CheckIccProfileConvertVersion(doc, optionsConvert.PdfAVersion))
						throw new ConvertException("Document version not match standard version!");
					var options = optionsConvert.GetConversionOptions(doc);
					doc.Convert(options);
					IDataSource outputSrc = optionsConvert.Outputs[i];
					switch (outputSrc.DataType)
					{
						case DataType.File:
							var filePath = ((FileDataSource)outputSrc).Path;
							doc.Save(filePath);
							results.ResultCollection.Add(new FileResult(filePath));
							break;
						case DataType.Stream:
							var outStream = ((StreamDataSource)outputSrc).Data;
							doc.Save(outStream);
							results.ResultCollection.Add(new StreamResult(outStream));
							break;
					}
				}
			}

			return results;
		}

		private static bool CheckIccProfileConvertVersion(Document document, PdfAStandardVersion standardVersion)
		{
			switch (standardVersion)
			{
				case PdfAStandardVersion.PDF_A_4:
				case PdfAStandardVersion.PDF_A_4E:
				case PdfAStandardVersion.PDF_A_4F:
					// Only PDF/A-4 targets are checked, and only for documents below version 2; a
					// trial conversion to PDF 2.0 written to Stream.Null decides the answer, while
					// version 2 or later passes straight through.
					if (document.Version < 2)
					{
						var documentToTest = document.Convert(Stream.Null, PdfFormat.v_2_0, ConvertErrorAction.Delete);
						return documentToTest;
					}
					else
					{
						return true;
					}
				default:
					return true;
			}
		}

		private ResultContainer ProcessInternal(PdfAValidateOptions optionsSource)
		{
			var results = new ResultContainer();
			foreach (var inputSrc in optionsSource.Inputs)
			{
				using (var document = OpenDocument(inputSrc))
				{
					var validationOptions = optionsSource.GetConversionOptions(document);

					var res = document.Validate(validationOptions);
					// The format picked by GetConversionOptions is mapped back to a standard
					// version for the result. When PdfAVersion is None, that format comes from the
					// document's own flavour or falls back to PDF/A-1B.
					var r = new PdfAValidationResult(inputSrc, PdfAOptionsBase.ConvertFormatTypeBackward(validationOptions.Format), res);
					
					results.ResultCollection.Add(new ObjectResult(r));
				}
			}

			return results;
		}

		private static Stream GetStream(IDataSource ds)
		{
			switch (ds.DataType)
			{
				case DataType.File:
					return File.OpenRead(((FileDataSource)ds).Path);
				case DataType.Stream:
					return ((StreamDataSource)ds).Data;
				default:
					throw new ArgumentException("Unexpected DataSource type!");
			}
		}

		private static Document OpenDocument(IDataSource dataSource)
		{
			IDataSource src = dataSource;
			var document = new Document(GetStream(src));
			document.ResolveResource(ResourceName.All);
			return document;
		}
	}
}
