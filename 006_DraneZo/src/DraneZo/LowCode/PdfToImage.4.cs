/*
 * Renders the pages of one PDF input into image files or in-memory streams for a concrete image
 * format. Process checks the options type and hands off to ProcessSave. ProcessSave opens the
 * document from a file path or a stream, lets the subclass set processing flags and supply the
 * file extension, and gets the page device from the options. Pages come from the options' page
 * list or, when that list is empty, from the whole document. Output goes either to one multi-page
 * TIFF or to one output per page, and results are added to the container in page-list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Base class for all conversions from Pdf to image format.
    /// </summary>
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        /// <summary>
        /// Process converting pdf to image
        /// </summary>
        /// <param name="pdfImageOptions">Parameters of process</param>
        /// <exception cref="InvalidOperationException">If save option is invalid</exception>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            // Any other options type, null included, falls through to the exception; the result
            // container is created only after the type check passes.
            if (pdfImageOptions is PdfToImageOptions options)
            {
                ResultContainer result = new ResultContainer();
                ProcessSave(options, result);
                return result;
            }
            throw new InvalidOperationException("Unknown save options");
        }

        private Document GetDocument(IDataSource source)
        {
            Document document = null;
            // Source types other than file and stream leave the document null, which ProcessSave
            // rejects with an ArgumentException.
            switch (source.DataType)
            {
                case DataType.File:
                    document = new Document(((FileDataSource)source).Path);
                    break;

                case DataType.Stream:
                    document = new Document(((StreamDataSource)source).Data);
                    break;
            }

            return document;
        }

        private static string GetFilenameWithoutExtension(string pathPattern, int index, string pdfExtension)
        {
            // Pads the page number to three digits: pattern "out/report", index 7 and extension
            // ".png" give "out/report_007.png", index 42 gives "_042", and 1234 is written
            // unpadded.
            return pathPattern + "_" + ((index < 10) ? "00" + index
                : (index < 100 ? "0" + index : "" + index)) + pdfExtension;
        }
        private static string GetFilenameWithoutExtensionMultipage(string pathPattern, int startIndex, int endIndex, string pdfExtension)
        {
            // Uses the numbers as passed; ProcessSave gives the first and last entries of the page
            // list, so pages {2,3,5} make "_2-5" and an unsorted list {5,2} makes "_5-2".
            return pathPattern + "_" + String.Format("{0}-{1}", startIndex, endIndex) + pdfExtension;
        }
        
        private void ProcessSave(PdfToImageOptions options, ResultContainer result)
        {
            var inputs = options.Inputs;

            // Zero inputs and several inputs are both rejected, so only Inputs[0] is ever
            // converted.
            if (inputs.Count != 1)
            {
                throw new ArgumentException("You can save only one input document");
            }

            // A null output directory is not an error: it selects the in-memory branch further
            // down.
            if (options.GetOutputDirectory() != null && !Directory.Exists(options.GetOutputDirectory().Path))
                Directory.CreateDirectory(options.GetOutputDirectory().Path);

            var inputDocument = GetDocument(inputs[0]);
            if (inputDocument == null)
                throw new ArgumentException("Source document is not correct");

            using (var document = inputDocument)
            {
                // Runs before any page is rendered, so flags set by a subclass, such as the PNG
                // ones, apply to every page.
                ConfigureDocument(inputDocument);

                var pageList = options.PageList;
                // Page numbers are 1-based: a 3-page document with no list converts pages 1, 2 and
                // 3.
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new List<int>();
                    for (int i = 1; i <= inputDocument.Pages.Count; ++i)
                    {
                        pageList.Add(i);
                    }
                }
                else
                {
                    // check range
                    foreach (int index in pageList)
                    {
                        // Duplicate numbers pass this check, and each occurrence is rendered
                        // again.
                        if (index < 1 || index > inputDocument.Pages.Count)
                            throw new ArgumentException("One of page numbers for convert is out of range");
                    }
                }

                PageDevice device = options.CreatePageDevice();
                if (options.GetOutputDirectory() == null)
                {
                    if (options.UseSingleOutputFile())
                    {
                        MemoryStream savedData = new MemoryStream();
                        // Single-output mode requires CreatePageDevice to return a TiffDevice; any
                        // other device makes this cast throw InvalidCastException.
                        TiffDevice d = (TiffDevice)device;
                        d.ProcessPages(inputDocument, pageList, savedData);
                        result.ResultCollection.Add(new StreamResult(savedData));
                        return;
                    }
                    foreach (int pageIndex in pageList)
                    {
                        MemoryStream savedData = new MemoryStream();
                        device.Process(inputDocument.Pages[pageIndex], savedData);
                        result.ResultCollection.Add(new StreamResult(savedData));
                    }
                    return;
                }

                // Output names start from the input document's file name without its extension,
                // placed in the output directory.
                string resultedFile = Path.Combine(options.GetOutputDirectory().Path,
                    Path.GetFileNameWithoutExtension(inputDocument.FileName));

                
                if (options.UseSingleOutputFile())
                {
                    TiffDevice d = (TiffDevice)device;

                    String currentResultedFile = GetFilenameWithoutExtensionMultipage(resultedFile, pageList[0],
                        pageList[pageList.Count - 1], GetOutputExtension());
                    // FileMode.Create overwrites any existing file of the same name.
                    using (var stream = new FileStream(currentResultedFile, FileMode.Create))
                        d.ProcessPages(inputDocument, pageList, stream);
                    result.ResultCollection.Add(new FileResult(currentResultedFile));
                    return;
                }
                foreach (int pageIndex in pageList)
                {
                    var currentResultedFile = GetFilenameWithoutExtension(resultedFile,
                        pageIndex, GetOutputExtension());
                    using (var oStream = new FileStream(currentResultedFile, FileMode.Create))
                        device.Process(inputDocument.Pages[pageIndex], oStream);
                    result.ResultCollection.Add(new FileResult(currentResultedFile));
                }
            }
        }
        
        /// <summary>
        /// Prepares the document before the images are generated
        /// </summary>
        /// <param name="doc">Source document</param>
        internal virtual void ConfigureDocument(Document doc)
        {
            // Default flags for image conversion; subclasses can override this to set
            // format-specific flags instead.
            doc.SetProcessingFlags(ProcessingFlags.PdfToImage);
        }

        /// <summary>
        /// Supplies the extension appended to every output file name built by ProcessSave.
        /// </summary>
        internal abstract string GetOutputExtension();

        /// <summary>
        /// Dispose all allocated resources
        /// </summary>
        public void Dispose(){}
    }
}
