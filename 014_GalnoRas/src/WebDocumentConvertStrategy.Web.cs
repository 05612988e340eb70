/*
 * Exports project documents to Htm or Html, using the view returned by ProjectViewExtensions.
 * WriteOutput saves the HTML, reads it back from the same stream, replaces every Constants.BugUrl
 * occurrence, trims the result and rewrites the stream. WritePage saves only the requested page,
 * with no rewriting.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using PribeVik.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;

sealed class HtmlConverter2 : ConverterBase<ProjectDocument, WebConvertOptions>
{
    public HtmlConverter2(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(ProjectManagementLoader.CanLoad, new FileType[] { WebFileType.Htm, WebFileType.Html });

    protected override void WriteOutput(ProjectDocument document, Stream stream, CancellationToken cancellationToken =
        default)
    {
        var projectDocument = document;

        var saveOptions = new HtmlSaveOptions { View = ProjectViewExtensions.ToProjectView(projectDocument.GetDocument()) };

        projectDocument.GetDocument().Save(stream, (SimpleSaveOptions)saveOptions);
        // Reading the HTML back and then calling SetLength both need a readable, seekable output
        // stream.
        var html = Encoding.UTF8.GetString(StreamUtilities.ToByteArray(stream));
        html = html.Replace(Constants.BugUrl, Constants.BugUrlReplaceString).Trim();

        var htmlBytes = Encoding.UTF8.GetBytes(html);
        // Truncating first keeps a shorter rewritten page from leaving a tail of the original
        // bytes.
        stream.SetLength(0);
        stream.Write(htmlBytes, 0, htmlBytes.Length);
    }

    protected override void WritePage(ProjectDocument document, Stream stream, int pageNumber,
        CancellationToken cancellationToken = default)
    {
        var projectDocument = document;

        var saveOptions = new HtmlSaveOptions { View = ProjectViewExtensions.ToProjectView(projectDocument.GetDocument()) };
        // Only pageNumber is added to Pages, so the saved HTML covers that one page.
        saveOptions.Pages.Add(pageNumber);

        projectDocument.GetDocument().Save(stream, (SimpleSaveOptions)saveOptions);
    }
}
