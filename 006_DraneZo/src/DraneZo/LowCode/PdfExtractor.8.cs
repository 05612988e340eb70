/*
 * Pulls content out of PDF documents, choosing the task by the runtime type of the options passed
 * to Process. Text options turn every input into a Document, run a TextAbsorber over it and add
 * one string result per document. Image options read one document, collect the images placed on
 * its pages, and return each one as a PNG, either in memory or as a file in an output folder.
 * GetDocumentFromDataSource builds each Document, and every document is disposed once its results
 * are in the ResultContainer returned to the caller.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.LowCode;

public abstract class PdfExtractor : IPlugin, System.IDisposable
{
    /// <summary>
    /// Text options are checked before image options, so an object of both kinds is handled as a
    /// text task. Any other options type raises InvalidOperationException. Both branches cast the
    /// options to IInputOptions to reach the inputs list.
    /// </summary>
    public ResultContainer Process(IPluginOptions pdfExtractorOptions)
    {
        var textExtractorOptions = (pdfExtractorOptions as TextExtractorOptions);
        var resultContainer = new ResultContainer();
        if (textExtractorOptions != null)
        {
            ExtractText(((IInputOptions)pdfExtractorOptions).Inputs, textExtractorOptions, resultContainer);
            return resultContainer;
        }

        if (pdfExtractorOptions is ImageExtractorOptions)
        {
            ExtractImage(((IInputOptions)pdfExtractorOptions).Inputs, resultContainer);
            return resultContainer;
        }

        throw new System.InvalidOperationException("Unsupported task!");
    }

    /// <summary>
    /// Only file and stream data sources produce a Document. Any other DataType returns null, which
    /// callers treat as input to skip or reject.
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
    /// Inputs whose Document comes back null are skipped without error, so the container can end up
    /// with fewer string results than there are inputs. Results are added in input order.
    /// </summary>
    private void ExtractText(List<IDataSource> dataSources, TextExtractorOptions options, ResultContainer container)
    {
        foreach (var dataSource in dataSources)
        {
            var doc = GetDocumentFromDataSource(dataSource);
            if (doc != null)
            {
                using (doc)
                {
                    doc.InitilizeMemoryOptimization(ConversionMode2.All);
                    // The formatting mode is converted between the two enum types by numeric
                    // value, so both enums must keep matching member values.
                    var textAbsorber =
                        new TextAbsorber(new TextExtractionOptions((TextExtractionOptions.TextFormattingMode)options.FormattingMode));
                    textAbsorber.Visit(doc);
                    container.ResultCollection.Add(new StringResult(textAbsorber.Text));
                }
            }
        }
    }

    /// <summary>
    /// Pads the index with zeros to at least three digits. For example, base "out/doc" with index 7
    /// and ".png" gives "out/doc_007.png", index 42 gives "out/doc_042.png", and index 123 gives
    /// "out/doc_123.png" with no padding.
    /// </summary>
    private string GeneratePath(string baseFileName, int pageInd, string format)
    {
        var fileName = baseFileName + "_";

        if (pageInd < 10)
        {
            fileName += "00";
        }
        else if (pageInd < 100)
        {
            fileName += "0";
        }

        return string.Concat(fileName, pageInd.ToString(), format);
    }

    private void ExtractImage(List<IDataSource> dataSources, ResultContainer container)
    {
        // The first input is the document. An optional second input names the output folder.
        if (dataSources.Count < 1 || dataSources.Count > 2)
        {
            throw new ArgumentException("Expected number of inputs: 1 or 2", "dataSources");
        }

        // The folder must be a file data source. It is created before any image is written, so the
        // file streams opened later have a directory to go into.
        if (dataSources.Count == 2)
        {
            if (dataSources[1].DataType == DataType.File)
            {
                var folder = dataSources[1] as FileDataSource;
                if (folder != null)
                {
                    if (!System.IO.Directory.Exists(folder.Path))
                    {
                        System.IO.Directory.CreateDirectory(folder.Path);
                    }
                }
                else
                {
                    throw new ArgumentException("Second parameter can only be File Data Source", "dataSource");
                }
            }
            else
            {
                throw new ArgumentException("Second parameter can only be File Data Source", "dataSource");
            }
        }

        // With no folder, images are returned as in-memory streams instead of files.
        bool extractOnlyOne = dataSources.Count == 1;
        var doc = GetDocumentFromDataSource(dataSources[0]);
        if (doc != null)
        {
            using (doc)
            {
                doc.InitilizeMemoryOptimization(ConversionMode2.Fonts);
                var imagePlacementAbsorber = new ImagePlacementAbsorber();
                doc.Pages.Accept(imagePlacementAbsorber);
                // A document without images is not an error: the caller gets one string result
                // carrying the message.
                if (imagePlacementAbsorber.ImagePlacements.Count == 0)
                {
                    container.ResultCollection.Add(new StringResult("Failed to locate image or page has no image on it"));
                    return;
                }
                if (extractOnlyOne)
                {
                    foreach (var imagePlacement in imagePlacementAbsorber.ImagePlacements)
                    {
                        var stream = new System.IO.MemoryStream();
                        imagePlacement.Image.Save(stream, DraneZo.Drawing.ImageFormat.Png);
                        // The stream is rewound after saving so that whoever reads the result
                        // starts at the first byte of the PNG.
                        stream.Position = 0;
                        container.ResultCollection.Add(new StreamResult(stream));
                    }
                    return;
                }
                else
                {
                    // The folder path and the file name are joined as path components. For
                    // example, "out" and "doc" give "out/doc_000.png".
                    var baseName = System.IO.Path.Combine(((FileDataSource)dataSources[1]).Path, System.IO.Path.GetFileNameWithoutExtension(doc.FileName) ?? string.Empty);
                    // Numbering starts at 0 and follows the order of the absorber's placements, so
                    // the first image becomes "..._000.png".
                    int imgInd = 0;
                    foreach (var imagePlacement in imagePlacementAbsorber.ImagePlacements)
                    {
                        string newName = GeneratePath(baseName, imgInd, ".png");

                        // FileMode.Create overwrites any file of the same name left by an earlier
                        // run.
                        using (var fs = new System.IO.FileStream(newName, System.IO.FileMode.Create))
                        {
                            imagePlacement.Image.Save(fs, DraneZo.Drawing.ImageFormat.Png);
                        }

                        container.ResultCollection.Add(new FileResult(newName));
                        ++imgInd;
                    }
                    return;
                }
            }
        }

        // Reached only when the first input is neither a file nor a stream, because every path
        // with a document returns earlier.
        throw new ArgumentException("Incorrect input");
    }

    public void Dispose()
    {
    }
}
