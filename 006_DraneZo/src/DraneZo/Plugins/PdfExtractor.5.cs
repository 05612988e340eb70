/*
 * Runs text or image extraction over PDF documents named by plugin options and gathers the outcome
 * in a ResultContainer. Process chooses the operation from the concrete options type, Load turns a
 * data source into a Document, and each operation adds one result per document for text or one per
 * image for images. Image extraction either returns PNG streams in memory or, when a second input
 * names a directory, writes numbered PNG files there and returns their paths.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Imaging;
using DraneZo.Text;

namespace DraneZo.Plugins
{
    abstract public class PdfExtractor : IPlugin, IDisposable
    {
        #region Interface methods
        /// <summary>
        /// Text options are tested first; options that are neither text nor image options throw
        /// InvalidOperationException, and the inputs come from the IPluginHost view of the same
        /// options object.
        /// </summary>
        public ResultContainer Process(IPluginOptions pdfExtractorOptions)
        {
            ResultContainer resultContainer = new ResultContainer();

            // Choose the proper  operation type: text or images extraction using Inputs specified in options.
            TextExtractorOptions textExtractorOptions = pdfExtractorOptions as TextExtractorOptions;
            if (textExtractorOptions != null)
                OperationExtractText((pdfExtractorOptions as IPluginHost).Inputs, textExtractorOptions, resultContainer);
            else
            {
                if (pdfExtractorOptions is ImageExtractorOptions)
                    OperationExtractImages((pdfExtractorOptions as IPluginHost).Inputs, resultContainer);
                else
                    throw new System.InvalidOperationException("Only text and images extraction supported");
            }

            return resultContainer;
        }
        #endregion

        // Loads pdf document from data source
        #region Private methods
        private Document Load(IDataSource dataSource)
        {
            // Stays null for any data type other than File or Stream; text extraction then skips
            // that input while image extraction throws.
            Document document = null;

            switch (dataSource.DataType)
            {
                case DataType.File: document = new Document((dataSource as FileDataSource).Path); break;
                case DataType.Stream: document = new Document((dataSource as StreamDataSource).Data); break;
            }

            return document;
        }

        // Saves extracted text to StringResult
        private void OperationExtractText(List<IDataSource> inputs, TextExtractorOptions textExtractorOptions, ResultContainer resultContainer)
        {
            // Inputs that load as null are skipped silently, so there can be fewer StringResults
            // than inputs; results keep input order.
            Document document = null;
            foreach (var elem in inputs)
            {
                document = Load(elem);
                if (document != null)
                {
                    using (var document1 = document)
                        {
                            document.Optimize(DocumentFlag.TextExtraction);

                            // The formatting mode is converted by casting between two enums, which
                            // depends on their underlying values lining up.
                            TextAbsorber textAbsorb = new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)textExtractorOptions.FormattingMode));
                            textAbsorb.Visit(document);

                            resultContainer.ResultCollection.Add(new StringResult(textAbsorb.Text));
                        }   
                }
            }
        }

        /// <summary>
        /// Pads the index to three digits: with ".png", index 7 gives "&lt;base&gt;-Image007.png",
        /// 42 gives "&lt;base&gt;-Image042.png", and 123 or above is used unpadded, as in
        /// "&lt;base&gt;-Image123.png".
        /// </summary>
        private string CreateImageFileName(string pathAndName, int imageidx, string ext)
        {
            string imageFileName = pathAndName + "-Image";
            imageFileName += imageidx < 10 ? "00" : imageidx < 100 ? "0" : "";
            imageFileName += imageidx.ToString() + ext;
            return imageFileName;
        }

        private void OperationExtractImages(List<IDataSource> inputs, ResultContainer resultContainer)
        {
            // One input means images are returned as streams; two means the second input is the
            // output directory; any other count throws.
            if (inputs.Count < 1 || inputs.Count > 2)
                throw new ArgumentException("2 parameters required", "inputs");

            bool saveToFile = (inputs.Count == 2);
            FileDataSource pathSource = null;

            // Checks correctness of path specified in second input element, 
            // creates it if it is absent and doesn't contain specified path.
            if (saveToFile)
            {
                // The assignment inside the condition keeps the FileDataSource so its path can
                // build the image file names later.
                if (inputs[1].DataType == DataType.File && (pathSource = (inputs[1] as FileDataSource)) != null)
                {
                    if (Directory.Exists(pathSource.Path) == false) Directory.CreateDirectory(pathSource.Path);
                }
                else throw new ArgumentException("Second input should be a path for saving images.", "inputs[1]");
            }

            Document document = Load(inputs[0]);
            if (document != null)
            {
                using (var document1 = document)
                {
                    document.Optimize(DocumentFlag.ImageExtraction);

                    // Performs image extraction.
                    ImagePlacementAbsorber imageAbsorb = new ImagePlacementAbsorber();
                    document.Pages.Accept(imageAbsorb);

                    if (imageAbsorb.ImagePlacements.Count == 0)
                    {
                        // A document without images still yields exactly one result, a message
                        // string, rather than an empty collection.
                        resultContainer.ResultCollection.Add(new StringResult("No images were found."));
                        return;
                    }
                    
                    // Saves extracted images as Streams.
                    if (saveToFile == false)
                    {
                        foreach (ImagePlacement aim in imageAbsorb.ImagePlacements)
                        {
                            var s = new MemoryStream();
                            aim.Image.Save(s, ImageFormat.Png);
                            // Rewinding to the start lets the caller read the PNG data without
                            // seeking; the streams are not disposed here and belong to the caller.
                            s.Position = 0;
                            resultContainer.ResultCollection.Add(new StreamResult(s));
                        }
                    }
                    else
                    {
                        // Images are named after the source file without its extension; if that
                        // gives null, only the "-ImageNNN.png" part remains inside the directory.
                        string pathAndName = Path.Combine(pathSource.Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);

                        // Saves extracted images as files.
                        int idx = 0;
                        foreach (ImagePlacement aim in imageAbsorb.ImagePlacements)
                        {
                            string imageFileName = CreateImageFileName(pathAndName, idx, ".png");
                            // FileMode.Create overwrites any existing file with the same generated
                            // name.
                            using (var imgFile = new FileStream(imageFileName, FileMode.Create))
                            {
                                aim.Image.Save(imgFile, ImageFormat.Png);
                            }
                            resultContainer.ResultCollection.Add(new FileResult(imageFileName));
                            ++idx;
                        }
                    }
                }

            }
            else throw new ArgumentException("Document is null");
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
