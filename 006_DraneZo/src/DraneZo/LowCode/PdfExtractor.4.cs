using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Abstract class for extraction content from a PDF document.
    /// </summary>
    public abstract class PdfExtractor : IPlugin, IDisposable
    {
        /// <summary>
        /// Extracts content from input pdf document(s).
        /// </summary>
        /// <param name="pdfExtractorOptions">Options</param>
        /// <returns>The container with the extraction results.</returns>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            ResultContainer result = new ResultContainer();
            // TextExtractorOptions is tested first. Only the text branch needs the options object,
            // for its formatting mode; the image branch uses the inputs alone.
            if (pdfExtractorOptions is TextExtractorOptions)
                TextExtractor((pdfExtractorOptions as IInputOptions).Inputs, pdfExtractorOptions as TextExtractorOptions, result);
            else if (pdfExtractorOptions is ImageExtractorOptions)
                ImageExtractor((pdfExtractorOptions as IInputOptions).Inputs, result);
            else
                throw new InvalidOperationException(ExceptionMessages.IncorrectOptionsClass);
            return result;
        }

        /// <summary>
        /// Converts an instance of <see cref="IDataSource"/> to a <see cref="Document"/> instance.
        /// </summary>
        /// <param name="ds">pdf data source</param>
        /// <returns>The opened document, or null for an unsupported source type.</returns>
        private Document CreateDocumentFromDataSource(IDataSource ds)
        {
            // Null for any data type other than File or Stream. The text extractor skips such
            // sources, while the image extractor throws.
            Document doc = null;
            switch (ds.DataType)
            {
                case DataType.File:
                    doc = new Document(((FileDataSource)ds).Path);
                    break;
                case DataType.Stream:
                    doc = new Document(((StreamDataSource)ds).Data);
                    break;
            }
            return doc;
        }

        /// <summary>
        /// Extracts text from a pdf document.
        /// </summary>
        /// <param name="inputs">The list of input pdf data sources</param>
        /// <param name="container">List of result items.</param>
        private void TextExtractor(List<IDataSource> inputs, TextExtractorOptions current, ResultContainer container)
        {
            Document doc = null;   // working document object with input pdf data
            foreach (IDataSource ds in inputs)
            {
                doc = CreateDocumentFromDataSource(ds);
                // Skipped sources add no result, so the result count can be lower than the input
                // count. Results are added one string per opened document, in input order.
                if (doc == null) continue;
                using (doc)
                {
                    doc.TryRemovePjs(ProcessingFlags.TextExtraction);
                    // This cast goes by numeric value, so both formatting-mode enums must keep
                    // matching values.
                    var textAsborber = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode) current.FormattingMode));
                    textAsborber.Visit(doc);
                    container.ResultCollection.Add(new StringResult(textAsborber.Text));
                }
            }
        }

        /// <summary>
        /// Pads the index to three digits. With path "out/doc", i 7 and ext ".png" the result is
        /// "out/doc_007.png"; i 42 gives "_042". From 100 up there is no padding, so 1234 gives
        /// "_1234".
        /// </summary>
        private string GeneratePngName(string path, int i, string ext)
        {
            var sIdx = string.Concat(path, "_");
            var sI = i < 10
                ? "00"
                : (i < 100 ? "0" : string.Empty);
            var result = sIdx + sI + i + ext;
            return result;
        }

        /// <summary>
        /// Extracts images from a pdf document.
        /// </summary>
        /// <param name="inputs">The list of input pdf data sources</param>
        /// <param name="container">List of result items.</param>
        private void ImageExtractor(List<IDataSource> inputs, ResultContainer container)
        {
            System.IO.FileStream fs;
            System.IO.MemoryStream ms;
            // The first input is the PDF. An optional second input names the folder where image
            // files are written.
            if (!(inputs.Count >= 1 && inputs.Count <= 2))
                throw new ArgumentException(ExceptionMessages.NotCorrectSourceCount,
                    ExceptionMessages.NotCorrectSourceCountParameterName);
            FileDataSource fds = null;
            if (inputs.Count == 2)
            {
                // The folder must be given as a file data source; its Path is used as a directory
                // and is created if it does not exist.
                if (inputs[1].DataType == DataType.File)
                {
                    fds = inputs[1] as FileDataSource;
                }
                if (fds == null)
                {
                    throw new ArgumentException(
                        ExceptionMessages.NotCorrectImgFileDestination,
                        ExceptionMessages.NotCorrectImgFileDestinationParameterName);
                }
                if (!Directory.Exists(fds.Path))
                {
                    System.IO.Directory.CreateDirectory(fds.Path);
                }
            }
            // With one input, images come back as in-memory PNG streams. With two, they are
            // written as files.
            bool needAddReslutToOutputCollection = inputs.Count == 1;
            var document = CreateDocumentFromDataSource(inputs[0]);
            if (document == null)
            {
                throw new ArgumentException(ExceptionMessages.NotCorrectSourceType);
            }

            using (document)
            {
                document.TryRemovePjs(ProcessingFlags.ImageExtraction);
                var absorber = new ImagePlacementAbsorber();
                document.Pages.Accept(absorber);
                // With no images, a single string result holds the message instead of an empty
                // collection, so callers must check the result type.
                if (absorber.ImagePlacements.Count == 0)
                {
                    container.ResultCollection.Add(new StringResult(ExceptionMessages.NoImagesFoundOnPages));
                    return;
                }
                if (needAddReslutToOutputCollection)
                {
                    foreach (ImagePlacement ip in absorber.ImagePlacements)
                    {
                        ms = new System.IO.MemoryStream();
                        {
                            ip.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            ms.Position = 0;
                            container.ResultCollection.Add(new StreamResult(ms));
                        }
                    }
                    return;
                }

                // Folder path and file name are joined with Path.Combine, so the folder Path may
                // be given with or without a trailing separator.
                var baseName = Path.Combine(((FileDataSource)inputs[1]).Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                // One file per placement, numbered from 0 in placement order. An image placed more
                // than once is saved once per placement.
                int i = 0;
                foreach (ImagePlacement ip in absorber.ImagePlacements)
                {
                    var imageFileName = GeneratePngName(baseName, i, ExceptionMessages.ImageFileExport);
                    // FileMode.Create overwrites a file of the same name from an earlier run.
                    using (fs = new System.IO.FileStream(imageFileName, FileMode.Create))
                    {
                        ip.Image.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    container.ResultCollection.Add(new FileResult(imageFileName));
                    i++;
                }
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with
        /// freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
