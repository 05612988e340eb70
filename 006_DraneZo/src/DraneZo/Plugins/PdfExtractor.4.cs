/*
 * Extracts either text or images from PDF inputs, depending on the runtime type of the options
 * object passed to Process. For text options, every input is loaded, switched to
 * DocumentOption.TextExtraction and read by a TextAbsorber, giving one StringResult per document.
 * For image options, the first input is the document and an optional second input is an output
 * folder. Each image placement is saved as PNG, either into a MemoryStream returned as a
 * StreamResult or into a numbered file returned as a FileResult. LoadDocument is shared by both
 * paths and yields null for data types other than Path or Stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Class for extraction of text or images from PDF documents.
    /// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <summary>
        /// Processes extraction of text or images.
        /// </summary>
        /// <param name="pdfExtractorOptions">Extraction option.</param>
        /// <returns>The result of extraction operation.</returns>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            var results = new ResultContainer();

            // TextExtractorOptions is tested before ImageExtractorOptions, and any other options
            // type ends in InvalidOperationException.
            var opts = pdfExtractorOptions as TextExtractorOptions;
            if (opts != null)
            {
                // Inputs are read through IInputOptions, so the options object must also implement
                // that interface.
                ExtractText((pdfExtractorOptions as IInputOptions).Inputs, opts, results);
                return results;
            }

            if (pdfExtractorOptions is ImageExtractorOptions)
            {
                ExtractImages((pdfExtractorOptions as IInputOptions).Inputs, results);
                return results;
            }

            throw new InvalidOperationException("This pdf extractor options is unsupported");
        }

        private Document LoadDocument(IDataSource source)
        {
            Document doc = null;
            // Path and Stream are the only handled cases, and anything else leaves doc null for
            // the caller to check.
            switch (source.DataType)
            {
                case DataType.Path:
                    doc = new Document((source as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    doc = new Document((source as StreamDataSource).Data);
                    break;
            }
            return doc;
        }

        private void ExtractText(List<IDataSource> inputs, TextExtractorOptions options, ResultContainer results)
        {
            foreach (var input in inputs)
            {
                // A null document from LoadDocument is allowed here, because a using block on null
                // simply skips disposal.
                using (var doc = LoadDocument(input))
                {
                    // Inputs that load as null are skipped silently, so the result count can be
                    // smaller than the input count.
                    if (doc != null)
                    {
                        doc.gxdd(DocumentOption.TextExtraction);
                        // The options' FormattingMode is cast straight to
                        // TextExtractionOptions.TextFormattingMode, so the two enums must share
                        // numeric values.
                        var absorber = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)options.FormattingMode));
                        absorber.Visit(doc);
                        results.ResultCollection.Add(new StringResult(absorber.Text));
                    }
                }
            }
        }

        private string GetImageName(string prefix, int index, string extension)
        {
            // Pads the index to at least three digits: 5 gives "Image_005", 42 gives "Image_042",
            // and 1234 stays "Image_1234".
            return prefix + "Image_" + (index < 10 ? "0" : string.Empty) + (index < 100 ? "0" : string.Empty) + index.ToString() + extension;
        }

        private void ExtractImages(List<IDataSource> inputs, ResultContainer results)
        {
            // Only one or two inputs are accepted, the first being the PDF and the second the
            // output folder.
            if (inputs.Count < 1 || inputs.Count > 2)
            {
                throw new ArgumentException("Extractor options !", "pdfExtractorOptions");
            }

            // If output folder is specified, I create it if doesn't exist
            FileDataSource outputSource = null;
            if (inputs.Count == 2)
            {
                // The folder entry must report DataType.Path and also be a FileDataSource, because
                // its Path is read below.
                if (inputs[1].DataType != DataType.Path || !(inputs[1] is FileDataSource))
                {
                    throw new ArgumentException("Output must be a folder (or empty for pdf extractor options)!", "pdfExtractorOptions.Outputs[0]");
                }
                else
                {
                    outputSource = inputs[1] as FileDataSource;
                    if (!Directory.Exists(outputSource.Path))
                    {
                        Directory.CreateDirectory(outputSource.Path);
                    }
                }
            }

            // One input means images are returned as streams, while two inputs mean they are
            // written to files in the folder.
            bool isCount1 = (inputs.Count == 1);
            using (var doc = LoadDocument(inputs[0]))
            {
                if (doc != null)
                {
                    doc.gxdd(DocumentOption.ImageExtraction);
                    var absorber = new DraneZo.ImagePlacementAbsorber();
                    doc.Pages.Accept(absorber);
                    // When no images are found, a single "No images found" StringResult is
                    // returned instead of image results.
                    if (absorber.ImagePlacements.Count == 0)
                    {
                        results.ResultCollection.Add(new StringResult("No images found"));
                        return;
                    }

                    if (isCount1)
                    {
                        // Use Stream output.
                        foreach (var p in absorber.ImagePlacements)
                        {
                            // Each image is written as PNG into its own MemoryStream, which is
                            // rewound and left open for the caller in its StreamResult.
                            var ms = new MemoryStream();
                            p.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            ms.Position = 0;
                            results.ResultCollection.Add(new StreamResult(ms));
                        }
                    }
                    else
                    {
                        // The file prefix is the folder joined with the document name without its
                        // extension, or an empty name if that is null. For example, folder "out"
                        // and "a.pdf" give "out/a", so the first file is "out/aImage_000.png".
                        string dest = Path.Combine(outputSource.Path, Path.GetFileNameWithoutExtension(doc.FileName) ?? string.Empty);
                        int i = 0;
                        foreach (var p in absorber.ImagePlacements)
                        {
                            var filename = GetImageName(dest, i, @".png");
                            // FileMode.Create overwrites an existing file, so rerunning over the
                            // same folder replaces the earlier images.
                            using (var fs = new FileStream(filename, FileMode.Create))
                            {
                                p.Image.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                            }
                            results.ResultCollection.Add(new FileResult(filename));
                            i++;
                        }
                    }
                }
                else
                {
                    throw new ArgumentException(StringTable.alfo(-1310689776));
                }
            }
        }

        /// <summary>
        /// Performs cleanup functions that are required before this instance is destroyed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
