/*
 * Wraps image sources in a UTF-8 HTML page whose body holds base64 data URIs. WriteOutput takes
 * one of three routes. A TIFF gets one PNG-encoded img element per frame, in frame order. PNG,
 * JPEG, BMP and GIF sources have their raw source bytes embedded with the format name as the MIME
 * subtype. Other formats go to ConvertImageToHtml. WritePage accepts only TIFF and renders a
 * single frame the same way. Each route passes its body to WriteHtml, which fills the shared HTML
 * document template and writes the bytes.
 */
using SelneNo.FileFormats.Tiff;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// Represents a converter for converting images to HTML.
/// </summary>
internal sealed partial class ImageToHtmlConverter : ConverterBase<FrameCountingImage, WebConvertOptions>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        FontAwareImageConverter.CanLoad.
            Concat(EpsLoaderFactory.CanLoad).
            Concat(HeicImageLoader.CanLoad).
            Concat(IcoLoadHandler.CanLoad),
        new[]
        {
            WebFileType.Htm,
            WebFileType.Html
        });

    /// <summary>
    /// Slot 0 is the MIME subtype after "image/" and slot 1 is the base64 payload.
    /// </summary>
    private const string HtmlImageBodyTemplate = "<div><img alt='' src='data:image/{0};base64,{1}'/></div>";

    public ImageToHtmlConverter(ConversionRequest settings) : base(settings)
    {
    }

    protected override void WriteOutput(FrameCountingImage document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;

        string body;
        // TIFF frames are re-encoded as PNG here, so a multi-frame TIFF becomes several stacked
        // img elements and not a single embedded TIFF.
        if (info.Format == ImageFileType.Tiff || info.Format == ImageFileType.Tif)
        {
            var tiffImage = (TiffImage)info.GetDocument();
            var sb = new StringBuilder();
            foreach (var tiffImageFrame in tiffImage.Frames)
            {
                sb.Append(GetTiffFrameAsBase64Html(tiffImageFrame));
            }
            body = sb.ToString();
        }
        else if (info.Format == ImageFileType.Tiff || info.Format == ImageFileType.Tif || info.Format == ImageFileType.Png 
            || info.Format == ImageFileType.Jpeg || info.Format == ImageFileType.Jpg || info.Format == ImageFileType.Bmp
            || info.Format == ImageFileType.Gif)
        {
            // The source bytes are embedded unchanged, and the lower-cased string form of the
            // format fills the subtype slot, giving a data URI such as data:image/png;base64,....
            body = string.Format(HtmlImageBodyTemplate, info.Format.ToString().ToLower(), Convert.ToBase64String(StreamUtilities.ToByteArray(info.SourceStream)));
        }
        else
        {
            body = ConvertImageToHtml(info);
        }            
    
        WriteHtml(body, stream);
    }

    protected override void WritePage(FrameCountingImage document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Only the Tiff and Tif file types are accepted here, matching the TIFF branch of
        // WriteOutput.
        if ((document.Format as ImageFileType) != ImageFileType.Tiff && (document.Format as ImageFileType) != ImageFileType.Tif)
        {
            throw new NotSupportedException("This feature is only available for TIFF images");
        }

        var info = (TiffImage)document.GetDocument();
        // pageNumber is 1-based, so page 1 maps to Frames[0]; a number beyond the frame count
        // fails on the index.
        var body = GetTiffFrameAsBase64Html(info.Frames[pageNumber - 1]);
        WriteHtml(body, stream);
    }

    private static void WriteHtml(string text, Stream stream)
    {
        // The body text fills the document template's slot, and the whole page is written as UTF-8
        // bytes with no byte-order mark.
        string html = string.Format(Constants.HtmlDocument, text);
        var data = Encoding.UTF8.GetBytes(html);
        stream.Write(data, 0, data.Length);
    }

    private static string GetTiffFrameAsBase64Html(TiffFrame tiffImageFrame)
    {
        using (Stream imgStream = new MemoryStream())
        {                
            // Saving with truecolor plus alpha keeps the frame's transparency in the PNG, which is
            // then inlined as data:image/png.
            tiffImageFrame.Save(imgStream, new PngOptions() { ColorType = SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha });
            return string.Format(HtmlImageBodyTemplate, "png", Convert.ToBase64String(StreamUtilities.ToByteArray(imgStream)));
        }
    }
}
