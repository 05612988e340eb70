/*
 * Extracts content from PDF documents: plain text from every input when given text extractor
 * options, or PNG images from one input when given image extractor options. Text results are one
 * string per opened document. Image results are either in-memory streams or files written to a
 * directory, depending on whether a second input naming that directory is present. Inputs of any
 * data type other than File or Stream open as null, which the text path skips and the image path
 * rejects.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
	/// <summary>
	/// Defines interface for pdf content extractor
	/// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
		/// <inheritdoc />
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            var results = new ResultContainer();

            if (pdfExtractorOptions is TextExtractorOptions textExtractorOptions)
            {
                ProcessInternal(((IOperationDataSource)pdfExtractorOptions).Inputs, textExtractorOptions, results);
                return results;
            }

            if (pdfExtractorOptions is ImageExtractorOptions)
            {
                ProcessInternal(((IOperationDataSource)pdfExtractorOptions).Inputs, results);
                return results;
            }

            throw new InvalidOperationException($"Invalid options type!");
        }

        private Document OpenDocument(IDataSource source)
        {
            Document document = null;

            switch (source.DataType)
            {
                case DataType.File:
                    document = new Document(((source as FileDataSource).Path));
                    break;
                case DataType.Stream:
                    document = new Document((source as StreamDataSource).Data);
                    break;
            }

            return document;
        }

        private void ProcessInternal(List<IDataSource> inputs, TextExtractorOptions options, ResultContainer results)
        {
            foreach (var input in inputs)
            {
                using (Document document = OpenDocument(input))
                {
                    if (document == null)
                    {
                        continue;
                    }
                    document.ResolveResource(ResourceName.Fonts);

                    // The formatting mode is cast by underlying value, so the options' enum
                    // members must line up with Text.TextExtractionOptions.TextFormattingMode.
                    var textAbsorber = new Text.TextAbsorber(new Text.TextExtractionOptions((Text.TextExtractionOptions.TextFormattingMode)options.FormattingMode));
                    textAbsorber.Visit(document);

                    results.ResultCollection.Add(new StringResult(textAbsorber.Text));
                }
            }
        }
        
        /// <summary>
        /// Pads the index to at least three digits: index 5 passes both checks, giving
        /// prefix.005.png; 42 passes one, giving prefix.042.png; 123 and above are written as is.
        /// </summary>
        private string ProvideIndexedFileName(string prefix, int index, string ext)
        {
            var result = prefix + ".";

            if (index < 10)
            {
                result += "0";
            }

            if (index < 100)
            {
                result += "0";
            }

            return result + index + ext;
        }

        private void ProcessInternal(List<IDataSource> inputs, ResultContainer results)
        {
            // The first input is the document; an optional second input selects file output and
            // names the target directory.
            if (inputs.Count < 1 || inputs.Count > 2)
				throw new ArgumentException("Value must contain 1 or 2 elements.", "inputs");

            if (inputs.Count == 2)
            {
                // The second element must both report DataType.File and actually be a
                // FileDataSource; the pattern also binds it for the directory check below.
                if (inputs[1].DataType != DataType.File || !(inputs[1] is FileDataSource outputPathFileDataSource))
                {
                    throw new ArgumentException("Value 2nd element is not a directory.", "inputs");
                }

                if (!Directory.Exists(outputPathFileDataSource.Path))
                {
                    Directory.CreateDirectory(outputPathFileDataSource.Path);
                }
            }

            bool inMemory = (inputs.Count == 1);

            using (Document document = OpenDocument(inputs[0]))
            {
                if (document == null)
                {
					throw new ArgumentException("Invalid document for processing.", "inputs");
                }

                document.ResolveResource(ResourceName.Images);

				ImagePlacementAbsorber absorber = new ImagePlacementAbsorber();
				document.Pages.Accept(absorber);
				// With no images, a single message string is returned instead of streams or files,
				// so callers must check the result types.
				if (absorber.ImagePlacements.Count == 0)
				{
					results.ResultCollection.Add(new StringResult("Document has no images."));
					return;
				}

                if (inMemory)
                {
                    foreach (ImagePlacement image in absorber.ImagePlacements)
                    {
                        var outStream = new MemoryStream();
                        image.Image.Save(outStream, System.Drawing.Imaging.ImageFormat.Png);
                        // Rewinds each stream after writing so a consumer reads the PNG from its
                        // start.
                        outStream.Position = 0;
                        results.ResultCollection.Add(new StreamResult(outStream));
                    }
                    return;
                }

                // Files are named after the document's file name without extension. When that
                // yields null, the prefix is just the directory, giving names such as .000.png.
                var pathPrefix = Path.Combine((inputs[1] as FileDataSource).Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);

                int imageIndex = 0;
                foreach (ImagePlacement image in absorber.ImagePlacements)
                {
                    var filePath = ProvideIndexedFileName(pathPrefix, imageIndex, ".png");
                    // FileMode.Create overwrites an existing file of the same name, so extracting
                    // again into the same directory replaces earlier images.
                    using (var outStream = new FileStream(filePath, FileMode.Create))
                    {
                        image.Image.Save(outStream, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    results.ResultCollection.Add(new FileResult(filePath));
                    imageIndex++;
                }
            }
        }

        #region IDisposable Support

        /// <inheritdoc />
        public void Dispose()
        {
        }

		#endregion
	}
}
