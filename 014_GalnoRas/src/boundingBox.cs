/*
 * Registers which file types several conversion pipelines accept and supplies loaders and savers
 * for archives, spreadsheets and project views. It also holds a char-typed value holder that
 * converts from other value kinds, a processor that stamps text or image watermarks onto workbook
 * sheets, a lazy singleton holder, and a spreadsheet loader. The savers follow one pattern: a
 * static CanSaveTo table pairs the types a loader can read with target types, and WriteOutput or
 * WritePage produces the output stream. The watermark processor only touches documents derived
 * from WorksheetTransformerBase, which the spreadsheet loader is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class EBookConverter6 : ConversionPipeline2 {
    public EBookConverter6(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }
    /// <summary>
    /// Pairs the three e-book sources with a target list built from the page description language
    /// exclusions plus Svg, Svgz, Ps and Pcl, and marks every such pair as supported.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[]{EBookFileType.Epub, EBookFileType.Mobi, EBookFileType.Azw3}, FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat<FileType>(new FileType[]{PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl}).ToArray()));
    /// <summary>
    /// The three step methods feed the base pipeline in order; the first and second return
    /// enumerables constructed with -2, and only the first is tied back to this converter through
    /// ItemsOwner.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps() {
        return new ShapeSourceItems(-2){ItemsOwner = this};
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps() {
        return new ShapeSourceBlobs(-2);
    }
    protected override IEnumerable<ConversionHandler> GetThirdSteps() {
        // Unlike the first two steps, the handlers here come from a shared provider rather than
        // from this instance.
        return ConversionsProvider.GetConversions();
    }
}
internal sealed class SevenZipLoader : ConverterFactoryBase {
    /// <summary>
    /// The constructor is private, so instances come only from Create, and every loader is bound to
    /// SevenZipDocument as its document type.
    /// </summary>
    private SevenZipLoader(GalnoRas.Conversion.ConverterSettings settings) : base(settings, typeof(SevenZipDocument)) {
    }
    /// <summary>
    /// The only type this loader declares it can read is 7z.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[]{CompressionFileType.SevenZ};
    public static SevenZipLoader Create(GalnoRas.Conversion.ConverterSettings settings) {
        return new SevenZipLoader(settings);
    }
}
internal static class ProjectViewExtensions {
    /// <summary>
    /// Returns null instead of throwing when the project is null, has no default view, the view has
    /// no table, or the table is not a task table, so callers must check the result.
    /// </summary>
    public static PribeVik.Visualization.ProjectView ToProjectView(this PribeVik.Project project) {
        PribeVik.View view = project?.DefaultView;
        if (view?.Table == null) {
            return null;
        }
        if (view.Table.TableType != PribeVik.TableType.Task) {
            return null;
        }
        List<PribeVik.Visualization.ViewColumn> columns = new List<PribeVik.Visualization.ViewColumn>();
        foreach (PribeVik.TableField field in view.Table.TableFields) {
            string title = GetColumnTitle(project, field);
            // Each field width is multiplied by 5 to get the Gantt column width, so a field of
            // width 20 becomes a column of width 100.
            columns.Add(new PribeVik.Visualization.GanttChartColumn(title, field.Width * 5, field.Field));
        }
        return new PribeVik.Visualization.ProjectView(columns);
    }
    /// <summary>
    /// The title falls back in three stages: the field's own non-empty title, then the alias of the
    /// extended attribute whose id equals the field's numeric value, then the library's default
    /// title for that field.
    /// </summary>
    private static string GetColumnTitle(PribeVik.Project project, PribeVik.TableField field) {
        if (!string.IsNullOrEmpty(field.Title)) {
            return field.Title;
        }
        // The project is known to be non-null here because ToProjectView already returned when it
        // had no default view.
        PribeVik.ExtendedAttributeDefinition definition = project.ExtendedAttributes.GetById((int)field.Field);
        if (definition != null && definition.Alias != null) {
            return definition.Alias;
        }
        return PribeVik.Util.FieldHelper.GetDefaultFieldTitle(field.Field);
    }
}
internal sealed class ArchiveKeyProvider : InstanceCreatorBase<ArchiveKeyProvider> {
    public ArchiveKeyProvider() {
        this.ResolveInstance<DraneZo.Document>();
    }
    /// <summary>
    /// Builds exactly three key parts, each combining entries of the local seven-element array by a
    /// product and/or a sum.
    /// </summary>
    protected override long[] GetKeyParts() {
        List<long> keyParts = new List<long>();
        long[] values = new long[]{0L, 0L, 0L, 0L, 0L, 0L, 0L};
        keyParts.Add(values[0] * values[1] + 1L);
        keyParts.Add(values[2] + values[3]);
        keyParts.Add(values[4] * values[5] + values[6]);
        return keyParts.ToArray();
    }
    internal override byte[] EncodeText(string text) {
        // Text is encoded through the base class's XorEncode with this class's fixed parameter.
        return InstanceCreatorBase<ArchiveKeyProvider>.XorEncode(417, text);
    }
}
internal sealed class ZCompressionSaver : CompressionConverterBase<ZstandardArchiveSource> {
    public ZCompressionSaver(ConversionRequest request) : base(request) {
    }
    /// <summary>
    /// Only types the Zstandard loader reads can be saved, and only to the Z format.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ZstandardArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(ZstLoader.CanLoad, new FileType[]{CompressionFileType.Z});
    protected override void WriteOutput(ZstandardArchiveSource source, Stream output, CancellationToken cancellationToken = default) {
        using (Aspose.Zip.Z.ZArchive archive = DocumentLoader2.CreateZArchive())
        using (MemoryStream buffer = new MemoryStream()) {
            // The whole decompressed payload is held in memory; the position must be reset to 0
            // after extraction, or SetSource would see the stream at its end and read nothing.
            source.GetDocument().Extract(buffer);
            buffer.Position = 0L;
            archive.SetSource(buffer);
            archive.Save(output, (Aspose.Zip.Z.ZArchiveSaveOptions)null);
        }
    }
}
internal sealed class ZipSaver : CompressionConverterBase<CpioArchiveSource> {
    public ZipSaver(ConversionRequest request) : base(request) {
    }
    /// <summary>
    /// CPIO sources are the only input, and Zip is the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<CpioArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(CpioLoaderFactory.CanLoad, new FileType[]{CompressionFileType.Zip});
    protected override void WriteOutput(CpioArchiveSource source, Stream output, CancellationToken cancellationToken = default) {
        CompressionConvertOptions options = GetConvertOptions();
        // Encryption stays null unless a non-empty password was given; when set, it goes into the
        // archive-wide entry settings, so every entry is encrypted with that password.
        Aspose.Zip.Saving.TraditionalEncryptionSettings encryption = null;
        if (!string.IsNullOrEmpty(options.Password)) {
            encryption = new Aspose.Zip.Saving.TraditionalEncryptionSettings(options.Password);
        }
        using (Aspose.Zip.Archive archive = DocumentLoader2.CreateZipArchive(new Aspose.Zip.Saving.ArchiveEntrySettings((Aspose.Zip.Saving.CompressionSettings)null, encryption))) {
            foreach (Aspose.Zip.Cpio.CpioEntry entry in source.GetDocument().Entries) {
                // Files are copied into their own memory stream and rewound before being added;
                // directories are added as empty entries whose name gets a resource-string suffix,
                // so the folder structure survives even for empty folders.
                if (!entry.IsDirectory) {
                    MemoryStream content = new MemoryStream();
                    entry.Extract(content);
                    content.Position = 0L;
                    // Null per-entry settings leave each entry on the archive-wide settings given
                    // at creation, including any encryption.
                    archive.CreateEntry(entry.Name, content, (Aspose.Zip.Saving.ArchiveEntrySettings)null);
                } else {
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), Stream.Null, (Aspose.Zip.Saving.ArchiveEntrySettings)null);
                }
            }
            archive.Save(output, (Aspose.Zip.Saving.ArchiveSaveOptions)null);
        }
    }
}
internal sealed class SpreadsheetSaver3 : ConverterBase<PsdDocument, SpreadsheetConvertOptions> {
    private readonly ImageToWordConverter imageConverter;
    public SpreadsheetSaver3(ConversionRequest request) : base(request) {
        // The helper converter is built once per request from the output settings and convert
        // options.
        imageConverter = new ImageToWordConverter(GetOutputSettings(), GetConvertOptions());
    }
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<PsdDocument, SpreadsheetConvertOptions>.CreateSourceTargetPairs(ImageLoader.CanLoad, new FileType[]{SpreadsheetFileType.Xls, SpreadsheetFileType.Xlsx, SpreadsheetFileType.Xlsm, SpreadsheetFileType.Xlsb, SpreadsheetFileType.Csv, SpreadsheetFileType.Ods, SpreadsheetFileType.Xltx, SpreadsheetFileType.Xltm, SpreadsheetFileType.Tsv, SpreadsheetFileType.Xlam});
    protected override void WritePage(PsdDocument document, Stream output, int pageNumber, CancellationToken cancellationToken = default) {
        // Every page request fails with NotSupportedException, so this pairing of image sources
        // with spreadsheet targets cannot produce output through this method.
        throw new NotSupportedException(ResourceStrings.GetString(1061109294));
    }
}
internal sealed partial class EmailConverter3 : ConversionPipeline2 {
    public static readonly IEnumerable<ConversionPair> Conversions;
    public EmailConverter3(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }
    /// <summary>
    /// The static constructor runs before Conversions is first read, so the table is always filled
    /// when used; it pairs Pst, Ost and Olm sources with the image exclusion targets as supported.
    /// </summary>
    static EmailConverter3() {
        FileType[] sources = new EmailFileType[]{EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm};
        Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<EmailFileType>(sources), FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));
    }
    /// <summary>
    /// All three step enumerables are built with -2; the second and third are bound back to this
    /// converter through their owner properties.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps() {
        return new PresentationSourceEmpty(-2);
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps() {
        return new PresentationSourceBlobs(-2){BlobsOwner = this};
    }
    protected override IEnumerable<ConversionHandler> GetThirdSteps() {
        return new PresentationSourceItems(-2){ItemsOwner = this};
    }
}
internal sealed partial class ImageConverter5 : ConversionPipeline2 {
    public ImageConverter5(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }
    /// <summary>
    /// Uses UnsupportedFrom, so every pairing of the image exclusions plus Eps, Svg and Cgm with
    /// the spreadsheet exclusion targets is registered as not supported.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes).Concat<FileType>(new FileType[]{PageDescriptionLanguageFileType.Eps, PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Cgm}), FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));
    protected override IEnumerable<ConversionStep> GetFirstSteps() {
        return new SlideSourceShapes(-2){ShapesOwner = this};
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps() {
        return new SlideSourceBlobs(-2){BlobsOwner = this};
    }
    protected override IEnumerable<ConversionHandler> GetThirdSteps() {
        return new SlideSourceItems(-2){ItemsOwner = this};
    }
}
/// <summary>
/// Holds a single char and tags itself with kind code 6 in the base class, the same code CopyFrom
/// uses to recognise another CharValue.
/// </summary>
internal sealed class CharValue : ValueBase2 {
    private char value;
    public CharValue() : base(6) {
    }
    public char Value() {
        return value;
    }
    public void Value(char newValue) {
        value = newValue;
    }
    public override object GetValueObject() {
        return Value();
    }
    public override void SetValueObject(object newValue) {
        Value(System.Convert.ToChar(newValue));
    }
    /// <summary>
    /// Flags are copied before the value, so they change even when the switch then throws for an
    /// unknown kind. Integral sources are cast without range checks, so in the default unchecked
    /// context only the low 16 bits survive: an integer 65601 becomes char 65.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 other) {
        SetFlags(other.GetFlags());
        switch (other.GetKind()) {
        case 15:
            Value(System.Convert.ToChar(((BooleanValue)other).GetEnabled()));
            break;
        case 1:
            Value((char)((IntegerValue)other).GetValue());
            break;
        case 13:
            Value((char)((LongValue)other).GetValue());
            break;
        case 26:
            Value((char)((ExtensionCodeHolder)other).GetValue());
            break;
        case 3:
            Value((char)((UnsignedIntVariant)other).GetValue());
            break;
        case 14:
            Value((char)((UInt64Variant)other).GetValue());
            break;
        case 16:
            Value((char)((UShortValue)other).GetValue());
            break;
        case 0:
            // Native-sized values go through int or uint first, so on 64-bit platforms the upper
            // bits are dropped before the final cast to char.
            Value((char)(int)(IntPtr)((NativeIntValue)other).GetValue());
            break;
        case 20:
            Value((char)(uint)(UIntPtr)((UnsignedPointerValue)other).GetValue());
            break;
        case 7:
            Value(System.Convert.ToChar(((AngleOption)other).GetValue()));
            break;
        case 17:
            Value((char)((SByteVariant)other).GetValue());
            break;
        case 12:
            Value((char)((ByteWrapper)other).GetValue());
            break;
        case 6:
            Value(((CharValue)other).Value());
            break;
        case 19:
            Value(System.Convert.ToChar((object)((EnumHolder)other).GetValue()));
            break;
        default:
            // Any kind code not listed is rejected rather than converted.
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }
    /// <summary>
    /// Produces an independent CharValue with the same char and flags; unlike CopyFrom, it needs no
    /// kind dispatch.
    /// </summary>
    public override ValueBase2 Clone() {
        CharValue copy = new CharValue();
        copy.Value(value);
        copy.SetFlags(GetFlags());
        return copy;
    }
}
internal sealed partial class ShapeTreeSource : ConversionPipeline2 {
    public ShapeTreeSource(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }
    /// <summary>
    /// Marks conversions from the image exclusions plus Eps, Svg and Cgm to the four HTML and MHTML
    /// types as unsupported.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedSourceTypes).Concat<FileType>(new FileType[]{PageDescriptionLanguageFileType.Eps, PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Cgm}), new FileType[]{WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht});
    protected override IEnumerable<ConversionStep> GetFirstSteps() {
        return new ShapeTreeSourceItems(-2){ItemsOwner = this};
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps() {
        return new ShapeTreeSourceBlobs(-2){BlobsOwner = this};
    }
    protected override IEnumerable<ConversionHandler> GetThirdSteps() {
        // Third-stage handlers come from the column provider, driven by this pipeline's settings.
        return ColumnProvider.EnumerateSettings(GetSettings());
    }
}
internal sealed class WatermarkProcessor3 : ConversionHandler, IDocumentProcessor, ConversionStep {
    public WatermarkProcessor3() {
    }
    /// <summary>
    /// Each worksheet takes one of three mutually exclusive modes in priority order: background
    /// image, auto-aligned per printed page, or a single shape at the given Left and Top. In
    /// background mode the PNG is re-rendered, rotated and faded for every sheet.
    /// </summary>
    private static IDocument ApplyTextWatermark(WorksheetTransformerBase document, WatermarkTextOptions options) {
        for (int index = 0; index < document.GetDocument().Worksheets.Count; index++) {
            Aspose.Cells.Worksheet worksheet = document.GetDocument().Worksheets[index];
            if (options.Background) {
                byte[] image = TextImageHelper.RenderTextToPng(options.Text, options.WatermarkFont, options.GetColorString());
                image = TextImageHelper.RotateImage(image, options.RotationAngle);
                image = TextImageHelper.ApplyOpacity(image, (float)options.Transparency);
                worksheet.BackgroundImage = image;
            } else if (options.AutoAlign) {
                AddAlignedTextWatermark(worksheet, options);
            } else {
                // The four zeros are the upper-left row, row offset, column and column offset, so
                // the shape anchors at the sheet's top-left before Left and Top move it.
                Aspose.Cells.Drawing.Shape shape = worksheet.Shapes.AddTextEffect(Aspose.Cells.Drawing.MsoPresetTextEffect.TextEffect1, options.Text, options.WatermarkFont.FamilyName, (int)options.WatermarkFont.Size, options.WatermarkFont.Bold, options.WatermarkFont.Italic, 0, 0, 0, 0, options.Height, options.Width);
                shape.RotationAngle = options.RotationAngle;
                shape.TextBody.TextAlignment.AutoSize = true;
                shape.LeftToCorner = options.Left;
                shape.TopToCorner = options.Top;
                Aspose.Cells.Drawing.FillFormat fill = shape.Fill;
                fill.FillType = Aspose.Cells.Drawing.FillType.Solid;
                fill.SolidFill.Color = options.Color;
                fill.Transparency = options.Transparency;
                shape.Line.FillType = Aspose.Cells.Drawing.FillType.None;
                // Every watermark shape gets the same resource-string name, so all of them share
                // one identifiable name.
                shape.Name = ResourceStrings.GetString(1061117402);
            }
        }
        return document;
    }
    private static IDocument ApplyImageWatermark(WorksheetTransformerBase document, WatermarkImageOptions options) {
        byte[] image = options.Image;
        image = TextImageHelper.ApplyOpacity(image, (float)options.Transparency);
        image = TextImageHelper.ApplyOpacity(image, (float)options.Transparency);
        for (int index = 0; index < document.GetDocument().Worksheets.Count; index++) {
            Aspose.Cells.Worksheet worksheet = document.GetDocument().Worksheets[index];
            if (options.Background) {
                // Rotation happens per sheet on the already faded bytes.
                worksheet.BackgroundImage = TextImageHelper.RotateImage(image, options.RotationAngle);
            } else if (options.AutoAlign) {
                AddAlignedImageWatermark(worksheet, image);
            } else {
                using (MemoryStream stream = new MemoryStream(image)) {
                    // The picture is anchored at row 0, column 0 at 100 percent scale, then moved
                    // by the configured offsets.
                    Aspose.Cells.Drawing.Picture picture = worksheet.Shapes.AddPicture(0, 0, stream, 100, 100);
                    picture.LeftToCorner = options.Left;
                    picture.TopToCorner = options.Top;
                    picture.RotationAngle = options.RotationAngle;
                    picture.Name = ResourceStrings.GetString(1061117402);
                }
            }
        }
        return document;
    }
    /// <summary>
    /// Places one rotated text shape on each printed page, sized so the text fits the printable
    /// area and tilted along the page diagonal.
    /// </summary>
    private static void AddAlignedTextWatermark(Aspose.Cells.Worksheet worksheet, WatermarkTextOptions options) {
        double printableWidth = worksheet.PageSetup.PaperWidth - worksheet.PageSetup.LeftMarginInch - worksheet.PageSetup.RightMarginInch;
        double printableHeight = worksheet.PageSetup.PaperHeight - worksheet.PageSetup.TopMarginInch - worksheet.PageSetup.BottomMarginInch;
        // Printable inches are turned into pixels at 96 per inch; for example, an 8.5 inch paper
        // width with 0.7 inch side margins gives 7.1 × 96 ≈ 681.6.
        System.Drawing.SizeF pageSize = new System.Drawing.SizeF((float)printableWidth * 96f, (float)(printableHeight * 96d));
        string[] lines = options.Text.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);
        float fontSize = TextImageHelper.FitFontSize(pageSize, lines, options.WatermarkFont);
        // The angle of the printable area's diagonal is converted from radians to degrees: for a
        // 600 by 800 area, atan2(800, 600) ≈ 0.927 rad ≈ 53.13°. It is negated when applied, so
        // the text rises along that diagonal.
        double angle = Math.Atan2(pageSize.Height, pageSize.Width) * 57.29577951308232;
        Font scaledFont = options.WatermarkFont.WithSize(fontSize);
        System.Drawing.SizeF textSize = TextImageHelper.MeasureLines(lines, scaledFont);
        Aspose.Cells.Rendering.ImageOrPrintOptions printOptions = new Aspose.Cells.Rendering.ImageOrPrintOptions();
        printOptions.PrintingPage = Aspose.Cells.PrintingPageType.IgnoreBlank;
        // Print page breaks with blank pages ignored give one cell area per printed page, and each
        // area gets its own shape.
        Aspose.Cells.CellArea[] pages = worksheet.GetPrintingPageBreaks(printOptions);
        for (int pageIndex = 0; pageIndex < pages.Length; pageIndex++) {
            int startRow = pages[pageIndex].StartRow;
            int startColumn = pages[pageIndex].StartColumn;
            int columnCount = pages[pageIndex].EndColumn - startColumn + 1;
            Aspose.Cells.Drawing.Shape shape = worksheet.Shapes.AddTextEffect(Aspose.Cells.Drawing.MsoPresetTextEffect.TextEffect1, options.Text, options.WatermarkFont.FamilyName, (int)fontSize, options.WatermarkFont.Bold, options.WatermarkFont.Italic, 1, 1, 1, 1, (int)textSize.Height, (int)textSize.Width);
            // For a page spanning columns 0 to 9, columnCount is 10 and middleColumn is 9 − 5 = 4,
            // which beats startColumn + 3 = 3, so the shape starts at column 4. On sheets whose
            // last used column is below 6, column 4 is used regardless of the page.
            int middleColumn = pages[pageIndex].EndColumn - columnCount / 2;
            int column = 4;
            if (worksheet.Cells.LastCell.Column >= 6) {
                column = middleColumn >= startColumn + 3 ? middleColumn : startColumn + 3;
            }
            shape.RotationAngle = angle * -1d;
            shape.UpperLeftColumn = column;
            // The shape starts one row below the page's first row.
            shape.UpperLeftRow = startRow + 1;
            Aspose.Cells.Drawing.FillFormat fill = shape.Fill;
            fill.FillType = Aspose.Cells.Drawing.FillType.Solid;
            fill.SolidFill.Color = options.Color;
            fill.Transparency = options.Transparency;
            shape.Line.FillType = Aspose.Cells.Drawing.FillType.None;
            shape.Name = ResourceStrings.GetString(1061117402);
            shape.UpperDeltaX = 0;
        }
    }
    /// <summary>
    /// Unlike the text variant, the printable height here also subtracts the header and footer
    /// margins.
    /// </summary>
    private static void AddAlignedImageWatermark(Aspose.Cells.Worksheet worksheet, byte[] image) {
        double printableWidth = worksheet.PageSetup.PaperWidth - worksheet.PageSetup.LeftMarginInch - worksheet.PageSetup.RightMarginInch;
        double printableHeight = worksheet.PageSetup.PaperHeight - worksheet.PageSetup.TopMarginInch - worksheet.PageSetup.BottomMarginInch - worksheet.PageSetup.HeaderMarginInch - worksheet.PageSetup.FooterMarginInch;
        System.Drawing.SizeF pageSize = new System.Drawing.SizeF((float)printableWidth * 96f, (float)(printableHeight * 96d));
        double angle = Math.Atan2(pageSize.Height, pageSize.Width) * 57.29577951308232;
        double radians = 3.141592653589793 * angle / 180d;
        System.Drawing.SizeF imageSize = TextImageHelper.GetImageSize(image);
        float aspectRatio = imageSize.Width / imageSize.Height;
        // The target width is the page diagonal minus twice half the image height divided by
        // tan(angle), minus 200. For a 600 by 800 area and a 200-pixel-high image: 1000 − 150 −
        // 200 = 650. The height then follows the image's aspect ratio.
        double targetWidth = Math.Sqrt((double)(pageSize.Width * pageSize.Width + pageSize.Height * pageSize.Height)) - imageSize.Height / 2f / Math.Tan(radians) * 2d - 200d;
        double targetHeight = targetWidth / aspectRatio;
        Aspose.Cells.Rendering.ImageOrPrintOptions printOptions = new Aspose.Cells.Rendering.ImageOrPrintOptions();
        printOptions.PrintingPage = Aspose.Cells.PrintingPageType.IgnoreBlank;
        Aspose.Cells.CellArea[] pages = worksheet.GetPrintingPageBreaks(printOptions);
        using (MemoryStream stream = new MemoryStream(image)) {
            for (int pageIndex = 0; pageIndex < pages.Length; pageIndex++) {
                int startRow = pages[pageIndex].StartRow;
                int startColumn = pages[pageIndex].StartColumn;
                // Scales are percentages of the image's own size and are capped at 100, so images
                // are shrunk to fit but never enlarged; a 650 target for a 400-wide image gives
                // 162.5, which is capped to 100.
                double widthScale = targetWidth / imageSize.Width * 100d;
                double heightScale = targetHeight / imageSize.Height * 100d;
                if (widthScale > 100d) {
                    widthScale = 100d;
                }
                if (heightScale > 100d) {
                    heightScale = 100d;
                }
                Aspose.Cells.Drawing.Picture picture = worksheet.Shapes.AddPicture(0, 0, stream, (int)widthScale, (int)heightScale);
                picture.Name = ResourceStrings.GetString(1061117402);
                picture.UpperLeftColumn = startColumn;
                picture.UpperLeftRow = startRow;
                // The corner offsets are read right after anchoring to the page's first cell, so
                // the later offsets are relative to that page's origin.
                int top = picture.TopToCorner;
                int left = picture.LeftToCorner;
                double projectedHeight = picture.Height * Math.Cos(radians);
                // Estimates the vertical extent of the rotated picture, width·sin + height·cos,
                // which is used to centre it vertically in the printable height.
                double boundingHeight = picture.Width * Math.Sin(radians) + projectedHeight;
                picture.RotationAngle = angle * -1d;
                // Horizontal and vertical offsets are reduced by the left and top margins
                // converted to pixels at 96 per inch.
                picture.LeftToCorner = left + (int)(pageSize.Width / 2f) - (int)(worksheet.PageSetup.LeftMarginInch * 96d);
                picture.TopToCorner = top + (int)((pageSize.Height - boundingHeight) / 2d) - (int)(worksheet.PageSetup.TopMarginInch * 96d);
            }
        }
    }
    /// <summary>
    /// Returns the document untouched when it is not a worksheet-based document, when the options
    /// carry no watermark, or when it is CSV or TSV, since those formats have no shapes or
    /// backgrounds. A text watermark is checked before an image watermark.
    /// </summary>
    public IDocument ApplyWatermark(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken = default) {
        WorksheetTransformerBase workbookDocument = document as WorksheetTransformerBase;
        IWatermarkedConvertOptions watermarkedOptions = convertOptions as IWatermarkedConvertOptions;
        if (workbookDocument == null || watermarkedOptions == null) {
            return document;
        }
        if (workbookDocument is CsvWorkbookConverter || workbookDocument is TsvDocumentLoader) {
            return document;
        }
        WatermarkTextOptions textOptions = watermarkedOptions.Watermark as WatermarkTextOptions;
        if (textOptions != null) {
            return ApplyTextWatermark(workbookDocument, textOptions);
        }
        WatermarkImageOptions imageOptions = watermarkedOptions.Watermark as WatermarkImageOptions;
        if (imageOptions != null) {
            return ApplyImageWatermark(workbookDocument, imageOptions);
        }
        return document;
    }
}
/// <summary>
/// The nested holder's static constructor creates the instance once, on the first call to
/// GetInstance, and the runtime runs it only once even across threads.
/// </summary>
internal class SingletonHolder<T> where T : class, new() {
    internal SingletonHolder() {
    }
    public static T GetInstance() {
        return InstanceHolder.instance;
    }
    protected sealed class InstanceHolder {
        internal static readonly T instance;
        static InstanceHolder() {
            instance = Activator.CreateInstance<T>();
        }
        protected InstanceHolder() {
        }
    }
}
internal sealed partial class ExcelDocumentLoader : WorksheetTransformerBase, IDocumentLoader2, IArchiveDocument {
    /// <summary>
    /// Font folders are copied into an array at construction, so later changes to the caller's list
    /// have no effect.
    /// </summary>
    private readonly string[] fontFolders;
    private bool? isEncrypted;
    /// <summary>
    /// Without explicit load settings, a new ConverterRegistry is passed as the load settings.
    /// </summary>
    internal ExcelDocumentLoader(ConvertRequestBuilder request, List<string> fontDirectories = null) : this(request, fontDirectories, new ConverterRegistry()) {
    }
    internal ExcelDocumentLoader(ConvertRequestBuilder request, List<string> fontDirectories, LoadSettings loadSettings) : base(request, loadSettings) {
        fontFolders = (fontDirectories ?? new List<string>()).ToArray();
    }
    public override void Load() {
        SpreadsheetLoadOptions loadOptions = (SpreadsheetLoadOptions)GetLoadOptions();
        Aspose.Cells.Style defaultStyle;
        Aspose.Cells.AutoFitterOptions autoFitOptions;
        Aspose.Cells.LoadOptions cellsOptions = CreateLoadOptions(loadOptions, fontFolders);
        // A CellsException whose message contains the resource-string marker is turned into a
        // password error: PasswordRequiredException when no password was supplied,
        // IncorrectPasswordException otherwise. Any other CellsException is rethrown unchanged.
        try {
            document = DocumentLoader2.LoadCadWithOptions(GetSourceStream(), cellsOptions);
        } catch (Aspose.Cells.CellsException ex) {
            if (ex.Message.Contains(ResourceStrings.GetString(1061121748))) {
                if (string.IsNullOrEmpty(loadOptions.Password)) {
                    throw new PasswordRequiredException(GetFileType());
                }
                throw new IncorrectPasswordException();
            }
            throw;
        }
        // Once loaded, the workbook is forced visible and its stored password cleared, so later
        // saves are not hidden or protected by the source's settings.
        document.Settings.IsHidden = false;
        document.Settings.Password = string.Empty;
        if (!string.IsNullOrEmpty(loadOptions.DefaultFont)) {
            // The default style is read, changed and assigned back, so the new default font
            // reaches the workbook.
            defaultStyle = document.DefaultStyle;
            defaultStyle.Font.Name = loadOptions.DefaultFont;
            document.DefaultStyle = defaultStyle;
        }
        if (loadOptions.AutoFitRows) {
            autoFitOptions = new Aspose.Cells.AutoFitterOptions();
            // Auto-fitting is limited to rows whose height is automatic.
            autoFitOptions.OnlyAuto = true;
            foreach (Aspose.Cells.Worksheet worksheet in GetDocument().Worksheets) {
                worksheet.AutoFitRows(autoFitOptions);
            }
        }
    }
    /// <summary>
    /// The result is cached in the nullable field after the first detection. Detection rewinds the
    /// shared source stream to position 0 and leaves it wherever the detector stops, so callers
    /// must not rely on the stream position afterwards.
    /// </summary>
    public bool IsEncrypted() {
        if (isEncrypted.HasValue) {
            return isEncrypted.Value;
        }
        GetSourceStream().Seek(0L, SeekOrigin.Begin);
        Aspose.Cells.FileFormatInfo formatInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(GetSourceStream());
        isEncrypted = formatInfo.IsEncrypted;
        return isEncrypted.Value;
    }
    public override IDocumentInfo GetDocumentInfo() {
        return new SpreadsheetDocumentInfo(GetDocument(), IsEncrypted(), GetFileType(), GetFileSize());
    }
    /// <summary>
    /// Lets the library detect the format, sets a password only when one is given, and registers
    /// the font folders before font substitutions are applied to the same configuration.
    /// </summary>
    private static Aspose.Cells.LoadOptions CreateLoadOptions(SpreadsheetLoadOptions options, string[] folders) {
        Aspose.Cells.LoadOptions cellsOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Auto);
        if (!string.IsNullOrEmpty(options.Password)) {
            cellsOptions.Password = options.Password;
        }
        cellsOptions.CheckExcelRestriction = options.CheckExcelRestriction;
        cellsOptions.CultureInfo = options.CultureInfo;
        cellsOptions.FontConfigs = new Aspose.Cells.IndividualFontConfigs();
        cellsOptions.FontConfigs.SetFontFolders(folders, true);
        FontSubstitution.ApplyToIndividualConfigs(cellsOptions.FontConfigs, options);
        return cellsOptions;
    }
    public IEnumerable<ArchiveEntry2> EnumerateSheets() {
        return new WorksheetOleExtractorEntries(-2){EntriesOwner = this};
    }
    /// <summary>
    /// Base resources are released only when the load options are not spreadsheet options or do not
    /// mark the conversion as owning them; with ConvertOwned set, disposal is left to the owner.
    /// </summary>
    protected override void ReleaseResources(bool disposing) {
        SpreadsheetLoadOptions loadOptions = GetLoadOptions() as SpreadsheetLoadOptions;
        if (loadOptions == null || GetLoadOptions() == null || !loadOptions.ConvertOwned) {
            base.ReleaseResources(disposing);
        }
    }
    [Serializable]
    private sealed class ShapeFilterCache {
        public static Func<Aspose.Cells.Drawing.Shape, bool> ShapeFilter;
        public static readonly ShapeFilterCache Instance = new ShapeFilterCache();
        public ShapeFilterCache() {
        }
    }
}
