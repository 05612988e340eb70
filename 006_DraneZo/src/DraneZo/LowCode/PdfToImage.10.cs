/*
 * Converts the single PDF input of a PdfToImageOptions into images, either as in-memory streams or
 * as files in an output folder. Process checks the options type and hands off to ExecuteInternal,
 * which opens the document, applies the subclass's format through SetDocumentFormat, works out the
 * page list and renders through the device the options create. Subclasses supply the file
 * extension and may override the document format; options that use multi-page TIFF write all
 * selected pages into one output instead of one per page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Base type for all image conversion fromatters. Cannot be implemented by user.
	/// </summary>
	public abstract class PdfToImage : IPlugin, IDisposable
	{
		internal abstract string GetFileExtension();

		/// <summary>
		/// Runs a pdf to image conversion operation.
		/// </summary>
		/// <param name="pdfImageOptions">Options, describing conversion rules and inputs/outputs</param>
		public ResultContainer Process(IPluginOptions pdfImageOptions)
		{
			PdfToImageOptions options = null;
			var result = new ResultContainer();

			// A null argument or any other options type fails this test, so the call ends in
			// InvalidOperationException.
			if (pdfImageOptions is PdfToImageOptions maybeOptions)
				options = maybeOptions;

			if (options != null)
				ExecuteInternal(options, result);
			else
				throw new InvalidOperationException("Options have to be one of PdfToImageOptions child types.");

			return result;
		}

		private Document GetPdfDocument(IDataSource dataSource)
		{
			Document source = null;

			// Data types other than File and Stream leave source null, which ExecuteInternal
			// rejects with ArgumentException.
			switch (dataSource.DataType)
			{
				case DataType.File:
					source = new Document(((FileDataSource)dataSource).Path);
					break;
				case DataType.Stream:
					source = new Document(((StreamDataSource)dataSource).Data);
					break;
			}
			return source;
		}

		private static string GetFileName(string fileName, int pageNumber, string extension)
		{
			// Pads the page number to three digits: page 7 gives name_007, 42 gives name_042, and
			// 123 or above is appended unpadded, followed by the extension.
			return new System.Text.StringBuilder(fileName).Append("_")
																		.Append(pageNumber >= 10 ? (pageNumber < 100 ? "0" : string.Empty) : "00")
																		.Append(pageNumber)
																		.Append(extension).ToString();
		}

		private static string GetFileName(string fileName, int pageNumberStart, int pageNumberEnd, string extension)
		{
			// Names a multi-page output from the first and last entries of the page list as given,
			// so pages 2 to 5 give name_p_2-5 plus the extension.
			return new System.Text.StringBuilder(fileName).Append("_")
																		.Append($"p_{pageNumberStart}-{pageNumberEnd}")
																		.Append(extension).ToString();
		}

		private void ExecuteInternal(PdfToImageOptions options, ResultContainer output)
		{
			List<int> pageList;
			Document source;

			var inputs = options.Inputs;
			if (inputs.Count != 1)
				throw new ArgumentException("PDF to image converter can have only 1 input.");

			// A null output folder selects in-memory results; otherwise the folder is created when
			// absent so the FileStreams below can open.
			if (options.GetOutputFolder() != null
					&& System.IO.Directory.Exists(options.GetOutputFolder().Path) == false)
			{
				System.IO.Directory.CreateDirectory(options.GetOutputFolder().Path);
			}

			source = GetPdfDocument(inputs[0]);

			if (source == null)
				throw new ArgumentException("PDF document is not specified.");

			using (source)
			{
				SetDocumentFormat(source);

				pageList = options.PageList;
				// Null or empty means every page, numbered from 1 to Pages.Count; an explicit list
				// is only range-checked, so its order and any repeated numbers are kept.
				if (pageList == null || pageList.Count == 0)
				{
					pageList = new List<int>();
					for (int pageNumber = 1; pageNumber <= source.Pages.Count; pageNumber++)
					{
						pageList.Add(pageNumber);
					}
				}
				else
				{
					foreach (var pageNumber in pageList)
					{
						if (pageNumber < 1 || pageNumber > source.Pages.Count)
							throw new ArgumentException("Selected page range has element(s) that are out of page range in PDF file.");
					}
				}

				var device = options.CreatePageDevice();
				var hasTiff = options.UsesMultiPageTiff();
				if (options.GetOutputFolder() == null)
				{
					if (hasTiff)
					{
						// All selected pages go into this one stream, giving a single result.
						var resultStream = new MemoryStream();
						(device as TiffDevice).WritePages(source, pageList, resultStream);
						output.ResultCollection.Add(new StreamResult(resultStream));
					}
					else
					{
						foreach (var pageNumber in pageList)
						{
							var resultStream = new MemoryStream();
							device.Process(source.Pages[pageNumber], resultStream);
							output.ResultCollection.Add(new StreamResult(resultStream));
						}
					}
				}
				else
				{
					// Output files take the source file's name without extension, placed in the
					// output folder.
					var outputPath = Path.Combine(options.GetOutputFolder().Path, Path.GetFileNameWithoutExtension(source.FileName));
					if (hasTiff)
					{
						var multipageTiff = GetFileName(outputPath, pageList[0], pageList[pageList.Count - 1], GetFileExtension());
						using (var outputFile = new FileStream(multipageTiff, FileMode.Create))
						{
							(device as TiffDevice).WritePages(source, pageList, outputFile);
						}
						output.ResultCollection.Add(new FileResult(multipageTiff));
					}
					else
					{
						foreach (var pageNumber in pageList)
						{
							// FileMode.Create overwrites an existing file of the same name.
							string outputFilePath = GetFileName(outputPath, pageNumber, GetFileExtension());
							using (var outputFile = new FileStream(outputFilePath, FileMode.Create))
							{
								device.Process(source.Pages[pageNumber], outputFile);
							}
							output.ResultCollection.Add(new FileResult(outputFilePath));
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs after the document is opened and before any page is rendered; Image is the default,
		/// and subclasses such as Png override it.
		/// </summary>
		internal virtual void SetDocumentFormat(Document document)
		{
			document.SetFormat(DocumentFormat.Image);
		}

		/// <summary>
		/// Releases used resources.
		/// </summary>
		public void Dispose()
		{
			// nothing to do here
		}
	}
}
