/*
 * Runs text or image extraction over PDF inputs, depending on the concrete options type passed in,
 * and gathers every result into one ResultContainer. Text extraction loads each input as a
 * Document, absorbs its text with the chosen formatting mode and adds one StringResult per input.
 * Image extraction reads a single document. An optional second input names an output directory:
 * with it, each image is saved there as a numbered PNG file; without it, each image comes back as
 * an in-memory PNG stream. Each Document is disposed once its pass ends.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PdfExtractor class recognizes the text and graphical elements, extracts them, and renders the output into another file.
    /// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <summary>
        /// Text options are checked before image options. Any other options type throws
        /// InvalidOperationException, so the container is only returned once one branch has filled
        /// it.
        /// </summary>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            ResultContainer container = new ResultContainer();
            TextExtractorOptions tOptions = pdfExtractorOptions as TextExtractorOptions;
            if (tOptions != null)
            {
                ProcessTextExtractor(((IInputOptions) pdfExtractorOptions).Inputs, tOptions, container);
                return container;
            }

            if (pdfExtractorOptions is ImageExtractorOptions)
            {
                ProcessImageExtractor(((IInputOptions) pdfExtractorOptions).Inputs, container);
                return container;
            }

            throw new InvalidOperationException("Unknown type of options is specified");
        }

        /// <summary>
        /// Returns null for any data type other than File or Stream. The text path skips such
        /// inputs, while the image path throws.
        /// </summary>
        private Document ReadDocument(IDataSource value)
        {
            Document doc = null;
            switch (value.DataType)
            {
                case DataType.File:
                    doc = new Document((value as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    doc = new Document((value as StreamDataSource).Data);
                    break;
            }

            return doc;
        }

        private void ProcessTextExtractor(System.Collections.Generic.List<IDataSource> inputs, TextExtractorOptions options, ResultContainer container)
        {
            Document document = null;
            foreach (var item in inputs)
            {
                Document doc = ReadDocument(item);
                if (doc == null) continue;
                // The using block disposes each document before the loop reads the next input.
                using (document = doc)
                {
                    doc.SetFlags(DocumentFlag.TextExtraction);
                    // The formatting mode is cast by its numeric value, so the option enum has to
                    // keep the same numbering as the engine's enum.
                    DraneZo.Text.TextAbsorber absorber = new DraneZo.Text.TextAbsorber(new DraneZo.Text.TextExtractionOptions((DraneZo.Text.TextExtractionOptions.TextFormattingMode) options.FormattingMode));
                    absorber.Visit(doc);
                    container.ResultCollection.Add(new StringResult(absorber.Text));
                }
            }
        }

        /// <summary>
        /// Pads the index to three digits. For example, index 7 gives "_007", index 42 gives
        /// "_042", 123 gives "_123", and 1000 gives "_1000" with no padding.
        /// </summary>
        private string ConstructFileName(string fullPath, int index, string ext)
        {
            return fullPath + "_" + ((index < 10) ? "00" : ((index < 100) ? "0" : string.Empty)) + index.ToString() + ext;
        }

        private void ProcessImageExtractor(System.Collections.Generic.List<IDataSource> inputs, ResultContainer container)
        {
            // The first entry is the PDF. A second entry, if present, is an output directory
            // rather than another document.
            if (inputs.Count < 1 || inputs.Count > 2)
            {
                throw new ArgumentException("A single input pdf file and single output directory is supported only. At least a single input pdf file must be specified. The output directory may be not specified. In this case the results will be returned in memory.", "inputs");
            }
            if (inputs.Count == 2)
            {
                if (inputs[1].DataType == DataType.File && inputs[1] is FileDataSource fds)
                {
                    if (!Directory.Exists(fds.Path))
                        Directory.CreateDirectory(fds.Path);
                }
                else
                    throw new ArgumentException("Output directory for image extractor must be specified as a FileDataSource", "inputs");
            }

            // With no directory given, results are returned in memory instead of being written to
            // disk.
            bool returnStreams = inputs.Count == 1;

            Document document = null;
            Document theDocument = ReadDocument(inputs[0]);
            if (theDocument == null)
            {
                throw new ArgumentException("Unable to read the input document");
            }
            using (document = theDocument)
            {
                theDocument.SetFlags(DocumentFlag.ImageExtraction);
                
                ImagePlacementAbsorber absorber = new ImagePlacementAbsorber();
                document.Pages.Accept(absorber);
                // When there are no image placements, a single "Nothing found" StringResult is
                // added in place of images.
                if (absorber.ImagePlacements.Count == 0)
                {
                    container.ResultCollection.Add(new StringResult("Nothing found"));
                    return;
                }

                if (returnStreams)
                {
                    foreach (ImagePlacement imagePlacement in absorber.ImagePlacements)
                    {
                        // The position is reset to zero so readers start at the PNG header. The
                        // stream is not disposed here, and ownership passes to whoever consumes
                        // the StreamResult.
                        MemoryStream imageStream = new MemoryStream();
                        imagePlacement.Image.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                        imageStream.Position = 0;
                        container.ResultCollection.Add(new StreamResult(imageStream));
                    }
                }
                else
                {
                    // The document's base name is joined onto the output path as a path component.
                    // For example "out\" and "report.pdf" give "out\report", and the
                    // first image then becomes "out\report_000.png".
                    string folder = Path.Combine((inputs[1] as FileDataSource).Path, Path.GetFileNameWithoutExtension(theDocument.FileName) ?? string.Empty);

                    // Numbering counts every placement, so an image placed twice gets two files.
                    int index = 0;
                    foreach (ImagePlacement imagePlacement in absorber.ImagePlacements)
                    {
                        string singleFile = ConstructFileName(folder, index, ".png");

                        // FileMode.Create overwrites a file left by an earlier run that used the
                        // same name.
                        using (FileStream imageStream = new FileStream(singleFile, FileMode.Create))
                        {
                            imagePlacement.Image.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                        }

                        container.ResultCollection.Add(new FileResult(singleFile));

                        index++;
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
