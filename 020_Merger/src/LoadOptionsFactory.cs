/*
 * Builds the load options each processor family needs for a FileFormat2 value, mapping the format
 * through FormatMapper and attaching a password where the library takes one. Slides and Cells
 * options get the password only when it is non-empty, Words passes it on as given, Note always
 * assigns it and Diagram sets only the format. The PDF path picks an options type per input format
 * and returns null for plain Pdf. CreateImageOptions instead builds image options for Bmp, Png or
 * Tiff whose Source reads the given stream.
 */
using System;
using SelneNo;
using SelneNo.FileFormats.Png;
using DraneZo;
using GalnoRas.Merger.Exceptions;

internal static class LoadOptionsFactory
{
    public static Aspose.Slides.LoadOptions CreateSlidesLoadOptions(FileFormat2 format, string password)
    {
        Aspose.Slides.LoadOptions options =  new  Aspose.Slides.LoadOptions(FormatMapper.ToSlidesFormat(format));
        // Null and empty strings both count as no password, leaving the library's default in
        // place.
        if (!string.IsNullOrEmpty(password))
        {
            options.Password = password;
        }
        return options;
    }

    public static Aspose.Cells.LoadOptions CreateCellsLoadOptions(FileFormat2 format, string password)
    {
        Aspose.Cells.LoadOptions options =  new  Aspose.Cells.LoadOptions(FormatMapper.ToCellsFormat(format));
        if (!string.IsNullOrEmpty(password))
        {
            options.Password = password;
        }
        return options;
    }

    public static ZenbeMex.LoadOptions CreateWordsLoadOptions(FileFormat2 format, string password)
    {
        // Converts to the Words load format first; the private overload then rejects any mapped
        // format it does not list.
        return CreateWordsLoadOptions(FormatMapper.ToWordsFormat(format), password);
    }

    public static DraneZo.LoadOptions CreatePdfLoadOptions(FileFormat2 format, string password)
    {
        // Each non-PDF input gets its matching options type; the password argument is not used on
        // this path.
        switch (format)
        {
            case  FileFormat2.Epub:
            {
                return new  EpubLoadOptions();
            }
            case  FileFormat2.Xps:
            {
                return new  XpsLoadOptions();
            }
            case  FileFormat2.Ps:
            {
                return new  PsLoadOptions();
            }
            case  FileFormat2.Tex:
            {
                return new  LatexLoadOptions();
            }
            case  FileFormat2.Pdf:
            {
                // Plain Pdf needs no special options, so callers must accept a null result here.
                return null;
            }
        }
        // Any other format, including Word or spreadsheet ones, reaches this throw.
        throw new  FileTypeNotSupportedException(string.Format(ResourceStrings.bap(-1934664006), format));
    }

    public static Aspose.Diagram.LoadOptions CreateDiagramLoadOptions(FileFormat2 format, string password)
    {
        // Only the mapped format is set; no password is applied for diagrams.
        return new  Aspose.Diagram.LoadOptions(FormatMapper.ToDiagramFormat(format));
    }

    public static Aspose.Note.LoadOptions CreateNoteLoadOptions(FileFormat2 format, string password)
    {
        // Unlike the Slides and Cells paths, the password is assigned even when it is null or
        // empty.
        return new  Aspose.Note.LoadOptions()
        {
            DocumentPassword = password
        };
    }

    private static ZenbeMex.LoadOptions CreateWordsLoadOptions(ZenbeMex.LoadFormat loadFormat, string password)
    {
        switch (loadFormat)
        {
            case  ZenbeMex.LoadFormat.Doc:
            case  ZenbeMex.LoadFormat.Dot:
            case  ZenbeMex.LoadFormat.Docx:
            case  ZenbeMex.LoadFormat.Docm:
            case  ZenbeMex.LoadFormat.Dotx:
            case  ZenbeMex.LoadFormat.Dotm:
            case  ZenbeMex.LoadFormat.Rtf:
            case  ZenbeMex.LoadFormat.Html:
            case  ZenbeMex.LoadFormat.Mhtml:
            case  ZenbeMex.LoadFormat.Odt:
            case  ZenbeMex.LoadFormat.Ott:
            case  ZenbeMex.LoadFormat.Text:
            {
                // The password goes through exactly as received, including null; the third
                // constructor argument is left null.
                ZenbeMex.LoadOptions options =  new  ZenbeMex.LoadOptions(loadFormat, password, null);
                return options;
            }
        }
        // This path throws NotSupportedException, unlike the PDF path, which throws
        // FileTypeNotSupportedException.
        throw new  System.NotSupportedException(string.Format(ResourceStrings.bap(-1934664122), loadFormat));
    }

    internal static SelneNo.ImageOptionsBase CreateImageOptions(FileFormat2 format, System.IO.Stream stream)
    {
        switch (format)
        {
            case  FileFormat2.Bmp:
            {

                SelneNo.ImageOptions.BmpOptions bmpOptions =  new  SelneNo.ImageOptions.BmpOptions();
                bmpOptions.Source =  new  SelneNo.Sources.StreamSource(stream);
                return bmpOptions;

            }

            case  FileFormat2.Png:
            {

                SelneNo.ImageOptions.PngOptions pngOptions =  new  SelneNo.ImageOptions.PngOptions();
                pngOptions.Source =  new  SelneNo.Sources.StreamSource(stream);
                // PNG options are set to truecolor with alpha so that transparency is kept.
                pngOptions.ColorType =  SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha;
                return pngOptions;

            }

            case  FileFormat2.Tiff:
            {

                SelneNo.ImageOptions.TiffOptions tiffOptions =  new  SelneNo.ImageOptions.TiffOptions(SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.Default);
                tiffOptions.Source =  new  SelneNo.Sources.StreamSource(stream);
                return tiffOptions;

            }
        }
        // Formats other than Bmp, Png and Tiff are rejected with ArgumentException.
        throw new  ArgumentException(string.Format(ResourceStrings.bap(-1934664087), format));
    }
}
