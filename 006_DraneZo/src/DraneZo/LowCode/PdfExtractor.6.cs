/*
 * Process picks the work from the options type. Text options read every input and add one string
 * result per document. Image options read only the first input. With that input alone, they return
 * PNG images as in-memory streams. A second input names a folder, and the PNGs are written there
 * as files instead. GetDocument opens each input from a file path or a stream, and every call
 * fills a fresh ResultContainer.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base PDF extraction operations.
    /// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            ResultContainer resultContainer = new ResultContainer();

            // Text options are checked before image options, and any other options type ends in
            // InvalidOperationException.
            if (pdfExtractorOptions is TextExtractorOptions textExtractorOptions)
            {
                ExtractText((pdfExtractorOptions as IInputOptions).Inputs, textExtractorOptions, resultContainer);
                return resultContainer;
            }

            if (pdfExtractorOptions is ImageExtractorOptions)
            {
                ExtractImage((pdfExtractorOptions as IInputOptions).Inputs, resultContainer);
                return resultContainer;
            }

            throw new InvalidOperationException("Invalid option");
        }

        private Document GetDocument(IDataSource source)
        {
            Document document = null;

            // Only File and Stream sources produce a document; every other data type leaves it
            // null, which ExtractText skips and ExtractImage turns into an ArgumentException.
            switch (source.DataType)
            {
                case DataType.File:
                    document = new Document((source as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document((source as StreamDataSource).Data);
                    break;
            }

            return document;
        }

        /// <summary>
        /// Process text extraction.
        /// </summary>
        /// <param name="inputs">
        /// Input data sources.
        /// </param>
        /// <param name="textExtractorOptions">
        /// A set of options that provides extraction process.
        /// </param>
        /// <param name="resultContainer">
        /// A result of text extraction (string).
        /// </param>
        private void ExtractText(List<IDataSource> inputs, TextExtractorOptions textExtractorOptions, ResultContainer resultContainer)
        {
            foreach (var input in inputs)
            {
                var document = GetDocument(input);

                // An input that yields no document adds no result, so the result count can be
                // smaller than the input count.
                if (document != null)
                {
                    // The using declaration disposes each document at the end of its loop
                    // iteration, before the next input is opened.
                    using var targetDocument = document;
                    document.SetOption(DocumentOption.TextExtraction);
                    // The formatting mode is cast between two enums, so their underlying values
                    // must line up for the chosen mode to carry over.
                    TextAbsorber textAbsorber =
                        new TextAbsorber(
                            new TextExtractionOptions((TextExtractionOptions.TextFormattingMode) textExtractorOptions.FormattingMode));
                    textAbsorber.Visit(document);

                    resultContainer.ResultCollection.Add(new StringResult(textAbsorber.Text));
                }

            }
        }

        private string MakeTargetFileName(string template, int index, string extension)
        {
            // The index is zero-padded to at least three digits: template "out/a" with index 7
            // gives "out/a_007.png", 42 gives "out/a_042.png", and 1234 stays "out/a_1234.png".
            string result = template + "_";
            result += index < 10 ? "00" : index < 100 ? "0" : "";
            return result + index + extension;
        }

        /// <summary>
        /// Proccess image extraction.
        /// </summary>
        /// <param name="inputs">
        /// Input data sources.
        /// </param>
        /// <param name="resultContainer">
        /// A result of text extraction (png-images).
        /// </param>
        private void ExtractImage(List<IDataSource> inputs, ResultContainer resultContainer)
        {
            // The first input is the PDF; an optional second input is the output folder, and its
            // presence alone switches the results from memory to files.
            if (inputs.Count < 1 || inputs.Count > 2)
            {
                throw new ArgumentException($"{nameof(inputs)} must be length 1 or 2", nameof(inputs));
            }

            FileDataSource outputFolderPath = null;

            if (inputs.Count == 2)
            {
                // The folder input must be a FileDataSource whose Path is a directory; the
                // directory is created when it does not exist yet.
                if (inputs[1].DataType != DataType.File)
                {
                    throw new ArgumentException($"{nameof(inputs)} must be length 1 or 2", nameof(inputs));
                }
                else
                {
                    outputFolderPath = inputs[1] as FileDataSource;

                    if (outputFolderPath == null)
                    {
                        throw new ArgumentException($"{nameof(inputs)} must be length 1 or 2", nameof(inputs));
                    }

                    if (!System.IO.Directory.Exists(outputFolderPath.Path))
                    {
                        System.IO.Directory.CreateDirectory(outputFolderPath.Path);
                    }
                }
            }

            bool isResultInMemory = inputs.Count == 1;

            var document = GetDocument(inputs[0]);

            if (document != null)
            {
                using var targetDocument = document;
                targetDocument.SetOption(DocumentOption.ImageExtraction);
                ImagePlacementAbsorber imageAbsorber = new ImagePlacementAbsorber();
                document.Pages.Accept(imageAbsorber);

                // A document without images yields a single explanatory string result rather than
                // an empty collection.
                if (imageAbsorber.ImagePlacements.Count == 0)
                {
                    resultContainer.ResultCollection.Add(new StringResult("There is no image in PDF-document"));
                    return;
                }

                if (isResultInMemory)
                {
                    foreach (ImagePlacement image in imageAbsorber.ImagePlacements)
                    {
                        // Each image gets its own stream, rewound to position 0 so a reader starts
                        // at the first byte; the stream is not disposed here and stays open inside
                        // the StreamResult.
                        var stream = new MemoryStream();
                        image.Image.Save(stream, ImageFormat.Png);
                        stream.Position = 0;
                        resultContainer.ResultCollection.Add(new StreamResult(stream));
                    }

                    return;
                }

                {
                    // File names start from the folder joined with the source file name without
                    // extension, so folder "imgs" and document "a.pdf" give "imgs/a_000.png",
                    // "imgs/a_001.png" and so on.
                    var outputFolder = System.IO.Path.Combine((inputs[1] as FileDataSource).Path, System.IO.Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                    var i = 0;

                    foreach (ImagePlacement image in imageAbsorber.ImagePlacements)
                    {
                        string outFile = MakeTargetFileName(outputFolder, i, ".png");
                        using (var targetStream = new System.IO.FileStream(outFile, System.IO.FileMode.Create))
                        {
                            image.Image.Save(targetStream, ImageFormat.Png);
                        }

                        resultContainer.ResultCollection.Add(new FileResult(outFile));
                        i++;
                    }

                    return;
                }
            }

            // This is reached only when the first input is neither a file nor a stream.
            throw new ArgumentException($"Invalid data source type {nameof(inputs)}");
        }

        /// <summary>
        /// Dispose releases nothing, because each document is disposed inside the method that
        /// opened it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
