/*
 * Runs text or image extraction on PDF inputs and collects the outcome in a ResultContainer.
 * Process picks the path by the options' runtime type: TextExtractorOptions leads to text
 * extraction, ImageExtractorOptions to image extraction, and any other type throws
 * InvalidOperationException. Both paths open their inputs through ReadInputFileToPdf and apply the
 * runtime license before reading a document. Dispose holds no resources.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Plugins
{
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            ResultContainer result = new ResultContainer();
            if (!(pdfExtractorOptions is TextExtractorOptions options))
            {
                if (pdfExtractorOptions is ImageExtractorOptions)
                {
                    DoImageExtraction((pdfExtractorOptions as IInputCollector)?.Inputs, result);
                    return result;
                }

                throw new InvalidOperationException("Incorrect PdfExtractorOptions type");
            }

            DoTextExtraction((pdfExtractorOptions as IInputCollector)?.Inputs, options, result);
            return result;
        }
        
        /// <summary>
        /// Returns null for any data type other than File or Stream, and callers must check for
        /// that.
        /// </summary>
        private Document ReadInputFileToPdf(IDataSource input)
        {
            Document pdf = null;
            switch (input.DataType)
            {
                case DataType.File:
                    pdf = new Document((input as FileDataSource)?.Path);
                    break;

                case DataType.Stream:
                    pdf = new Document((input as StreamDataSource)?.Data);
                    break;
            }

            return pdf;
        }
        /// <summary>
        /// Adds one StringResult per readable input, in input order; an input that yields no
        /// document is skipped and adds no result.
        /// </summary>
        private void DoTextExtraction(List<IDataSource> inputs, TextExtractorOptions options, ResultContainer result)
        {
            Document inputDocument = null;
            foreach (var dataSource in inputs)
            {
                var input = dataSource;
                Document doc = ReadInputFileToPdf(input);
                if (doc == null) continue;
                // Each document is disposed right after its text is read, before the next input is
                // opened.
                using (inputDocument = doc)
                {
                    inputDocument.EnsureRuntimeLicense(AssemblyInfo.TextExtractor);
                    // The cast maps the formatting mode by numeric value, so both enums must keep
                    // matching values.
                    var textAbsorber = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)options.FormattingMode));
                    textAbsorber.Visit(inputDocument);
                    result.ResultCollection.Add(new StringResult(textAbsorber.Text));
                }
            }
        }
        /// <summary>
        /// Pads the index with zeros to four digits while it is below 100. For example, name "doc",
        /// id 7 and ".png" give "doc-0007.png", and id 42 gives "doc-0042.png"; from 100 upward no
        /// padding is added.
        /// </summary>
        private string BuildImageName(string projectName, int imgId, string imgExt)
        {
            return projectName + '-' + (imgId < 10 ? @"000" : (imgId < 100 ? @"00" : string.Empty)) + imgId.ToString() + imgExt;
        }

        /// <summary>
        /// The first input is the PDF, and an optional second File input names the output
        /// directory, which is created if missing. With one input each image becomes a PNG
        /// MemoryStream result; with two, each image is written as a PNG file and a FileResult
        /// carries its path.
        /// </summary>
        private void DoImageExtraction(List<IDataSource> inputs, ResultContainer result)
        {
            Document inputDocument;
            if (inputs.Count < 1 || inputs.Count > 2)
                throw new ArgumentException(@"Must be exactly one or two operands in ImageExtraction operator.", @"inputs");
            if (inputs.Count == 2)
            {
                if (inputs[1].DataType == DataType.File && inputs[1] is FileDataSource outDir)
                {
                    if (!Directory.Exists(outDir.Path)) Directory.CreateDirectory(outDir.Path);
                }
                else throw new ArgumentException(@"Output destination must be directory", @"outDir");
            }

            var saveToResultCollection = inputs.Count == 1;
            using (inputDocument = ReadInputFileToPdf(inputs[0]))
            {
                if (inputDocument == null) throw new ArgumentException(@"Input argument can be FileDataSource or StreamDataSource."); 
                inputDocument.EnsureRuntimeLicense(AssemblyInfo.ImageExtractor);
                var absorber = new ImagePlacementAbsorber();
                inputDocument.Pages.Accept(absorber);
                // With no images, a single StringResult message is the only result and nothing is
                // written.
                if (absorber.ImagePlacements.Count == 0)
                {
                    result.ResultCollection.Add(new StringResult(@"No one image to extract"));
                    return;
                }
                if (saveToResultCollection)
                {
                    foreach (var imagePlacement in absorber.ImagePlacements)
                    {
                        var outputStream = new MemoryStream();
                        imagePlacement.Image.Save(outputStream, ImageFormat.Png);
                        // Rewinds the stream so a reader of the result gets the image from its
                        // first byte.
                        outputStream.Position = 0;
                        result.ResultCollection.Add(new StreamResult(outputStream));
                    }
                }
                else
                {
                    // Output files are named after the document without its extension, inside the
                    // output directory: report.pdf gives report-0000.png, report-0001.png and so
                    // on. The ?? keeps a null name from reaching Path.Combine.
                    var fileName = Path.Combine((inputs[1] as FileDataSource).Path, Path.GetFileNameWithoutExtension(inputDocument.FileName) ?? string.Empty);
                    var i = 0;
                    foreach (var imagePlacement in absorber.ImagePlacements)
                    {
                        var outFileName = BuildImageName(fileName, i, @".png");
                        using (var outputStream = new FileStream(outFileName, FileMode.Create))
                            imagePlacement.Image.Save(outputStream, ImageFormat.Png);
                        result.ResultCollection.Add(new FileResult(outFileName));
                        i++;
                    }
                }
            }
        }
        public void Dispose()
        {
            // Do nothing
        }
    }
}
