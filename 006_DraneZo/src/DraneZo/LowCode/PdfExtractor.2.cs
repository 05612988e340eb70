/*
 * Runs text or image extraction over PDF inputs and collects the output in a ResultContainer.
 * Process picks the path from the runtime type of the options. Text extraction visits each input
 * document with a TextAbsorber and adds one string result per document. Image extraction reads
 * only the first input and returns each placed image as PNG, either as in-memory streams or as
 * numbered files in a folder named by a second input. Each document is opened from a file path or
 * a stream and disposed after use.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo.LowCode
{
	public abstract class PdfExtractor : IPlugin, IDisposable
	{
		public ResultContainer Process(IPluginOptions pdfExtractorOptions)
		{
			ResultContainer resultContainer = new ResultContainer();
			TextExtractorOptions textExtractorOptions;
			// TextExtractorOptions is tested first; options that are neither this nor
			// ImageExtractorOptions end in InvalidOperationException.
			if ((textExtractorOptions = pdfExtractorOptions as TextExtractorOptions) != null)
			{
				ProcessPdfToText((pdfExtractorOptions as IHasInputs).Inputs, textExtractorOptions, resultContainer);
				return resultContainer;
			}
			if (pdfExtractorOptions is ImageExtractorOptions)
			{
				ProcessPdfToPng((pdfExtractorOptions as IHasInputs).Inputs, resultContainer);
				return resultContainer;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns null for data types other than File and Stream; the text path skips such inputs,
		/// while the image path throws.
		/// </summary>
		private Document OpenUsingInputData(IDataSource dataSource)
		{
			Document document = null;
			switch (dataSource.DataType)
			{
				case DataType.File:
					document = new Document(((FileDataSource)dataSource).Path);
					break;
				case DataType.Stream:
					document = new Document(((StreamDataSource)dataSource).Data);
					break;
			}
			return document;
		}

		private void ProcessPdfToText(List<IDataSource> inputSources, TextExtractorOptions textExtractorOptions, ResultContainer resultContainer)
		{
			foreach (IDataSource dataSource in inputSources)
			{
				Document document2 = this.OpenUsingInputData(dataSource);
				if (document2 != null)
				{
					using (document2)
					{
						document2.RemoveUnusedObjects(DocumentFlags.TextExtraction);
						// The formatting mode is cast between two enums by numeric value, so both
						// enums must keep matching values.
						DraneZo.Text.TextAbsorber textAbsorber = new DraneZo.Text.TextAbsorber(new DraneZo.Text.TextExtractionOptions((DraneZo.Text.TextExtractionOptions.TextFormattingMode)textExtractorOptions.FormattingMode));
						textAbsorber.Visit(document2);
						resultContainer.ResultCollection.Add(new StringResult(textAbsorber.Text));
					}
				}
			}
		}

		/// <summary>
		/// Pads the number to three digits: baseName "out/doc" with 7 gives "out/doc_007.png", 42
		/// gives "_042" and 123 gives "_123", while 1000 gives "_1000" with no padding.
		/// </summary>
		private string GetNumberFileName(string baseName, int fileNumber, string extension)
		{
			string text = baseName + "_";
			string text2;
			if (fileNumber <= 9)
			{
				text2 = "00";
			}
			else if (fileNumber <= 99)
			{
				text2 = "0";
			}
			else
			{
				text2 = string.Empty;
			}
			return text + text2 + fileNumber + extension;
		}

		private void ProcessPdfToPng(List<IDataSource> inputSources, ResultContainer resultContainer)
		{
			// The first input is the document; an optional second input names the output folder.
			if (inputSources.Count < 1 || inputSources.Count > 2)
			{
				throw new ArgumentException("Incorrect amount of provided names. You could not provide more than two data sources", "inputSources");
			}
			if (inputSources.Count == 2)
			{
				FileDataSource fileDataSource;
				if (inputSources[1].DataType != DataType.File || (fileDataSource = (inputSources[1] as FileDataSource)) == null)
				{
					throw new ArgumentException("Incorrect kind of the output position name source", "This operation supports only input from" + "path to file");
				}
				// The folder is created if it is missing so that the FileStream calls below can
				// create files in it.
				if (fileDataSource != null && (!Directory.Exists(fileDataSource.Path)))
				{
					Directory.CreateDirectory(fileDataSource.Path);
				}
			}
			bool isOneDataSource = inputSources.Count == 1;
			Document document = OpenUsingInputData(inputSources[0]);
			if (document == null)
			{
				throw new ArgumentException("Document source was not provided");
			}
			using (document)
			{
				document.RemoveUnusedObjects(DocumentFlags.ImageExtraction);
				ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
				document.Pages.Accept(imagePlacementAbsorber);
				if (imagePlacementAbsorber.ImagePlacements.Count == 0)
				{
					resultContainer.ResultCollection.Add(new StringResult("No images were returned for document"));
				}
				else
				{
					if (isOneDataSource)
					{
						foreach (ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
						{
							// Each stream is rewound to the start and handed to the result, so it
							// stays open for the caller to read.
							MemoryStream memoryStream = new MemoryStream();
							{
								imagePlacement.Image.Save(memoryStream, ImageFormat.Png);
								memoryStream.Position = 0;
								resultContainer.ResultCollection.Add(new StreamResult(memoryStream));
							}
						}
						return;
					}
					// Files are named after the document's file name without its extension; if
					// that name is null the prefix is empty, giving names like "_000.png" inside
					// the folder.
					string text = Path.Combine(((FileDataSource)inputSources[1]).Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
					// Numbering starts at 0 and follows the order of ImagePlacements.
					int num = 0;
					{
						foreach (ImagePlacement imagePlacement2 in imagePlacementAbsorber.ImagePlacements)
						{
							string text2 = GetNumberFileName(text, num, ".png");
							FileStream fileStream = new FileStream(text2, FileMode.Create);
							using (fileStream)
							{
								imagePlacement2.Image.Save(fileStream, ImageFormat.Png);
							}
							resultContainer.ResultCollection.Add(new FileResult(text2));
							num++;
						}
					}
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
