/*
 * Renders pages of a single PDF input to images for one concrete image format. Process checks the
 * options type and hands off to Load. Load opens the document from a file path or stream, lets the
 * subclass configure it, and settles the page list. It then writes per-page memory streams, one
 * merged stream, or files in the output folder. Subclasses supply the extension and may override
 * ConfigureDocument, while the options object supplies the rendering device, the pages and whether
 * pages are merged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Each subclass fixes the file extension and may change how the loaded document caches
    /// resources.
    /// </summary>
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        /// <summary>
        /// Gets the extension of the image files.
        /// </summary>
        /// <returns>File extension.</returns>
        internal abstract string FileExtension();

        #region Public Methods

        /// <summary>
        /// Processes the operation specified by the <paramref name="pdfImageOptions"/>.
        /// </summary>
        /// <param name="pdfImageOptions">The options for the operation.</param>
        /// <returns>The container of the result of the operation.</returns>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            PdfToImageOptions options = null;

            ResultContainer result = new ResultContainer();

            // A null argument also fails this type test, so both null and any other options type
            // end in InvalidOperationException.
            if (pdfImageOptions is PdfToImageOptions img_opts)
                options = img_opts;
            else
                throw new InvalidOperationException(CreateOperationResult.IncorrectOperationMessage);

            Load(options, result);
            
            return result;
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Load document by Data source.
        /// </summary>
        /// <param name="inputDataSource">Data source with document.</param>
        /// <returns>Loaded document.</returns>
        private Document GetDocument(IDataSource inputDataSource)
        {
            Document doc = null;
            // Only file and stream sources are handled; any other DataType leaves doc null, which
            // Load reports as an input that could not be opened.
            switch (inputDataSource.DataType)
            {
                case DataType.File:
                    doc = new Document((inputDataSource as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    doc = new Document((inputDataSource as StreamDataSource).Data);
                    break;
            }
            return doc;
        }



        /// <summary>
        /// Create file path to one image.
        /// </summary>
        /// <param name="pathWithoutExtencion">Path without extencion.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="ext">Extencion.</param>
        /// <returns>Path with numbered page.</returns>
        static string CreateFilePath(string pathWithoutExtencion, int pageNumber, string ext)
        {
            // Pads the page number to three digits: 7 becomes 007, 42 becomes 042, and 123 or more
            // is used as is. The number goes between the numbering suffix and the extension.
            string result = new StringBuilder(pathWithoutExtencion).Append(CreateOperationResult.PageNumeratorEnding).Append(((pageNumber < 10) ? "00" : ((pageNumber < 100) ? "0" : string.Empty)) + pageNumber).Append ( ext).ToString ();
            return result;
        }

        /// <summary>
        /// Create file path to one image.
        /// </summary>
        /// <param name="pathWithoutExtencion">Path without extencion.</param>
        /// <param name="pageStart">Start page number.</param>
        /// <param name="pageEnd">End page number.</param>
        /// <param name="ext">Extencion.</param>
        /// <returns>Path with numbered pages.</returns>
        static string CreateFilePath(string pathWithoutExtencion, int pageStart, int pageEnd, string ext)
        {
            // Names a merged file by a page range, filling the two placeholders of the
            // PageStartAndEnd pattern with the start and end page.
            string result = new StringBuilder(pathWithoutExtencion).Append(CreateOperationResult.PageNumeratorEnding).Append(string.Format(CreateOperationResult.PageStartAndEnd, pageStart, pageEnd)).Append(ext).ToString();
            return result;
        }

        /// <summary>
        /// Load content in PdfImageController
        /// </summary>
        /// <param name="options">Options</param>
        /// <param name="result">The result will be written to this.</param>
        private void Load(PdfToImageOptions options, ResultContainer result)
        {
            // Exactly one input is accepted; zero or several throw.
            if (options.Inputs.Count != 1)
                throw new ArgumentException(CreateOperationResult.InputSingularMessage);

            // GetOutputFolder stays null until AddOutput stores a folder, because the options
            // constructor seeds its single output slot with null; a missing folder is created.
            if (options.GetOutputFolder() != null)
                if (!Directory.Exists(options.GetOutputFolder().Path))
                    Directory.CreateDirectory(options.GetOutputFolder().Path);

            var doc = GetDocument(options.Inputs[0]);

            if (doc == null)
                throw new ArgumentException(CreateOperationResult.CouldNotOpenInputFileMessage);

            try
            {
                ConfigureDocument(doc);

                var pageList = options.PageList;

                // A null or empty list means every page from 1 to the page count, matching the
                // 1-based indexing used with doc.Pages.
                if ((pageList == null) || (pageList.Count == 0))
                {
                    pageList = new List<int>();
                    for (int i = 1; i <= doc.Pages.Count; ++i)
                    pageList.Add(i);
                }
                else
                {
                    foreach (var pageNumber in pageList)
                    {
                        // Each requested page must lie in 1..page count; for a 5-page document, 0
                        // or 6 throws before anything is rendered.
                        if ((pageNumber < 1) || (pageNumber > doc.Pages.Count))
                            throw new ArgumentException(CreateOperationResult.WrongPageNumberMessage);
                    }
                }

                var pageDevice = options.GetPdfDevice();

                // Without a folder and without merging, each page gets its own memory stream;
                // without a folder but merging, all pages go into one memory stream; with a
                // folder, output goes to files on disk.
                if (options.GetOutputFolder() == null && !options.MergePagesToSingleFile())
                {
                    foreach (var pageNumber in pageList)
                    {
                        // The stream isn't disposed here; it is handed to the caller inside a
                        // StreamResult.
                        var memoryStream = new MemoryStream();
                        pageDevice.Process(doc.Pages[pageNumber], memoryStream);
                        result.ResultCollection.Add(new StreamResult(memoryStream));
                    }
                }
                else if (options.GetOutputFolder() == null && options.MergePagesToSingleFile())
                {
                    // The device is treated as a TiffDevice whose WriteFrames receives the whole
                    // page list and writes those pages into this one stream.
                    var memoryStream = new MemoryStream();
                    (pageDevice as TiffDevice).WriteFrames(doc, pageList, memoryStream);
                    result.ResultCollection.Add(new StreamResult(memoryStream));
                }
                else
                {
                    string filePath = Path.Combine(options.GetOutputFolder().Path, Path.GetFileNameWithoutExtension(doc.FileName));
                    if(options.MergePagesToSingleFile())
                    {
                        // The range uses the list's first and last entries as given, so the list
                        // {3, 5, 9} names the file with 3 and 9.
                        string outputPath = CreateFilePath(filePath, pageList[0], pageList[pageList.Count-1], FileExtension());
                        using (var file = new FileStream(outputPath, FileMode.Create))
                            (pageDevice as TiffDevice).WriteFrames(doc, pageList, file);
                        result.ResultCollection.Add(new FileResult(outputPath));
                    }
                    else
                    {
                        foreach (var pageNumber in pageList)
                        {
                            // One file per page; FileMode.Create replaces an existing file with
                            // the same name.
                            string pagePath = CreateFilePath(filePath, pageNumber, FileExtension());
                            using (var file = new FileStream(pagePath, FileMode.Create))
                                pageDevice.Process(doc.Pages[pageNumber], file);
                            result.ResultCollection.Add(new FileResult(pagePath)); 
                        }
                    }
                }
            }
            finally
            {
                // Runs on success and on any exception after the document was opened.
                doc?.Dispose();
            }
        }
        #endregion Private Methods
        
        #region Protected Methods

        /// <summary>
        /// Prepares the document before it is converted.
        /// </summary>
        /// <param name="doc">Pdf document to be worked on.</param>
        internal virtual void ConfigureDocument(Document doc)
        {
            // Default caching for image output; subclasses such as Png override it.
            doc.SetCachedResource(CachedResource.Image);
        }
        #endregion Protected Methods
    }
}
