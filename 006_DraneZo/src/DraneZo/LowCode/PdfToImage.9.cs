/*
 * Renders the pages of a single PDF input as images, through a page device that the options
 * subclass supplies; the concrete plugin subclass supplies the file extension and the document
 * preparation. Process accepts only PdfToImageOptions and passes them to pdfToImage, which opens
 * the document, resolves the page list, and writes either one image per page or, when the options
 * combine pages, one multi-page image through a TiffDevice. Without an output folder each image
 * goes into a new MemoryStream returned as a StreamResult; with a folder each image is written to
 * a file named from the document name and page numbers and returned as a FileResult.
 */
using System;
using System.Collections.Generic;
using DraneZo.Devices;
using System.Text;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Plugin for the pdf to image conversion
    /// </summary>
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        #region Private methods
        /// <summary>
        /// Returns null for any data type other than File or Stream, and pdfToImage turns that null
        /// into an ArgumentException.
        /// </summary>
        private Document GetPdfDocument(IDataSource dataSource)
        {
            Document document = null;

            switch (dataSource.DataType)
            {
                case DataType.File:
                    document = new Document((dataSource as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document((dataSource as StreamDataSource).Data);
                    break;
            }

            return document;
        }

        /// <summary>
        /// Pads the page number to three digits: page 7 gives "Page007", 42 gives "Page042", and
        /// 123 or 1000 stay as they are. The result is folder + "\Page" + number + extension.
        /// </summary>
        private static string formatOutputImageName(string folder, int pageIndex, string extenstion)
        {
            return new StringBuilder(folder).Append("\\Page")
                .Append((pageIndex < 10 ? "00" : (pageIndex < 100 ? "0" : string.Empty))).Append(pageIndex).Append(extenstion).ToString();
        }

        /// <summary>
        /// Names a combined image from the first and last entries of the page list, so pages [2, 3,
        /// 4, 5] with ".tiff" give folder + "\Page2-5.tiff". These are list positions, not the
        /// lowest and highest page numbers.
        /// </summary>
        private static string formatOutputImageName(string folder, int firstPage, int lastPage, string extenstion)
        {
            return new StringBuilder(folder).Append("\\Page")
                .Append(string.Format("{0}-{1}", firstPage, lastPage)).Append(extenstion).ToString();
        }

        void pdfToImage(PdfToImageOptions options, ResultContainer container)
        {
            // Exactly one input is accepted; zero or several inputs throw before any folder is
            // created or any document is opened.
            if (options.Inputs.Count != 1)
            {
                throw new ArgumentException("For the pdf to image conversion allowed only one input");
            }

            // A missing output folder is created up front so the FileStreams below can be opened
            // in it.
            if (options.GetOutputFolder() != null && !Directory.Exists(options.GetOutputFolder().Path))
            {
                Directory.CreateDirectory(options.GetOutputFolder().Path);
            }
            
            var document = GetPdfDocument(options.Inputs[0]);

            if (document == null)
            {
                throw new ArgumentException("Invalid input value for the pdf to image conversion. Only following data-inputs are allowed: file, stream.");
            }

            // The document is disposed when rendering ends or throws; results already added to the
            // container stay there.
            using (document)
            {
                ApplyDocumentSettings(document);

                var pageList = options.PageList;

                // A null or empty list means every page from 1 to Pages.Count, which matches the
                // 1-based indexing used with document.Pages below.
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new List<int>();
                    for (var page = 1; page <= document.Pages.Count; page++)
                    {
                        pageList.Add(page);
                    }
                }
                else
                {
                    // An explicit list is only range-checked; its order and duplicates are kept,
                    // so a page listed twice is rendered twice.
                    foreach (var page in pageList)
                    {
                        if (page < 1 || page > document.Pages.Count)
                            throw new ArgumentException("Invalid input value for the pdf to image conversion.");
                    }
                }
                var imageDevice = options.InternalGetImageDevice();

                // Combining pages requires the device to be a TiffDevice; any other device makes
                // the casts below throw InvalidCastException.
                var oneImagePerDocument = options.CombinesPagesIntoOneFile();

                var outputFolder = options.GetOutputFolder();

                if (outputFolder == null)
                {
                    if (oneImagePerDocument)
                    {
                        // The stream is handed to the result without being disposed, so the caller
                        // owns it from here on.
                        MemoryStream imageFile = new MemoryStream();

                        ((TiffDevice)(object)imageDevice).Process(document, pageList, imageFile);

                        container.ResultCollection.Add(new StreamResult(imageFile));
                    }
                    else
                    {
                        foreach (var pageIndex in pageList)
                        {
                            var imageFile = new MemoryStream();

                            imageDevice.Process(document.Pages[pageIndex], imageFile);

                            container.ResultCollection.Add(new StreamResult(imageFile));
                        }
                    }
                }
                else
                {
                    // The prefix joins the output folder with the document's file name without its
                    // extension; the formatters then append "\Page", the number and the extension.
                    var pathPrefix = Path.Combine(outputFolder.Path, Path.GetFileNameWithoutExtension(document.FileName));

                    if (oneImagePerDocument)
                    {
                        var outputfileName = formatOutputImageName(pathPrefix, pageList[0], pageList[pageList.Count - 1], this.GetOutputExtension());

                        using (var imageFile = new FileStream(outputfileName, FileMode.Create))
                        {
                            ((TiffDevice)(object)imageDevice).Process(document, pageList, imageFile);
                        }

                        container.ResultCollection.Add(new FileResult(outputfileName));
                    }
                    else
                    {
                        // FileMode.Create overwrites any existing file of the same name, including
                        // one written earlier for a duplicate page in the same list.
                        foreach (var pageIndex in pageList)
                        {
                            var outputfileName = formatOutputImageName(pathPrefix, pageIndex, this.GetOutputExtension());

                            using (var imageFile = new FileStream(outputfileName, FileMode.Create))
                            {
                                imageDevice.Process(document.Pages[pageIndex], imageFile);
                            }

                            container.ResultCollection.Add(new FileResult(outputfileName));
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Applies the document settings required by the conversion
        /// </summary>
        internal virtual void ApplyDocumentSettings(Document document)
        {
            // This is the default preparation before rendering; Png overrides it to set a
            // different flag instead.
            document.SetAction(DocumentFlag.DocType);
        }
        /// <summary>
        /// Returns predefined extension for image
        /// </summary>
        internal abstract string GetOutputExtension();

        /// <summary>
        /// Performs the 'pdf to image' conversion operation
        /// </summary>
        /// <param name="pdfImageOptions">Pdf to image options instance</param>
        /// <returns>Operation result</returns>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            PdfToImageOptions options = null;

            var result = new ResultContainer();

            // Any other options type, and null, falls through to the exception below.
            if ((options = pdfImageOptions as PdfToImageOptions) != null)
            {
                pdfToImage(options, result);

                return result;
            }

            throw new InvalidOperationException("Current plugin does not support specified operation type.");

        }
		
        /// <summary>
        /// Release object resources
        /// </summary>
        public void Dispose() { }
    }
}
