/*
 * Renders pages of one PDF source to JPEG images. Process accepts only PdfImageToJpegOptions and
 * passes them to Convert, which loads and repairs the first source, picks pages from PageList or
 * takes all, and renders each with one JPEG device. With one source each image becomes a rewound
 * MemoryStream result; with a second, directory source each page becomes a numbered .jpg file
 * result. The document is disposed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins;

public sealed class PdfImage : IPlugin
{
    public ResultContainer Process(IPluginOptions pdfImageOptions)
    {
        var osh = new ResultContainer();

        // Any other type, null included, throws.
        if (pdfImageOptions is PdfImageToJpegOptions options)
        {
            Convert(options.DataCollection, options, osh);
        }
        else
        {
            throw new InvalidOperationException($"Для {nameof(PdfImage)} недопустимый тип параметров");
        }

        return osh;
    }

    /// <summary>
    /// Other data types give null, which Convert turns into an ArgumentException.
    /// </summary>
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
    /// Splits on commas, spaces and tabs and silently drops entries that are not positive integers;
    /// duplicates stay, e.g. "1, 3 x -2 3" gives 1, 3, 3.
    /// </summary>
    private List<int> GetListByString(string inputString)
    {
        List<int> result = new List<int>();
        if (inputString != null)
        {
            if (inputString.Length > 0)
            {
                int resultint;
                foreach (string ints in inputString.Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    resultint = 0;
                    if (int.TryParse(ints.Trim(), out resultint))
                    {
                        if (resultint > 0)
                            result.Add(resultint);
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Zero-pads the page to three digits: prefix out/report, page 7 and .jpg give
    /// out/report_007.jpg; page 1234 keeps four digits.
    /// </summary>
    private static string GetOutputFileName(string prefixFilePath, int page, string postfix)
    {
        return prefixFilePath + "_" + (page < 10 ? "00" : (page < 100 ? "0" : string.Empty)) + page + postfix;
    }

    private void Convert(List<IDataSource> dataCollection, PdfImageToJpegOptions options, ResultContainer result)
    {
        // One source returns images as streams; a second must be a file source naming the output
        // directory, created if missing.
        if (dataCollection.Count < 1 || dataCollection.Count > 2)
            throw new ArgumentException("Недостаточное количество источников", "dataCollection");
        if (dataCollection.Count == 2 && dataCollection[1].DataType != DataType.File)
            throw new ArgumentException("Директория для результатов преобразования может быть только файловой", "data");
        if (dataCollection.Count == 2)
        {
            FileDataSource fileDataSource = dataCollection[1] as FileDataSource;
            if (fileDataSource == null)
                throw new ArgumentException("Не удалось положить результаты так как тип выходного результата " +
                                            "({\"DataType} ) не соответствует типу, ожидаемому ({DataType.File}) в списке" +
                                            "положительных результатов ", nameof(dataCollection));
            if (!Directory.Exists(fileDataSource.Path))
                Directory.CreateDirectory(fileDataSource.Path);
        }

        bool isDataStream = dataCollection.Count == 1;

        var doc = GetDocument(dataCollection[0]);
        if (doc == null)
            throw new ArgumentException("Для конвертирования не удалось определить исходный документ");

        try
        {
            doc.Repair(DocumentLoadMode.RepairForRendering);

            var pageList = GetListByString(options.PageList);

            // An empty list means all pages 1 through Pages.Count; otherwise any page outside that
            // range throws before rendering starts.
            if (pageList == null || pageList.Count == 0)
            {
                pageList = new List<int>();

                for (int page = 1; page <= doc.Pages.Count; page++)
                {
                    pageList.Add(page);
                }
            }
            else
            {
                foreach (var page in pageList)
                {
                    if (page < 1 || page > doc.Pages.Count)
                        throw new ArgumentException("Не верно указаны страницы");
                }
            }

            // A resolution of zero or less falls back to 300.
            var jpegDevice = new Devices.JpegDevice(new Devices.Resolution(options.OutputResolution <= 0 ? 300 : options.OutputResolution), 100);
            if (isDataStream)
            {
                foreach (var pageNumber in pageList)
                {
                    // Rewound to 0 so the reader starts at the image; left open inside the result.
                    MemoryStream outputImage = new MemoryStream();
                    jpegDevice.Process(doc.Pages[pageNumber], outputImage);
                    outputImage.Position = 0;
                    result.ResultCollection.Add(new StreamResult(outputImage));
                }
            }
            else
            {
                // Prefix is the directory joined to the document name without extension, e.g. out
                // and report.pdf give out/report.
                var outputDirectory = Path.Combine((dataCollection[1] as FileDataSource).Path, Path.GetFileNameWithoutExtension(doc.FileName) ?? string.Empty);

                foreach (var pageNumber in pageList)
                {
                    var output = GetOutputFileName(outputDirectory, pageNumber, ".jpg");
                    // FileMode.Create overwrites an existing file; using closes it before the
                    // result is added.
                    using (FileStream outputImage = new FileStream(output, FileMode.Create))
                    {
                        jpegDevice.Process(doc.Pages[pageNumber], outputImage);
                    }
                    result.ResultCollection.Add(new FileResult(output));
                }
            }
        }
        finally
        {
            if (doc != null)
                doc.Dispose();
        }
    }

    public void Dispose()
    {
    }
}
