/*
 * Extracts text or images from PDF inputs and returns them in a ResultContainer created for each
 * call. Process picks the path by the runtime type of the options: text options run ExtractText
 * over every input, image options run ExtractImages on the first input, and any other type throws.
 * Both paths load documents through GetDocument, which returns null for data types other than File
 * and Stream. Both paths dispose each loaded document when they finish with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Text;

namespace DraneZo.LowCode;

/// <summary>
/// Provides methods of extracting text and images from PDF document.
/// </summary>
public abstract class PdfExtractor : IPlugin, IDisposable
{
    /// <summary>
    /// Main method of the class. Performs text or image extracting depending on the passed PDF extractor options.
    /// </summary>
    /// <param name="pdfExtractorOptions">Description of the task and its settings for execution.</param>
    /// <returns>ResultContainer containing extracted text or the extracted images.</returns>
    /// <exception cref="InvalidOperationException">The exception that is thrown when specified pdf extrator options are not valid.</exception>
    public ResultContainer Process(IPluginOptions pdfExtractorOptions)
    {
        var result = new ResultContainer();

        // Text options are tested first, so an options object that matches both types takes the
        // text path.
        if (pdfExtractorOptions is TextExtractorOptions textExtractorOptions)
        {
            ExtractText(textExtractorOptions.Inputs, textExtractorOptions, result);
            return result;
        }

        if (pdfExtractorOptions is ImageExtractorOptions)
        {
            ExtractImages((pdfExtractorOptions as IDataInputHost).Inputs, result);
            return result;
        }

        throw new InvalidOperationException("PdfExtractorOptions should be of TextExtractorOptions or ImageExtractorOptions type.");
    }

    private Document GetDocument(IDataSource dataSource)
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
    /// Adds one StringResult per loaded input, in input order. An input that GetDocument cannot
    /// load is skipped silently, so result positions may not line up with input positions.
    /// </summary>
    private void ExtractText(List<IDataSource> inputs, TextExtractorOptions options, ResultContainer result)
    {
        foreach (IDataSource dataSource in inputs)
        {
            Document document = GetDocument(dataSource);
            if (document != null)
            {
                using (document)
                {
                    document.Optimize(CachedResource.Content);
                    // FormattingMode is cast by numeric value. Its enum must therefore keep the
                    // same underlying values as TextExtractionOptions.TextFormattingMode.
                    var absorber = new TextAbsorber( new TextExtractionOptions( ((TextExtractionOptions.TextFormattingMode)options.FormattingMode) ) );
                    absorber.Visit(document);
                    result.ResultCollection.Add(new StringResult(absorber.Text));
                }
            }
        }
    }

    /// <summary>
    /// Zero-pads the index to three digits: index 7 gives base_page_007.png, 42 gives
    /// base_page_042.png and 123 gives base_page_123.png. Indexes of 1000 or more just grow longer,
    /// so those names stop sorting in numeric order. The index counts image placements, not pages.
    /// </summary>
    private string GetIndexedFileName(string baseName, int idx, string extension)
    {
        string numbered_name = baseName + "_page_";
        if (idx < 10)
            numbered_name = numbered_name + "00";
        else if (idx < 100)
            numbered_name = numbered_name + "0";

        return numbered_name + idx + extension;
    }

    private void ExtractImages(List<IDataSource> inputs, ResultContainer result)
    {
        // One input means the images come back as streams. A second input must be a file data
        // source naming the output directory, which is created if it is missing.
        if (inputs.Count is < 1 or > 2)
            throw new ArgumentException("Inputs item count should be 1 or 2.", "inputs");

        // Output directory for the image case
        if (inputs.Count == 2)
        {
            if (inputs[1].DataType == DataType.File)
            {
                FileDataSource outputDataSource = (inputs[1] as FileDataSource);
                if (outputDataSource != null)
                {
                    if (!System.IO.Directory.Exists(outputDataSource.Path))
                        System.IO.Directory.CreateDirectory(outputDataSource.Path);
                }
                else
                    throw new ArgumentException("The second input in Inputs list should contain output directory path for images to extract.", "inputs");
            }
            else
                throw new ArgumentException("The second input in Inputs list should contain output directory path for images to extract.", "inputs");
        }

        bool getImagesAsStreams = inputs.Count == 1;

        Document document = GetDocument(inputs[0]);
        // Unlike ExtractText, an unloadable first input throws here instead of being skipped.
        if (document != null)
        {
            using (document)
            {
                document.Optimize(CachedResource.Image);
                var absorber = new ImagePlacementAbsorber();
                document.Pages.Accept(absorber);
                // A document without images yields a single message StringResult instead of an
                // empty result.
                if (absorber.ImagePlacements.Count == 0)
                {
                    result.ResultCollection.Add(new StringResult("No images found."));
                    return;
                }

                if (getImagesAsStreams)
                {
                    foreach (var imagePlacement in absorber.ImagePlacements)
                    {
                        MemoryStream ms = new MemoryStream();
                        imagePlacement.Image.Save(ms, ImageFormat.Png);
                        // Rewound after saving so the consumer reads the PNG from its start. The
                        // stream is not disposed here because the result hands it to the caller.
                        ms.Position = 0;
                        result.ResultCollection.Add(new StreamResult(ms));
                    }
                }
                else
                {
                    // Image files take the source PDF's name, without its extension, as their
                    // prefix in the output directory; a null name becomes empty.
                    string baseName = Path.Combine((inputs[1] as FileDataSource).Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
                    int imageIndex = 0;
                    foreach (var imagePlacement in absorber.ImagePlacements)
                    {
                        string imgName = GetIndexedFileName(baseName, imageIndex, ".png");
                        // FileMode.Create overwrites an existing file of the same name, so
                        // rerunning into one directory replaces the earlier images.
                        using (FileStream fs = new FileStream(imgName, System.IO.FileMode.Create))
                        {
                            imagePlacement.Image.Save(fs, ImageFormat.Png);
                        }
                        result.ResultCollection.Add(new FileResult(imgName));
                        imageIndex = imageIndex + 1;
                    }
                }
            }
        }
        else
            throw new ArgumentException("Unexpected behavior for the DataType of the input data source.");
    }

    /// <inheritdoc />
    public void Dispose()
    {
    }
}
