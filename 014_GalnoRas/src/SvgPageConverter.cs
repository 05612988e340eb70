/*
 * Renders project-management documents to SVG or SVGZ using the project's own view. WriteOutput
 * saves the whole project as one SVG page. WritePage saves every page to a null stream while a
 * PageSavingCallback built for the requested page number captures output into its own stream,
 * which is then copied into the output stream. Both paths run GzipExtensions.CompressGzip on the
 * output stream when the target is SVGZ, after the SVG has been written.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PribeVik.Saving;

internal sealed class SvgPageConverter : ConverterBase<ProjectDocument, PageDescriptionLanguageConvertOptions>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        ProjectManagementLoader.CanLoad,
        new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });

    public SvgPageConverter(ConversionRequest settings) : base(settings)
    {
    }

    protected override void WriteOutput(ProjectDocument document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;
        var options = new SvgOptions();
        options.RenderToSinglePage = true;
        options.View = ProjectViewExtensions.ToProjectView(info.GetDocument());
        info.GetDocument().Save(stream, options);
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(stream);
        }
    }

    protected override void WritePage(ProjectDocument document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        var pageSavingCallback = new PageSavingCallback(pageNumber);
        try
        {
        var mpp = document;
        var saveOptions = new SvgOptions();
        saveOptions.View = ProjectViewExtensions.ToProjectView(mpp.GetDocument());
        saveOptions.PageSavingCallback = pageSavingCallback;
        saveOptions.RenderToSinglePage = false;
        // Saving with RenderToSinglePage off sends each page through the callback, so the direct
        // output is discarded into Stream.Null.
        mpp.GetDocument().Save(Stream.Null, saveOptions);
        // Truncating removes anything already in the output stream, so the copied page does not
        // mix with earlier bytes.
        stream.SetLength(0); // truncate
        // The captured stream is rewound before copying; without this the copy would start at its
        // end and write nothing.
        pageSavingCallback.Stream.Position = 0;
        pageSavingCallback.Stream.CopyTo(stream, StreamUtilities.GetBufferSize(pageSavingCallback.Stream));
        }
        finally
        {
            // Disposing in finally releases the callback's captured stream even when saving or
            // copying throws.
            pageSavingCallback.Dispose();
        }
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(stream);
        }
    }
}
