/*
 * Renders the pages of one PDF input into images and returns them either as files in an output
 * folder or as in-memory streams. Process accepts only PdfToImageOptions and passes them to
 * ProcessToPNG. That method opens the document from a file or stream source, applies the subclass
 * hint through ConfigureDocument, works out the page list and asks the options for a page device.
 * When the options report multi-page output, the device is cast to TiffDevice and writes every
 * page into one result; otherwise each page becomes its own result. Subclasses supply the file
 * extension and may override the document hint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DraneZo.Devices;


namespace DraneZo.LowCode
{
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        /// <summary>
        /// Extension with its leading dot (Png returns ".png"), appended directly to output file
        /// names.
        /// </summary>
        abstract internal string GetFileExtension();

        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            PdfToImageOptions options = null;

            ResultContainer result = new ResultContainer();
            // The as cast yields null for any other options type, which then reaches the
            // InvalidOperationException.
            PdfToImageOptions imageOption = pdfImageOptions as PdfToImageOptions;
            if (imageOption != null)
                options = imageOption;

            if (options != null)
            {
                ProcessToPNG(options, result);
                return result;
            }

            throw new InvalidOperationException("Invalid options");
        }

        Document initDocument(IDataSource inputDataSource)
        {
            Document pdfDocument = null;
            // A data type other than File or Stream leaves pdfDocument null, and ProcessToPNG
            // turns that into an ArgumentException.
            switch (inputDataSource.DataType)
            {
                case DataType.File:
                    pdfDocument = new Document(((FileDataSource)inputDataSource).Path);
                    break;
                case DataType.Stream:
                    pdfDocument = new Document(((StreamDataSource)inputDataSource).Data);
                    break;
            }
            return pdfDocument;
        }

        /// <summary>
        /// Pads page numbers below 1000 to four digits: page 7 becomes "name_page_0007.png", page
        /// 42 "name_page_0042.png", and page 1234 gets no padding.
        /// </summary>
        static string getOneImageOutputName(string nameWithoutExt, int pageNumber, string extension)
        {
            StringBuilder sb = new StringBuilder(nameWithoutExt).Append("_page_");
            string pageNumberText = (pageNumber < 10) ? "000" : ((pageNumber < 100)? "00":string.Empty);
            return sb.Append(pageNumberText).Append(pageNumber).Append(extension).ToString();
        }

        /// <summary>
        /// Uses the first and last list entries, not the smallest and largest: the list {3, 9} with
        /// ".tiff" gives "name_page_3-9.tiff".
        /// </summary>
        static string getTIFFOutputName(string nameWithoutExt, int firstNum, int lastNum, string extension)
        {
            StringBuilder sb = new StringBuilder(nameWithoutExt).Append("_page_");
            string pages = string.Format("{0}-{1}", firstNum, lastNum);
            return sb.Append(pages).Append(extension).ToString();
        }

        void ProcessToPNG(PdfToImageOptions options, ResultContainer resultContainer)
        {
            List<IDataSource> inputs = options.Inputs;
            // Exactly one input is accepted per run.
            if (inputs.Count != 1)
                throw new ArgumentException("Invalid number of inputs or outputs");
            // A null output folder means results go to memory streams; a given folder is created
            // if it does not exist.
            if (options.GetOutputFolder() != null)
                if (!Directory.Exists(options.GetOutputFolder().Path))
                    Directory.CreateDirectory(options.GetOutputFolder().Path);


            Document pdfDocument = null;
            pdfDocument = initDocument(inputs[0]);
            if (pdfDocument == null)
                throw new ArgumentException("Invalid PDF input");
            using (pdfDocument)
            {
                ConfigureDocument(pdfDocument);
                List<int> pageList = options.PageList;
                // A null or empty list means every page, numbered 1 to Pages.Count.
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new List<int>();
                    for (int i = 1; i <= pdfDocument.Pages.Count; ++i)
                        pageList.Add(i);
                }
                else
                {
                    foreach (int i in pageList)
                    {
                        // Page numbers are 1-based and must fall within the document; duplicates
                        // pass this check and are rendered again.
                        if (i < 1 || i > pdfDocument.Pages.Count)
                            throw new ArgumentException("Page number in PageList is out of range of PDF document");
                    }
                }

                Devices.PageDevice device = options.CreatePageDevice();

                if (options.GetOutputFolder() == null)
                {
                    if (options.SupportsMultiPageOutput())
                    {
                        // One stream receives all the listed pages; the cast relies on
                        // CreatePageDevice returning a TiffDevice whenever SupportsMultiPageOutput
                        // is true.
                        MemoryStream ms = new MemoryStream();
                        ((Devices.TiffDevice)device).WriteDocument(pdfDocument, pageList, ms);
                        resultContainer.ResultCollection.Add(new StreamResult(ms));
                        return;
                    }
                    else
                    {
                        foreach (int p in pageList)
                        {
                            // Each page gets its own stream, so results follow the order of the
                            // page list.
                            MemoryStream ms = new MemoryStream();
                            device.Process(pdfDocument.Pages[p], ms);
                            resultContainer.ResultCollection.Add(new StreamResult(ms));
                        }
                        return;
                    }
                }


                {
                    // Output names start with the output folder path joined to the document's file
                    // name without its extension.
                    string outputNameBase = Path.Combine(options.GetOutputFolder().Path, Path.GetFileNameWithoutExtension(pdfDocument.FileName));


                    {
                        if (options.SupportsMultiPageOutput())
                        {
                            Devices.TiffDevice tiffDevice = (Devices.TiffDevice)device;
                            string file = getTIFFOutputName(outputNameBase, pageList[0], pageList[pageList.Count - 1], GetFileExtension());
                            using (FileStream fs = new FileStream(file, FileMode.Create))
                                tiffDevice.WriteDocument(pdfDocument, pageList, fs);
                            resultContainer.ResultCollection.Add(new FileResult(file));
                        }
                        else
                        {
                            foreach (int p in pageList)
                            {
                                string file = getOneImageOutputName(outputNameBase, p, GetFileExtension());
                                // FileMode.Create overwrites an existing file with the same name.
                                using (FileStream fs = new FileStream(file, FileMode.Create))
                                    device.Process(pdfDocument.Pages[p], fs);

                                resultContainer.ResultCollection.Add(new FileResult(file));
                            }
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Default hint for all image types; Png replaces it.
        /// </summary>
        virtual internal void ConfigureDocument(Document inputDocument)
        {
            inputDocument.setConvertHints(ProcessingLevel.NoHint);
        }

        /// <summary>
        /// Nothing to release here; the document is disposed by the using block in ProcessToPNG.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
