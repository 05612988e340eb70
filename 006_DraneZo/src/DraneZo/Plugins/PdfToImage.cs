/*
 * Turns the single PDF input named by a PdfToImageOptions into images, either one per listed page
 * or, for multi-page TIFF, one image holding all of them. Output goes to memory streams when the
 * options have no output folder, else to files in that folder. Process checks the options type,
 * then ProcessPdfToImageOptions loads the document, lets the subclass apply its settings, settles
 * the page list, and renders through the device the options create. Subclasses supply the file
 * suffix and the document settings. The options supply the device, pages and folder.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    ///     Run the procedure of converting PDF file into required Image types.
    /// </summary>
    public abstract class PdfToImage : IPlugin, System.IDisposable
    {
        /// <inheritdoc cref="IPlugin.Process(IPluginOptions)"/>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            // Any other options type, and null, casts to null, so both end in
            // InvalidOperationException.
            var ImageOptions = pdfImageOptions as PdfToImageOptions;
            if (ImageOptions == null)
            {
                throw new System.InvalidOperationException("can't perform the operation");
            }

            var rc = new ResultContainer();
            ProcessPdfToImageOptions(ImageOptions, rc);

            return rc;
        }

        /// <summary>
        /// Only File and Stream sources produce a document. Any other DataType returns null, which
        /// the caller turns into an ArgumentException.
        /// </summary>
        private Document getDocumentFromDataSource(IDataSource source)
        {
            Document pdfDocument = null;
            switch (source.DataType)
            {
                case DataType.File:
                    pdfDocument = new Document((source as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    pdfDocument = new Document((source as StreamDataSource).Data);
                    break;
            }
            return pdfDocument;
        }

        /// <summary>
        /// Pads the page number to three digits: page 7 gives prefix + ".page007", page 42 gives
        /// ".page042", page 123 stays ".page123". The suffix is appended exactly as given.
        /// </summary>
        private static string ConstructFileName(string resultFileNamePrefix, int i, string ext)
        {
            return resultFileNamePrefix + ".page" + (i < 10 ? "00" : (i< 100 ? "0": string.Empty)) + i + ext;
        }

        /// <summary>
        /// Range names are not padded: pages 2 to 9 give prefix + ".page2-9".
        /// </summary>
        private static string ConstructFileName(string resultFileNamePrefix, int start, int end, string ext)
        {
            return resultFileNamePrefix + $".page{start}-{end}" + ext;
        }

        private void ProcessPdfToImageOptions(PdfToImageOptions options, ResultContainer rc)
        {
            
            var inputs = options.Inputs;
            // Exactly one input is allowed, so an empty list throws here too.
            if (inputs.Count != 1)
            {
                throw new System.ArgumentException("Input files can't be multiple");
            }

            // A null folder selects stream output, so the folder is only created when one is set.
            if (options.GetOutputFolder() != null && !Directory.Exists(options.GetOutputFolder().Path))
            {
                Directory.CreateDirectory(options.GetOutputFolder().Path);
            }

            var pdfDocument = getDocumentFromDataSource(inputs[0]);
            if (pdfDocument == null)
            {
                throw new System.ArgumentException("Input can't be null");
            }

            using (pdfDocument)
            {
                ApplyConversionSettings(pdfDocument);
                var pageList = options.PageList;
                // A null or empty list means every page, numbered from 1: a 3-page document gives
                // [1, 2, 3].
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new List<int>();
                    for (var i = 1; i <= pdfDocument.Pages.Count; i++)
                    {
                        pageList.Add(i);
                    }
                }
                else
                {
                    foreach (var page in pageList)
                    {
                        // Pages are 1-based, so 0 is rejected. Duplicates pass this check and are
                        // rendered again.
                        if (page < 1 || page > pdfDocument.Pages.Count)
                        {
                            throw new System.ArgumentException("Page number can't be negative or out of document");
                        }
                    }
                }

                var pageDevice = options.CreatePageDevice();
                // The device is cast to TiffDevice only when this is true, because only then does
                // the whole page list go to one call.
                var tiffOutput = options.IsMultiPageTiff();
                if (options.GetOutputFolder() == null)
                {
                    // create and save streams
                    if (tiffOutput)
                    {
                        // The whole page list goes into one stream, giving one result.
                        var stream = new MemoryStream();
                        ((DraneZo.Devices.TiffDevice)pageDevice).Process(pdfDocument, pageList, stream);
                        rc.ResultCollection.Add(new StreamResult(stream));
                        return;
                    }

                    // Each listed page gets its own stream, and results follow the list order.
                    foreach (var p in pageList)
                    {
                        var stream = new MemoryStream();
                        pageDevice.Process(pdfDocument.Pages[p], stream);
                        rc.ResultCollection.Add(new StreamResult(stream));
                    }

                    return;
                }

                // Files are named after the source document: folder "out" and document
                // "report.pdf" give the prefix "out" + separator + "report".
                var resultFileNamePrefix = Path.Combine(options.GetOutputFolder().Path, Path.GetFileNameWithoutExtension(pdfDocument.FileName));
                string tempFilePath;
                if (tiffOutput)
                {
                    var imgDevice = (DraneZo.Devices.TiffDevice)pageDevice;
                    // The name uses the first and last list entries, not the lowest and highest:
                    // [9, 2] gives ".page9-2".
                    var currFilePath = ConstructFileName(
                        resultFileNamePrefix, 
                        pageList[0],
                        pageList[pageList.Count - 1], 
                        GetOutputSuffix());
                    // FileMode.Create overwrites any existing file of the same name.
                    using (var stream = new FileStream(currFilePath, FileMode.Create))
                    {
                        imgDevice.Process(pdfDocument, pageList, stream);
                    }

                        tempFilePath = currFilePath;
                        rc.ResultCollection.Add(new FileResult(tempFilePath));
                        return;
                }

                foreach (var p in pageList)
                {
                    tempFilePath = ConstructFileName(resultFileNamePrefix, p, 
                        GetOutputSuffix());
                    using (var stream = new FileStream(tempFilePath, FileMode.Create))
                    {
                        pageDevice.Process(pdfDocument.Pages[p], stream);
                    }

                    rc.ResultCollection.Add(new FileResult(tempFilePath));
                }
            }
        }

        /// <summary>
        /// Applies the conversion settings to the document.
        /// </summary>
        internal virtual void ApplyConversionSettings(Document pdfDocument)
        {
            // The default setting for image output. Png replaces it with its own option.
            pdfDocument.ApplyOption(DocumentOption.ImageConversion);
        }

        internal abstract string GetOutputSuffix();

        /// <inheritdoc cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
        }
    }
}
