/*
 * Reads PDF inputs and returns what it pulls from them in a ResultContainer. Process picks the
 * work by the options' runtime type: text options extract the text of every input, image options
 * extract the images of the first input, and any other type throws. Each input document is opened
 * from a file path or a stream. Images are returned as PNG data, either in memory or as files
 * written into a directory given as a second input. Dispose does nothing.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace DraneZo.Plugins
{
	/// <summary>
	/// Class that is used in order to extract content of Pdf document.
	/// </summary>
	public abstract class PdfExtractor : IPlugin, IDisposable
	{
		/// <summary>Processes the PDF with the specified instructions and returns the result.</summary>
		/// <returns>The container that stores the result of <see cref="T:DraneZo.Plugins.PdfExtractor" /> process.</returns>
		public ResultContainer Process(IPluginOptions pdfExtractorOptions)
		{
			ResultContainer result = new ResultContainer();
			TextExtractorOptions options;
			if ((options = (pdfExtractorOptions as TextExtractorOptions)) != null)
			{
				ExtractTextFromPdf((pdfExtractorOptions as IPluginInputs).Inputs, options, result);
				return result;
			}
			if (pdfExtractorOptions is ImageExtractorOptions)
			{
				ExtractImagesFromPdf((pdfExtractorOptions as IPluginInputs).Inputs, result);
				return result;
			}
			throw new InvalidOperationException(StringDecoder.cnxq(-1297545543));
		}

		/// <summary>
		/// Returns null for any data type other than File or Stream, so each caller must handle
		/// that case: text extraction skips the input and image extraction throws.
		/// </summary>
		private Document CreateDocumentFromDataSource(IDataSource dataSource)
		{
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
			return document;
		}

		private void ExtractTextFromPdf(List<IDataSource> dataSources, TextExtractorOptions options, ResultContainer resultContainer)
		{
			Document extractTo = null;
			foreach (IDataSource dataSource in dataSources)
			{
				extractTo = CreateDocumentFromDataSource(dataSource);
				if (extractTo == null)
				{
					continue;
				}
				using (extractTo)
				{
					extractTo.gxnh(DocumentFormatKind.ContentStreams);
					// The formatting mode is cast between the two enums by numeric value, so their
					// members must keep the same order and values.
					TextAbsorber textAbsorber = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)options.FormattingMode));
					textAbsorber.Visit(extractTo);
					resultContainer.ResultCollection.Add(new StringResult(textAbsorber.Text));
				}
			}
		}

		/// <summary>
		/// Chooses a different separator string by the size of the index, with bands below 10,
		/// below 100, and the rest. For example, 7 gets the first string, 42 the second, and 150
		/// none.
		/// </summary>
		private string GetImageName(string prefix, int imageIndex, string extension)
		{
			string text = prefix + StringDecoder.cnxq(-1297545688);
			if (imageIndex < 10)
			{
				return text + StringDecoder.cnxq(-1297752698) + imageIndex + extension;
			}
			if (imageIndex < 100)
			{
				return text + StringDecoder.cnxq(-1297773347) + imageIndex + extension;
			}
			return text + string.Empty + imageIndex + extension;
		}

		private void ExtractImagesFromPdf(List<IDataSource> dataSources, ResultContainer resultContainer)
		{
			// Accepts exactly one or two inputs. The first is the PDF; the optional second must be
			// a file data source naming an output directory, which is created if it does not
			// exist.
			if (dataSources.Count < 1 || dataSources.Count > 2)
			{
				throw new ArgumentException(StringDecoder.cnxq(-1297545669), StringDecoder.cnxq(-1297545231));
			}
			FileDataSource fileDataSource = null;
			if (dataSources.Count == 2)
			{
				fileDataSource = ((dataSources[1].DataType != DataType.File) ? null : (dataSources[1] as FileDataSource));
				if (fileDataSource == null)
				{
					throw new ArgumentException(StringDecoder.cnxq(-1297545220), StringDecoder.cnxq(-1297545318));
				}
				if (!Directory.Exists(fileDataSource.Path))
				{
					Directory.CreateDirectory(fileDataSource.Path);
				}
			}
			// When there is only one input there is no directory, so images are returned as
			// in-memory streams.
			bool flag = dataSources.Count == 1;
			using Document document = CreateDocumentFromDataSource(dataSources[0]);
			if (document == null)
			{
				throw new ArgumentException(StringDecoder.cnxq(-1297545352));
			}
			document.gxnh(DocumentFormatKind.ImageCache);
			ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
			document.Pages.Accept(imagePlacementAbsorber);
			// With no images, the result holds a single string result, though an output directory
			// may already have been created.
			if (imagePlacementAbsorber.ImagePlacements.Count == 0)
			{
				resultContainer.ResultCollection.Add(new StringResult(StringDecoder.cnxq(-1297545375)));
				return;
			}
			if (flag)
			{
				{
					foreach (ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
					{
						MemoryStream memoryStream = new MemoryStream();
						// Each PNG goes into its own stream, which is rewound so the caller reads
						// from the start and is left open for the caller.
						imagePlacement.Image.Save(memoryStream, ImageFormat.Png);
						memoryStream.Position = 0;
						resultContainer.ResultCollection.Add(new StreamResult(memoryStream));
					}
					return;
				}
			}
			// If GetFileNameWithoutExtension returns null, an empty stem is used, so names are
			// built from the directory path alone.
			string text = Path.Combine(fileDataSource.Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
			int num = 0;
			foreach (ImagePlacement imagePlacement2 in imagePlacementAbsorber.ImagePlacements)
			{
				string fileName = GetImageName(text, num, StringDecoder.cnxq(-1297765963));
				// FileMode.Create overwrites any existing file with the same name.
				using (FileStream stream = new FileStream(fileName, FileMode.Create))
				{
					imagePlacement2.Image.Save(stream, ImageFormat.Png);
				}
				resultContainer.ResultCollection.Add(new FileResult(fileName));
				num++;
			}
		}

		/// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
		public void Dispose()
		{
		}
	}
}
