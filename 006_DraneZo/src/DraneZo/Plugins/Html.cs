using System;
using System.IO;
using DraneZo.Drawing;

namespace DraneZo.Plugins;

/// <summary>
/// Converts PDF to HTML as a file or a stream, and HTML to PDF.
/// </summary>
public sealed class Html : IPlugin, IDisposable
{
    private static readonly object HtmlMemoryStreamLock = new object();

    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException("Options are null!", "options");
        }
        PdfToHtmlOptions optionsPdfToHtml = options as PdfToHtmlOptions;
        if (optionsPdfToHtml != null)
        {
            // Only StreamWithEmbeddedResources takes the stream path; every other output type is
            // written to a file.
            if (optionsPdfToHtml.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
            {
                return ToHTMLStream(optionsPdfToHtml);
            }
            else
            {
                return ToHTML(optionsPdfToHtml);
            }
        }

        HtmlToPdfOptions htmlOptioins = options as HtmlToPdfOptions;
        if (htmlOptioins != null)
        {
            return ToPdf(htmlOptioins);
        }

        throw new InvalidOperationException("The given options are not supported!");
    }

    /// <summary>
    /// Reads input 0 and writes to the first output; any other outputs are ignored.
    /// </summary>
    private ResultContainer ToHTML(PdfToHtmlOptions optionsPdfToHtml)
    {
        var result = new ResultContainer();
        string path = string.Empty;

        // load PDF
        Stream templateStream = optionsPdfToHtml.GetInputStream(0);
        Document pdfDocument = LoadPdfForConversion(templateStream);
        if (pdfDocument == null)
        {
            return result;
        }

        // determine output path
        var output = optionsPdfToHtml.Outputs[0]; // don't support several outputs, use first one for all.
        // For a non-file output the path stays empty and that empty path is passed to Save.
        if (output.DataType == DataType.File)
        {
            path = (output as FileDataSource).Path;
        }

        // convert and save
        using (pdfDocument)
        {
            pdfDocument.Save(path, optionsPdfToHtml.ToSaveOptions());
        }

        // add to result
        result.ResultCollection.Add(new FileResult(path));
        return result;
    }

    /// <summary>
    /// Stream output is handed over through the static HtmlMemoryStream, so it is set on every call
    /// and held under a lock until the save is done.
    /// </summary>
    private ResultContainer ToHTMLStream(PdfToHtmlOptions optionsPdfToHtml)
    {
        var result = new ResultContainer();
        // load PDF
        Stream templateStream = optionsPdfToHtml.GetInputStream(0);
        Document pdfDocument = LoadPdfForConversion(templateStream);
        if (pdfDocument == null)
        {
            return result;
        }
        // Save needs a path even though the HTML goes to the stream set above.
        string path = "temp/myfile.html";

        // determine output path
        var output = optionsPdfToHtml.Outputs[0];
        lock (HtmlMemoryStreamLock)
        {
            // Set before Save so the conversion can write into the caller's stream. Any other
            // output gets Stream.Null, so an earlier caller's stream is never written again.
            PdfToHtmlOptions.HtmlMemoryStream = output.DataType == DataType.Stream ? (output as StreamDataSource).Data : Stream.Null;

            // convert and save
            using (pdfDocument)
            {
                pdfDocument.Save(path, optionsPdfToHtml.ToSaveOptions());
            }
        }

        // add to result
        result.ResultCollection.Add(new StreamResult(optionsPdfToHtml.GetOutputStream(0)));
        return result;
    }

    /// <summary>
    /// Locks document and resources before any conversion runs.
    /// </summary>
    private Document LoadPdfForConversion(Stream templateStream)
    {
        var pdfDocument = new Document(templateStream);

        // lock document, lock ResourcesCollection
        pdfDocument.Lock(DocumentLockMode.DocumentAndResources);

        return pdfDocument;
    }

    private ResultContainer ToPdf(HtmlToPdfOptions optionsHtmlToPdf)
    {
        // BasePath, when given, is used for relative resources referenced by the HTML.
        HtmlLoadOptions htmlLoadOptions = optionsHtmlToPdf.BasePath != null
            ? new HtmlLoadOptions(optionsHtmlToPdf.BasePath)
            : new HtmlLoadOptions();

        htmlLoadOptions.IsRenderToSinglePage = optionsHtmlToPdf.IsRenderToSinglePage;
        htmlLoadOptions.HtmlMediaType = optionsHtmlToPdf.HtmlMediaType;
        htmlLoadOptions.PageLayoutOption = optionsHtmlToPdf.PageLayoutOption;
        htmlLoadOptions.PageInfo = optionsHtmlToPdf.PageInfo;

        Stream outputStream = null;

        using (var htmlDocument = new Document(optionsHtmlToPdf.GetInputStream(0), htmlLoadOptions))
        {
            htmlDocument.Lock(DocumentLockMode.DocumentAndResources);

            outputStream = optionsHtmlToPdf.GetOutputStream(0);
            // Writes the PDF straight into output 0, which may be a file stream or the caller's
            // stream.
            try
            {
                htmlDocument.Save(outputStream);
            }
            finally
            {
                // Disposes the output stream, except for a stream output, which the result hands back.
                if (optionsHtmlToPdf.Outputs[0].DataType != DataType.Stream)
                    SafeFlushDataToStream(outputStream);
            }
        }
        
        IOperationResult opResult = null;
        IDataSource dsource = optionsHtmlToPdf.Outputs[0];
        // For any data type besides File and Stream, opResult stays null and a null entry is added
        // to the results.
        switch (dsource.DataType)
        {
            case DataType.File:
                opResult = new FileResult((dsource as FileDataSource).Path);
                break;
            case DataType.Stream:
                opResult = new StreamResult(outputStream);
                break;
        }

        var result = new ResultContainer();
        result.ResultCollection.Add(opResult);
        return result;
    }

    /// <summary>
    /// Disposes rather than flushes; the null check lets a missing stream pass.
    /// </summary>
    private void SafeFlushDataToStream(Stream outputStream)
    {
        outputStream?.Dispose();
    }

    public void Dispose()
    {
    }
}
