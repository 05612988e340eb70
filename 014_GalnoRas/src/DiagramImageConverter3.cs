using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed partial class DiagramImageConverter3 : ConverterBase<DiagramDocument2, ImageConvertOptions>
{
    public DiagramImageConverter3(ConversionRequest a) : base(a)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(VisioConverterFactory.CanLoad,
        new FileType[]
        {
            ImageFileType.Tiff, ImageFileType.Tif, ImageFileType.Jpeg, ImageFileType.Jpg, ImageFileType.Png,
            ImageFileType.Gif, ImageFileType.Bmp, ImageFileType.Ico, ImageFileType.Psd, ImageFileType.Webp, ImageFileType.Jp2,
            ImageFileType.Emf, ImageFileType.Wmf, ImageFileType.Dcm, ImageFileType.Dicom, ImageFileType.Emz, ImageFileType.Wmz,
            ImageFileType.Tga, ImageFileType.Jfif, ImageFileType.J2k
        });

    protected override void WriteOutput(DiagramDocument2 a, Stream b, CancellationToken c = default)
    {
        // Only Tif and Tiff are written as one whole document. Every other format throws here and
        // has to be saved page by page.
        if (GetConvertOptions().Format != ImageFileType.Tif && GetConvertOptions().Format != ImageFileType.Tiff)
        {
            throw new NotSupportedException(ResourceStrings.dgc(1061102064));
        }

        ImageConvertOptions a_ = GetConvertOptions();
        DiagramDocument2 a_2 = a;
        // On macOS and Unix, each page is saved on its own and the pages are combined into one
        // multi-frame TIFF, rather than saving the whole diagram in one call.
        if (Environment.OSVersion.Platform == PlatformID.MacOSX ||
            Environment.OSVersion.Platform == PlatformID.Unix)
        {
            ImageConverter.SaveMultiFrameTiff<Diagram>(a_2.GetDocument(), a.GetPageCount2(), b, a_, SavePage);
            return;
        }

        ImageSaveOptions a_3 = cgz(a_2.GetDocument());

        using MemoryStream a_4 = new MemoryStream();
        // The diagram is saved into a buffer first and then copied out, so the whole result is
        // written to b in one copy.
        a_2.GetDocument().Save(a_4, a_3);
        a_4.Seek(0L, SeekOrigin.Begin);
        a_4.CopyTo(b, StreamUtilities.GetBufferSize(a_4));
    }

    protected override void WritePage(DiagramDocument2 a, Stream b, int c, CancellationToken d = default)
    {
        DiagramDocument2 a_ = a;
        SavePage(a_.GetDocument(), c, b);
        ImageConverter.ConvertImage(b, GetConvertOptions());
    }

    /// <summary>
    /// The page number b starts at 1, and PageIndex starts at 0. Page 1 therefore saves index 0.
    /// </summary>
    private void SavePage(Diagram a, int b, Stream c)
    {
        var a_ = cgz(a);
        a_.PageIndex = b - 1;
        a_.PageCount = 1;
        // The stream is cleared first so that earlier data from a longer page cannot remain after
        // the new one.
        c.SetLength(0L);
        a.Save(c, a_);
    }

    /// <summary>
    /// Has the parameter order that SaveMultiFrameTiff expects, and passes the call on to the other
    /// overload.
    /// </summary>
    private void SavePage(Diagram a, Stream b, int c)
    {
        SavePage(a, c, b);
    }
}
