/*
 * Converts a single PDF input into raster images through a page device chosen by the options
 * object. Process accepts only PdfToImageOptions and hands them to ProcessInternal, which opens
 * the document, lets the subclass adjust it through ConfigureDocument, settles the page list and
 * then renders either one combined TIFF or one image per page. With no output folder the images
 * stay in memory streams; otherwise they are written as files named from the input file name, the
 * page numbers and the subclass's extension. Every result is appended to one ResultContainer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;

namespace DraneZo.LowCode
{
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        /// <summary>
        /// Supplied by each subclass, dot included, and appended to every output file name; Png
        /// returns ".png".
        /// </summary>
        internal abstract string GetFileExtension();

        /// <summary>
        /// A null argument, or options of any type other than PdfToImageOptions, makes the as-cast
        /// yield null and ends in the InvalidOperationException below.
        /// </summary>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            var converterOptions = pdfImageOptions as PdfToImageOptions;
            var results = new ResultContainer();
            if (converterOptions != null)
            {
                ProcessInternal(converterOptions, results);
                return results;
            }
            throw new InvalidOperationException("Options of this type are not supported");
        }
        /// <summary>
        /// Opens either a file path or a stream according to DataType; any other DataType leaves
        /// the result null, which ProcessInternal turns into an ArgumentException.
        /// </summary>
        private Document GetDocument(IDataSource dataSource)
        {
            Document document = null;
            switch (dataSource.DataType)
            {
                case DataType.File:
                    document = new Document(((FileDataSource)dataSource).Path);
                    break;
                case DataType.Stream:
                    document = new Document(((StreamDataSource)dataSource).Data);
                    break;
            }

            return document;
        }


        /// <summary>
        /// Pads the page number to three digits so names sort in page order: path "out/report",
        /// page 7 and ".png" give "out/report_page_007.png", page 42 gives "_page_042", and page
        /// 150 is appended unchanged.
        /// </summary>
        private static string ResultFilePath(string path, int pageNumber, string docExtension)
        {
            return new StringBuilder(path).Append("_page_").Append((pageNumber < 10) ? "00" : (pageNumber < 100) ? "0" : string.Empty).Append(pageNumber).Append(docExtension).ToString();
        }
        /// <summary>
        /// Names a combined file by its page range: pages 2 to 5 give "out/report_page_(2-5)"
        /// followed by the extension.
        /// </summary>
        private static string ResultFilePath(string path, int startPageNo, int endPageNo, string docExtension)
        {
            return new StringBuilder(path).Append("_page_").Append(string.Format("({0}-{1})", startPageNo, endPageNo)).Append(docExtension).ToString();
        }
        void ProcessInternal(PdfToImageOptions options, ResultContainer results)
        {
            // Exactly one input is accepted; an empty list or several inputs throw before any
            // folder or document is touched.
            if (options.Inputs.Count != 1)
            {
                throw new ArgumentException("Can process only 1 input dataset");
            }
            // A missing output folder is created up front so the FileStreams below can open files
            // inside it.
            if (options.GetOutputFolder() != null && !Directory.Exists(options.GetOutputFolder().Path))
            {
                Directory.CreateDirectory(options.GetOutputFolder().Path);
            }
            Document document = GetDocument(options.Inputs[0]);
            if (document == null)
            {
                throw new ArgumentException("Unknown input data type");
            }

            // The using block disposes the document on every path, including the page-validation
            // exception.
            using (document)
            {
                ConfigureDocument(document);
                List<int> pageList = options.PageList;
                // A null or empty PageList means every page from 1 to Pages.Count in order; a
                // supplied list keeps its order, per-page output renders duplicates twice, and any
                // entry outside 1..Pages.Count throws.
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new List<int>();
                    for (int i = 1; i <= document.Pages.Count; i++)
                    {
                        pageList.Add(i);
                    }
                }
                else
                {
                    foreach (int page in pageList)
                    {
                        if (page < 1 || page > document.Pages.Count)
                        {
                            throw new ArgumentException("Specified invalid page list");
                        }
                    }
                }
                // The device comes from the options subclass; IsMultiPageTiff is false unless an
                // options subclass overrides it, and when true the device is cast to TiffDevice,
                // which throws if it is another type.
                var renderer = options.CreatePageDevice();
                var multipagePagesHandling = options.IsMultiPageTiff();
                // A null output folder, the default that PdfToImageOptions seeds, keeps each image
                // in a MemoryStream wrapped in a StreamResult.
                if (options.GetOutputFolder() == null)
                {
                    if (multipagePagesHandling)
                    {
                        // Produce multi-page output
                        var resultStream = new MemoryStream();
                        ((DraneZo.Devices.TiffDevice)renderer).Process(document, pageList, resultStream);
                        results.ResultCollection.Add(new StreamResult(resultStream));
                    }
                    else
                    {
                        foreach (int page in pageList)
                        {
                            var resultStream = new MemoryStream();
                            renderer.Process(document.Pages[page], resultStream);
                            results.ResultCollection.Add(new StreamResult(resultStream));
                        }
                    }
                }
                else
                {
                    // Save results as files in the output folder
                    string resultPattern = System.IO.Path.Combine(options.GetOutputFolder().Path, System.IO.Path.GetFileNameWithoutExtension(document.FileName));
                    if (multipagePagesHandling)
                    {
                        var tiffRenderer = ((DraneZo.Devices.TiffDevice)renderer);
                        // The combined file is named from the first and last entries of the page
                        // list as given, not its minimum and maximum; for pages {3, 1, 5} the name
                        // ends in "_page_(3-5)".
                        var resultFile = ResultFilePath(resultPattern, pageList[0], pageList[pageList.Count - 1], GetFileExtension());
                        using (var resultStream = new FileStream(resultFile, FileMode.Create))
                            tiffRenderer.Process(document, pageList, resultStream);
                        results.ResultCollection.Add(new FileResult(resultFile));
                    }
                    else
                    {
                        // Each page's FileStream is closed before its FileResult is recorded, and
                        // FileMode.Create overwrites any existing file of the same name.
                        foreach (int page in pageList)
                        {
                            var resultFile = ResultFilePath(resultPattern, page, GetFileExtension());
                            using (var resultStream = new FileStream(resultFile, FileMode.Create))
                                renderer.Process(document.Pages[page], resultStream);
                            results.ResultCollection.Add(new FileResult(resultFile));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Default set of flags removed from automatic processing before rendering; subclasses such
        /// as Png override it with a different set.
        /// </summary>
        internal virtual void ConfigureDocument(Document document)
        {
            document.RemoveAutoProcessTextOption(ProcessingFlags.Remove_OCG | ProcessingFlags.Remove_OC | ProcessingFlags.Remove_OF);
        }

        /// <summary>
        /// Dispose method - no implementation at this time
        /// </summary>
        public void Dispose()
        {
        }
    }
}
