/*
 * Converts pages of one input PDF into images with a device supplied by the options. Pages are
 * either all pages or a validated list of 1-based page numbers. TIFF output writes every selected
 * page into a single stream or file. Other formats produce one output per page. Results are
 * in-memory streams when no output directory is set, and otherwise files named from the document
 * name. Subclasses give the file extension and can override ApplyDocumentSettings.
 */
using System;
using System.Collections.Generic;
using System.Text;  
using DraneZo.Devices;

namespace DraneZo.LowCode;

public abstract class PdfToImage : IPlugin, System.IDisposable
{
    /// <summary>
    /// Extension including its dot, appended to generated file names. Png returns ".png".
    /// </summary>
    internal abstract string GetFileExtension();

    public ResultContainer Process(IPluginOptions pdfImageOptions)
    {
        var imageOptions = (pdfImageOptions as PdfToImageOptions);
        var resultContainer = new ResultContainer();
        if (imageOptions != null)
        {
            ConvertImage(imageOptions, resultContainer);
            return resultContainer;
        }

        throw new System.InvalidOperationException("Unsupported task!");
    }

    /// <summary>
    /// Returns null for data types other than File and Stream. ConvertImage turns that into an
    /// "Incorrect input" exception.
    /// </summary>
    private Document GetDocumentFromDataSource(IDataSource dataSource)
    {
        Document doc = null;
        switch (dataSource.DataType)
        {
            case DataType.File:
                doc = new Document(((FileDataSource)dataSource).Path);
                break;
            case DataType.Stream:
                doc = new Document(((StreamDataSource)dataSource).Data);
                break;
        }

        return doc;
    }

    /// <summary>
    /// Pads to at least three digits: base "out/doc", page 5 and ".png" give "out/doc_005.png",
    /// page 57 gives "out/doc_057.png", and page 1234 gives "out/doc_1234.png".
    /// </summary>
    private static string GeneratePath(string baseFileName, int pageInd, string format)
    {
        var sb = new StringBuilder(baseFileName).Append("_");

        string pageNum;
        if (pageInd < 10)
        {
            pageNum = "00";
        }
        else if (pageInd < 100)
        {
            pageNum = "0";
        }
        else
        {
            pageNum = string.Empty;
        }
            
        return sb.Append(pageNum).Append(pageInd).Append(format).ToString();
    }

    /// <summary>
    /// Names a multi-page file by its page range with no padding, for example "out/doc", 1, 12 and
    /// ".tif" give "out/doc_1_12.tif".
    /// </summary>
    private static string GeneratePath(string baseFileName, int pageIndStart, int pageIndEnd, string format)
    {
        string fileName = new StringBuilder(baseFileName).Append("_").ToString();
        return new StringBuilder(fileName).AppendFormat("{0}_{1}", pageIndStart, pageIndEnd).Append(format).ToString();
    }

    private void ConvertImage(PdfToImageOptions options, ResultContainer container)
    {
        var inputs = options.Inputs;
        if (inputs.Count != 1)
        {
            throw new System.ArgumentException("Expected number of inputs: 1");
        }

        // The directory is created before the document is opened so the file streams opened later
        // can be created. A null directory means results stay in memory.
        if (options.GetOutputDirectory() != null)
        {
            if (!System.IO.Directory.Exists(options.GetOutputDirectory().Path))
            {
                System.IO.Directory.CreateDirectory(options.GetOutputDirectory().Path);
            }
        }

        var doc = GetDocumentFromDataSource(inputs[0]);

        if (doc == null)
        {
            throw new ArgumentException("Incorrect input");
        }

        using (doc)
        {
            ApplyDocumentSettings(doc);
            var pageList = options.PageList;
            // A null or empty list selects every page, numbered from 1. A three-page document
            // gives [1, 2, 3].
            if (pageList == null || pageList.Count == 0)
            {
                pageList = new List<int>();
                for (var pageInd = 1; pageInd <= (doc).Pages.Count; pageInd++)
                {
                    pageList.Add(pageInd);
                }
            }
            else
            {
                // Every requested number is checked against the page count before any page is
                // rendered, so a bad entry throws before any output is produced.
                foreach (var pageInd in pageList)
                {
                    if (pageInd < 1 || pageInd > (doc).Pages.Count)
                    {
                        throw new System.ArgumentException("Indices of the specific pages should be correct!");
                    }
                }
            }
            var device = options.CreateDevice();
            var isTiff = options.IsTiff();
            if (options.GetOutputDirectory() == null)
            {
                if (isTiff)
                {
                    // The TIFF device writes all selected pages into this one stream, giving a
                    // single result.
                    var outputStream = new System.IO.MemoryStream();
                    ((TiffDevice)device).WriteDocument(doc, pageList, outputStream);
                    container.ResultCollection.Add(new StreamResult(outputStream));
                }
                else
                {
                    foreach (var pageInd in pageList)
                    {
                        var stream = new System.IO.MemoryStream();
                        device.Process(doc.Pages[pageInd], stream);
                        container.ResultCollection.Add(new StreamResult(stream));
                    }
                }
                return;
            }

            var originalName = System.IO.Path.Combine(options.GetOutputDirectory().Path, System.IO.Path.GetFileNameWithoutExtension(doc.FileName));
            if (isTiff)
            {
                var tiffDevice = (TiffDevice)device;
                // The name uses the first and last list entries as given, not the smallest and
                // largest. For example, [3, 1, 7] gives "_3_7".
                string newName = GeneratePath(originalName, pageList[0], pageList[pageList.Count - 1], GetFileExtension());
                using (var fs = new System.IO.FileStream(newName, System.IO.FileMode.Create))
                {
                    tiffDevice.WriteDocument(doc, pageList, fs);
                }

                container.ResultCollection.Add(new FileResult(newName));
            }
            else
            {
                foreach (var pageInd in pageList)
                {
                    string newName = GeneratePath(originalName, pageInd, GetFileExtension());
                
                    // FileMode.Create replaces an existing file with the same generated name.
                    using (var fs = new System.IO.FileStream(newName, System.IO.FileMode.Create))
                    {
                        device.Process(doc.Pages[pageInd], fs);
                    }

                    container.ResultCollection.Add(new FileResult(newName));
                }
            }
        }
    }

    /// <summary>
    /// Default memory setting for the document before rendering. Png overrides it with a different
    /// mode.
    /// </summary>
    internal virtual void ApplyDocumentSettings(Document doc) { doc.InitilizeMemoryOptimization(ConversionMode2.Fonts); }

    public void Dispose()
    {
    }
}
