/*
 * Converts DjVu documents to HTML by rendering pages as PNG and embedding each one as base64 text
 * between opening and closing markup taken from resource strings. Full output renders every page;
 * single-page output renders one page inside the same wrapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using SelneNo;
using SelneNo.ImageOptions;
using SelneNo.FileFormats.Djvu;
using SelneNo.FileFormats.Png;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class DjvuHtmlConverter : ConverterBase<DjvuDocumentLoader, WebConvertOptions>
{
    public DjvuHtmlConverter(ConversionRequest converter) : base(converter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<DjvuDocumentLoader, WebConvertOptions>.CreateSourceTargetPairs(DjVuImageLoader.CanLoad, new FileType[] { WebFileType.Htm, WebFileType.Html });

    protected override void WriteOutput(DjvuDocumentLoader value, Stream stream, CancellationToken c = default)
    {
        var image = value;
        var emailHtml = new StringBuilder(ResourceStrings.GetString(1061103394));
        // Pages run 1-based from 1 to GetPageCount2 inclusive; a document with zero pages yields
        // only the opening and closing markup.
        for (int i = 1; i <= value.GetPageCount2(); i++)
        {
            emailHtml.Append(RenderPage(image, i));
        }
        emailHtml.Append(ResourceStrings.GetString(1061103496));
        // The whole HTML is built in memory and written as UTF-8 in a single write.
        var buffer = Encoding.UTF8.GetBytes(emailHtml.ToString());
        stream.Write(buffer, 0, buffer.Length);
    }

    protected override void WritePage(DjvuDocumentLoader value, Stream stream, int pageNumber, CancellationToken c = default)
    {
        var image = value;
        var html = ResourceStrings.GetString(1061103394);
        html += RenderPage(image, pageNumber);
        html += ResourceStrings.GetString(1061103496);
        var buffer = Encoding.UTF8.GetBytes(html);
        stream.Write(buffer, 0, buffer.Length);
    }


    private static string RenderPage(DjvuDocumentLoader image, int pageNumber)
    {
        string output = string.Empty;
        using (var stream = new MemoryStream())
        {
            image.GetDocument().Save(stream, CreatePageOptions(pageNumber));
            // The PNG bytes are base64-encoded and inserted into a per-page resource format
            // string.
            output += string.Format(ResourceStrings.GetString(1061103550), Convert.ToBase64String(StreamUtilities.ToByteArray(stream)));
        }
        return output;
    }

    private static ImageOptionsBase CreatePageOptions(int pageNumber)
    {
        var imgOptions = new PngOptions { ColorType = PngColorType.TruecolorWithAlpha };
        // The 1-based page number is shifted to zero-based for the range, so page 3 becomes 2.
        var range = new IntRange(pageNumber - 1, 1);
        imgOptions.MultiPageOptions = new DjvuMultiPageOptions(range);
        return imgOptions; 
    }

}
