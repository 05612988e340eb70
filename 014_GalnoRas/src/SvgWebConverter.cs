/*
 * Converts SVG-loadable input to HTML-family output by taking the raw source text, deleting
 * matches of a stored regex pattern, and placing the result inside the head element of a minimal
 * HTML shell. Page-by-page output is not supported.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

internal sealed class SvgWebConverter : ConverterBase<SvgDocumentLoader, WebConvertOptions>
{
    /// <summary>
    /// Pairs each type SvgLoader can load with HTM, HTML, MHTML and MHT as targets.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(SvgLoader.CanLoad, new FileType[] { WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht });

    public SvgWebConverter(ConversionRequest request) : base(request)
    {
    }

    protected override void WriteOutput(SvgDocumentLoader document, Stream output, CancellationToken cancellationToken = default(CancellationToken))
    {
        SvgDocumentLoader loader = document;
        // The whole source stream is read into memory and decoded as UTF-8 before the pattern from
        // ResourceStrings is removed.
        string text = Regex.Replace(Encoding.UTF8.GetString(StreamUtilities.ToByteArray(loader.GetSourceStream())), ResourceStrings.GetString(1061103413), string.Empty);
        string s = $"\n<html>\n <head>\n <meta http-equiv=content-type content=\"text/html; charset = utf-8\">\n <base href=\"file:///\">\n {text}\n</head>\n </html>\n";
        byte[] bytes = Encoding.UTF8.GetBytes(s);
        output.Write(bytes, 0, bytes.Length);
    }

    protected override void WritePage(SvgDocumentLoader document, Stream output, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Always throws, so callers can only use whole-document output.
        throw new NotSupportedException(ResourceStrings.GetString(1061109073));
    }
}
