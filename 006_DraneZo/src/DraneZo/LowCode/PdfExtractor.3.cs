/*
 * Runs text or image extraction over PDF inputs, choosing which by the concrete options type, and
 * collects everything in one ResultContainer. Text extraction opens each input in turn and adds
 * one string result per document. Image extraction takes one PDF plus an optional output folder.
 * It returns the images as PNG memory streams, or writes them as numbered PNG files and returns
 * their paths. Each document is disposed once its pass is done.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Text;

namespace DraneZo.LowCode
{
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <summary>
        /// TextExtractorOptions is tested before ImageExtractorOptions; any other options type
        /// throws InvalidOperationException.
        /// </summary>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            var result = new ResultContainer();

            if (pdfExtractorOptions is TextExtractorOptions textExtractorOptions)
            {
                ProcessTextExtraction(((IInputProvider) pdfExtractorOptions).Inputs, textExtractorOptions, result);
            }
            else if (pdfExtractorOptions is ImageExtractorOptions)
            {
                ProcessImageExtraction(((IInputProvider) pdfExtractorOptions).Inputs, result);
            }
            else
            {
                throw new InvalidOperationException(ResourceStrings.GetString("ex_unknown_extractor_options_type"));
            }

            return result;
        }

        /// <summary>
        /// Returns null for a data type other than file or stream, so callers can decide whether to
        /// skip that input or throw.
        /// </summary>
        private Document OpenDocument(IDataSource dataSource)
        {
            Document document = null;
            switch (dataSource.DataType)
            {
                case DataType.File:
                    document = new Document(((FileDataSource) dataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document(((StreamDataSource) dataSource).Data);
                    break;
            }

            return document;
        }

        /// <summary>
        /// Inputs that cannot be opened are skipped without a result, so the result count can be
        /// lower than the input count.
        /// </summary>
        private void ProcessTextExtraction(List<IDataSource> inputs, TextExtractorOptions textOptions,
            ResultContainer result)
        {
            foreach (var @in in inputs)
            {
                var document = OpenDocument(@in);
                if (document == null)
                {
                    continue;
                }

                using (var _ = document)
                {
                    document.EnsureFontsAreEmbedded(ProcessingLevel.TextExtraction);

                    // The formatting mode is converted between the two enums by its numeric value,
                    // so both enums must keep the same numbering.
                    var textAbsorber = new TextAbsorber(new TextExtractionOptions(
                        (TextExtractionOptions.TextFormattingMode) textOptions.FormattingMode));
                    textAbsorber.Visit(document);

                    result.ResultCollection.Add(new StringResult(textAbsorber.Text));
                }
            }
        }

        /// <summary>
        /// Pads the number to three digits: 7 gives "name_p007.png", 42 gives "name_p042.png", and
        /// 123 or more is used as is, as in "name_p123.png".
        /// </summary>
        private string SetPageNumber(string fileName, int pageIndex, string imageExtension)
        {
            return fileName + "_p" + (pageIndex < 10 ? "00" : pageIndex < 100 ? "0" : string.Empty) +
                   pageIndex + imageExtension;
        }

        private void ProcessImageExtraction(List<IDataSource> inputs, ResultContainer result)
        {
            // Input 0 is the PDF; an optional input 1 names the output folder, which is created if
            // it does not exist.
            if (inputs.Count < 1 || inputs.Count > 2)
            {
                throw new ArgumentException(ResourceStrings.GetString("ex_invalid_input_param_count_for_image_extraction"),
                    nameof(inputs));
            }

            FileDataSource outputDirectory = null;

            if (inputs.Count == 2)
            {
                if (inputs[1].DataType != DataType.File || !(inputs[1] is FileDataSource))
                {
                    throw new ArgumentException(
                        ResourceStrings.GetString("ex_invalid_input_type_for_image_extraction_output_folder"),
                        ResourceStrings.GetString("input_for_image_extraction_output_folder_param_name"));
                }

                outputDirectory = (FileDataSource) inputs[1];
                if (!Directory.Exists(outputDirectory.Path))
                {
                    Directory.CreateDirectory(outputDirectory.Path);
                }
            }

            // With a single input there is no folder, so the images are returned in memory instead
            // of written to disk.
            var containerMode = inputs.Count == 1;
            var document = OpenDocument(inputs[0]);
            if (document == null)
            {
                throw new ArgumentException(ResourceStrings.GetString("ex_invalid_pdf_input_type"));
            }

            using (var _ = document)
            {
                document.EnsureFontsAreEmbedded(ProcessingLevel.ImageExtraction);

                var images = new ImagePlacementAbsorber();
                document.Pages.Accept(images);
                // When there are no images, a warning string is added as the only result and no
                // files or streams are created.
                if (images.ImagePlacements.Count == 0)
                {
                    result.ResultCollection.Add(new StringResult((ResourceStrings.GetString("wrn_no_images_found"))));
                    return;
                }

                if (containerMode)
                {
                    foreach (var imagePlacement in images.ImagePlacements)
                    {
                        var memoryStream = new MemoryStream();
                        imagePlacement.Image.Save(memoryStream, ImageFormat.Png);
                        // Rewinds the stream after saving so the consumer reads the PNG from its
                        // first byte.
                        memoryStream.Position = 0;
                        result.ResultCollection.Add(new StreamResult(memoryStream));
                    }
                }
                else
                {
                    // If the document name comes back null, the prefix is the folder alone, so the
                    // files are named "_p000.png", "_p001.png" and so on.
                    var prefixName = Path.Combine(((FileDataSource) inputs[1]).Path,
                        Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                    // Counts the saved images from 0, so the number in each file name is the
                    // image's position in the placement list.
                    var i = 0;
                    foreach (var imagePlacement in images.ImagePlacements)
                    {
                        var imageFileName = SetPageNumber(prefixName, i, ".png");
                        using (var fileStream = new FileStream(imageFileName, FileMode.Create))
                        {
                            imagePlacement.Image.Save(fileStream, ImageFormat.Png);
                        }

                        result.ResultCollection.Add(new FileResult(imageFileName));
                        i++;
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
