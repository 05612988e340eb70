/*
 * Converts one PDF input into raster images, either one image per page or a single multi-frame
 * TIFF, and collects the results. Process accepts only PdfToImageOptions and hands them to
 * ConversionImpl. ConversionImpl opens the document through GetDocument, lets the subclass apply
 * its flags via PostProcessDocument, picks the pages and asks the options for a page device. The
 * options object carries the inputs, a single output slot that chooses between in-memory streams
 * and files in a directory, the page list and the resolution. Subclasses supply the file
 * extension, the device and the TIFF choice.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <exclude/>
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        /// <exclude/>
        internal abstract string GetFileExtension();

        /// <exclude />
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            PdfToImageOptions actualOptions;

            ResultContainer resultContainer = new ResultContainer();

            // Any other options type, including null, falls through to the
            // InvalidOperationException below.
            if ((actualOptions = pdfImageOptions as PdfToImageOptions) != null)
            {
                ConversionImpl(actualOptions, resultContainer);
                return resultContainer;
            }

            throw new InvalidOperationException("PdfToImageOptions expected.");
        }

        /// <summary>
        /// Returns null for data types other than File and Stream; ConversionImpl turns that null
        /// into an ArgumentException.
        /// </summary>
        private Document GetDocument(IDataSource inputSource)
        {
            Document document = null;
            switch (inputSource.DataType)
            {
                case DataType.File:
                    FileDataSource fileDataSource = inputSource as FileDataSource;
                    document = new Document(fileDataSource.Path);
                    break;

                case DataType.Stream:
                    var streamDataSource = inputSource as StreamDataSource;
                    document = new Document(streamDataSource.Data);
                    break;

                default:
                    break;
            }

            return document;
        }

        /// <summary>
        /// Pads the page number to four digits only below 100: base "out/doc", page 5 and ".png"
        /// give "out/doc-0005.png", page 42 gives "out/doc-0042.png", and pages from 100 up are
        /// appended as they are.
        /// </summary>
        private static string AssembleFileName(string filePath, int pageNumber, string extension)
        {
            return new System.Text.StringBuilder(filePath).Append("-")
                .Append(pageNumber < 10 ? "000" : pageNumber < 100 ? "00" : string.Empty)
                .Append(pageNumber)
                .Append(extension)
                .ToString();
        }

        /// <summary>
        /// Names a multi-frame file by its first and last listed pages, so "out/doc" with pages 2
        /// and 7 gives "out/doc-2_7" plus the extension.
        /// </summary>
        private static string AssembleFileName(string filePath, int firstPageNumber, int lastPageNumber, string extension)
        {
            return new System.Text.StringBuilder(filePath).Append("-")
                .Append(string.Format("{0}_{1}", firstPageNumber, lastPageNumber))
                .Append(extension)
                .ToString();
        }

        private void ConversionImpl(PdfToImageOptions pdfToImageOptions, ResultContainer resultContainer)
        {
            var inputs = pdfToImageOptions.Inputs;

            // Exactly one input is accepted; zero or several inputs throw before any directory or
            // document is touched.
            if (inputs.Count != 1)
            {
                throw new ArgumentException("The only input is expected.");
            }

            // The output directory is created up front so the FileStreams opened later can be
            // written into it.
            if (pdfToImageOptions.GetOutputDirectory() != null && !Directory.Exists(pdfToImageOptions.GetOutputDirectory().Path)) Directory.CreateDirectory(pdfToImageOptions.GetOutputDirectory().Path);
            Document pdfDocument = GetDocument(inputs[0]);

            if (pdfDocument == null)
            {
                throw new ArgumentException("Inputs should can contain FileDataSource or StreamDataSource.");
            }

            // The document is disposed once all pages are written, and also when a device or file
            // operation throws.
            using (pdfDocument)
            {
                PostProcessDocument(pdfDocument);
                var pageList = pdfToImageOptions.PageList;
                // Pages are 1-based. A null or empty list means every page from 1 to Pages.Count,
                // so a 3-page document yields [1, 2, 3]. An explicit list is only range-checked,
                // so its order and any duplicates are kept.
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new System.Collections.Generic.List<int>();
                    for (int pg = 1; pg <= pdfDocument.Pages.Count; pg++)
                    {
                        pageList.Add(pg);
                    }
                }
                else
                {
                    foreach (int pg in pageList)
                    {
                        if (pg < 1 || pg > pdfDocument.Pages.Count)
                        {
                            throw new ArgumentException("Page index is out of range.");
                        }
                    }
                }

                // One device instance serves every page of this conversion.
                var pageDevice = pdfToImageOptions.GetPageDevice();

                // With no output directory set, results are MemoryStreams added to the container
                // in page-list order.
                if (pdfToImageOptions.GetOutputDirectory() == null)
                {
                    // When the subclass requests TIFF output, the device is cast to TiffDevice, so
                    // such subclasses must return one from GetPageDevice.
                    bool twoDimensional = pdfToImageOptions.UseTiffOutput();
                    if (twoDimensional)
                    {
                        // single file for all output pages
                        MemoryStream memStream = new MemoryStream();
                        ((Devices.TiffDevice)pageDevice).WriteFrames(pdfDocument, pageList, memStream);
                        resultContainer.ResultCollection.Add(new StreamResult(memStream));
                    }
                    else
                    {
                        // many files. One files per output page.
                        foreach (int pg in pageList)
                        {
                            MemoryStream memStream = new MemoryStream();
                            pageDevice.Process(pdfDocument.Pages[pg], memStream);
                            resultContainer.ResultCollection.Add(new StreamResult(memStream));
                        }
                    }
                }
                else
                {
                    bool twoDimensional = pdfToImageOptions.UseTiffOutput();
                    // File names start from the output directory joined with the document's file
                    // name minus its extension.
                    string baseFileName = Path.Combine(pdfToImageOptions.GetOutputDirectory().Path, Path.GetFileNameWithoutExtension(pdfDocument.FileName));
                    if (twoDimensional)
                    {
                        // single file for all output pages
                        Devices.TiffDevice multipageDevice = (Devices.TiffDevice)pageDevice;

                        // pageList[0] and the last entry name the file, so for an unsorted list
                        // they need not be the lowest and highest pages.
                        string fileName = AssembleFileName(baseFileName, pageList[0], pageList[pageList.Count - 1], GetFileExtension());

                        // FileMode.Create overwrites an existing file with the same name.
                        using (var stream = new FileStream(fileName, FileMode.Create))
                        {
                            multipageDevice.WriteFrames(pdfDocument, pageList, stream);
                        }

                        resultContainer.ResultCollection.Add(new FileResult(fileName));
                    }
                    else
                    {
                        // many files. One files per output page.
                        foreach (int pg in pageList)
                        {
                            string fileName = AssembleFileName(baseFileName, pg, GetFileExtension());

                            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                            {
                                pageDevice.Process(pdfDocument.Pages[pg], stream);
                            }

                            resultContainer.ResultCollection.Add(new FileResult(fileName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once on the opened document before any page is rendered; subclasses replace the
        /// flag they need.
        /// </summary>
        internal virtual void PostProcessDocument(Document pdfDocument)
        {
            pdfDocument.ApplyFlags(DocumentFlags.ImageConversion);
        }

        /// <exclude />
        public void Dispose()
        {
        }
    }

    /// <exclude />
    public abstract class PdfToImageOptions : IPluginOptions, IHasInputs, IHasOutputs
    {
        private readonly System.Collections.Generic.List<IDataSource> _inputs;
        private System.Collections.Generic.List<IDataSource> _outputs;
        private readonly string _operationName;
        /// <exclude />
        protected const int defaultOutputImageResolution = 300;
        /// <exclude />
        protected const int defaultOutputImageJpegQuality = 100;

        private System.Collections.Generic.List<int> _pageList;
        private int _outputResolution;

        /// <summary>
        /// The outputs list always holds exactly one slot, and null in it means results are
        /// returned as streams instead of files.
        /// </summary>
        internal PdfToImageOptions()
        {
            _inputs = new System.Collections.Generic.List<IDataSource>();
            _outputs = new System.Collections.Generic.List<IDataSource>();
            _outputs.Add(null);
        }

        /// <inheritdoc />
        public System.Collections.Generic.List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <inheritdoc />
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <inheritdoc />
        public void AddOutput(IDataSource saveDataSource)
        {
            // Only the one slot is kept, so a later call replaces the earlier output. Stream
            // outputs are refused because file names are built from a directory path.
            if (saveDataSource is StreamDataSource)
            {
                throw new ArgumentException("StreamDataSource is not supported for GetPdfOptions");
            }
            _outputs[0] = saveDataSource;
        }

        /// <inheritdoc />
        public virtual string OperationName
        {
            get { return this._operationName; }
        }

        /// <inheritdoc />
        public System.Collections.Generic.List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        internal virtual bool UseTiffOutput()
        {
            return false;
        }

        /// <summary>
        /// The cast means slot 0 must be null or a FileDataSource.
        /// </summary>
        internal FileDataSource GetOutputDirectory()
        {
            return (FileDataSource)_outputs[0];
        }


        /// <exclude />
        public enum ImageConversionMode
        {
            /// <exclude />
            None
        }

        /// <exclude />
        public ImageConversionMode ConversionMode { get { return ImageConversionMode.None; } }

        /// <exclude />
        public System.Collections.Generic.List<int> PageList { get { return _pageList; } set { _pageList = value; } }
        /// <exclude />
        public int OutputResolution { get { return _outputResolution; } set { _outputResolution = value; } }

        /// <summary>
        /// Called once per conversion in ConversionImpl; implementations pick the device and its
        /// resolution.
        /// </summary>
        internal abstract DraneZo.Devices.PageDevice GetPageDevice();
    }
}
