/*
 * Stamps a text or image watermark onto every page of a PDF document passed through the conversion
 * pipeline. Process checks that the document is a PdfSourceDocument and that the options carry a
 * watermark, then routes to the GetStampedDoc overload for that watermark kind. Each overload
 * walks the pages and asks for one stamp per page. Stamps are built once per distinct page size
 * and cached in two dictionaries held on the instance, so pages of equal size share one stamp
 * object. Placement comes either from the explicit options or from automatic centering along the
 * page diagonal, and the document is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Text;
using GalnoRas.Conversion.Options.Convert;
using System.IO;
using System.Drawing;
using Font = GalnoRas.Conversion.Options.Convert.Font;

/// <summary>
/// PDF watermarking
/// </summary>
sealed class WatermarkStamper : ConversionHandler, IDocumentProcessor, ConversionStep {
    /// <summary>
    /// Private margins
    /// </summary>
    const int Margin = 20;

    /// <summary>
    /// Text previous state
    /// </summary>
    private readonly Dictionary<SizeF, TextStamp> textPreviousState = new Dictionary<SizeF, TextStamp>();

    /// <summary>
    /// Image previous state
    /// </summary>
    private readonly Dictionary<SizeF, ImageStamp> imagePreviousState = new Dictionary<SizeF, ImageStamp>();

    /// <summary>
    /// Applies the watermark from the convert options to a PDF document
    /// </summary>
    public IDocument Process(IDocument convert, ConvertOptions options
        , System.Threading.CancellationToken cancellationToken = default) {
        var convetedDoc = convert as PdfSourceDocument;
        var convertOptions = options as IWatermarkedConvertOptions;

        // Either failed cast leaves the input untouched: a non-PDF document or options without
        // watermark support pass through as they came.
        if (convetedDoc == null)
        {
            return convert;
        }

        if (convertOptions == null) {
            return convert;
        }

        // This is null for non-PDF option types, so both PDF/A checks below test it before reading
        // PdfOptions.
        PdfConvertOptions pdfConvertOptions = options as PdfConvertOptions;

        if (convertOptions.Watermark is WatermarkTextOptions) {
            WatermarkTextOptions watermarkOptions = convertOptions.Watermark as WatermarkTextOptions;
            // PDF/A-1 forbids transparency, so it is forced to 0 for that format. This writes into
            // the caller's options object rather than a copy.
            if (pdfConvertOptions != null && pdfConvertOptions.PdfOptions.PdfFormat == PdfFormats.PdfA_1A) {
                watermarkOptions.Transparency = 0;
            }
            return GetStampedDoc(convert, watermarkOptions);
        }

        if (convertOptions.Watermark is WatermarkImageOptions) {
            WatermarkImageOptions watermarkOptions = convertOptions.Watermark as WatermarkImageOptions;
            if (pdfConvertOptions != null && pdfConvertOptions.PdfOptions.PdfFormat == PdfFormats.PdfA_1A) {
                watermarkOptions.Transparency = 0;
            }
            return GetStampedDoc(convert, watermarkOptions);
        }

        // Reached when Watermark is null or of another options type.
        return convert;
    }

    #region PDF Text Watermarking

    /// <summary>
    /// Get stamped Pdf document
    /// </summary>
    /// <param name="convert">Conversion document</param>
    /// <param name="watermarkOptions">Watermark text options</param>
    /// <returns>Stamped pdf document</returns>
    private IDocument GetStampedDoc(IDocument convert, WatermarkTextOptions watermarkOptions) {

        Document pdfDoc = (convert as PdfSourceDocument).GetDocument();
        // Pages are indexed from 1 through Count inclusive.
        for (int i = 1; i <= pdfDoc.Pages.Count; i++) {
            TextStamp textStamp = GetTextStamp(pdfDoc.Pages[i], watermarkOptions);
            pdfDoc.Pages[i].AddStamp(textStamp);
        }
        return convert;
    }


    /// <summary>
    /// Get pdf <see cref="TextStamp"/>
    /// </summary>
    /// <param name="options"><see cref="WatermarkTextOptions"/></param>
    /// <returns><see cref="TextStamp"/></returns>
    private static TextStamp GetTextStamp(WatermarkTextOptions options) {
        Font font = options.WatermarkFont;
        TextStamp textStamp = new TextStamp(new FormattedText(options.Text));

        if (options.Background) {
            textStamp.Background = true;
        }

        // Transparency is inverted into opacity, e.g. Transparency 0.3 gives Opacity 0.7.
        textStamp.Opacity = 1 - options.Transparency;

        textStamp.TextState.Font = FontRepository.FindFont(font.FamilyName);
        // Starts from Regular and ORs in flags, so bold and italic can combine.
        textStamp.TextState.FontStyle = FontStyles.Regular;
        if (font.Bold) {
            textStamp.TextState.FontStyle |= FontStyles.Bold;
        }

        if (font.Italic) {
            textStamp.TextState.FontStyle |= FontStyles.Italic;
        }

        textStamp.TextState.Underline = font.Underline;
        textStamp.TextState.ForegroundColor = global::DraneZo.Color.FromRgb(options.Color);
        textStamp.TextState.FontSize = font.Size;

        return textStamp;
    }

    /// <summary>
    /// Aligns the text stamp to the page diagonal
    /// </summary>
    /// <param name="textStamp"><see cref="TextStamp"/></param>
    /// <param name="page">Pdf <see cref="Page"/></param>
    /// <param name="options"><see cref="WatermarkTextOptions"/></param>
    private static void GetTextStamp(TextStamp textStamp, Page page, WatermarkTextOptions options) {
        // Each line is measured separately, so multi-line text is sized by its widest line and
        // total height.
        string[] splitText = options.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

        var pageSize = new SizeF((float)page.MediaBox.Width, (float)page.MediaBox.Height);
        textStamp.TextState.FontSize = TextImageHelper.FitFontSize(pageSize, splitText, options.WatermarkFont);

        // Rotates the text to the angle of the page diagonal, in degrees. A 595 by 842 page gives
        // atan2(842, 595), about 54.8°.
        var angle = Math.Atan2(page.MediaBox.Height, page.MediaBox.Width) * (180 / Math.PI);

        textStamp.RotateAngle = angle;
        double r = Math.PI * angle / 180;

        var sizeF = TextImageHelper.MeasureLines(splitText, options.WatermarkFont.WithSize(textStamp.TextState.FontSize));

        // Width and height of the rotated text's bounding box: w·cos + h·sin across and w·sin +
        // h·cos up. For 200 by 20 text at 45°, both come to about 155.6.
        double height1 = sizeF.Height * Math.Sin(r);
        double height2 = sizeF.Height * Math.Cos(r);
        double lenght1 = sizeF.Width * Math.Cos(r);
        double lenght2 = sizeF.Width * Math.Sin(r);

        var lenght = lenght1 + (height1);
        var height = lenght2 + (height2);

        // Centers that bounding box. On a 600 by 600 page the 155.6 box gets indents of (600 −
        // 155.6) / 2 ≈ 222.2.
        textStamp.YIndent = (page.MediaBox.Height - height) / 2;
        textStamp.XIndent = (page.MediaBox.Width - lenght) / 2;
    }

    /// <summary>
    /// Get text stamp
    /// </summary>
    /// <param name="page">Pdf <see cref="Page"/></param>
    /// <param name="options"><see cref="WatermarkTextOptions"/></param>
    /// <returns><see cref="TextStamp"/></returns>
    TextStamp GetTextStamp(Page page, WatermarkTextOptions options) {
        var size = new SizeF((float)page.MediaBox.Width, (float)page.MediaBox.Height);

        // Pages with the same MediaBox size get the same stamp instance, so fitting and alignment
        // run once per size.
        if (textPreviousState.ContainsKey(size)) {
            return textPreviousState[size];
        }

        var textStamp = GetTextStamp(options);
        if (options.AutoAlign) {
            GetTextStamp(textStamp, page, options);
        } else {
            // Manual placement negates RotationAngle and turns Top, measured from the page top,
            // into a bottom-up YIndent. The text height is taken as font size times line count.
            // Page height 842, Top 100, size 12 and 2 lines give 842 − 100 − 24 = 718.
            string[] splitText = options.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            textStamp.XIndent = options.Left;
            textStamp.RotateAngle = options.RotationAngle * -1;

            textStamp.YIndent = page.MediaBox.Height - options.Top - (options.WatermarkFont.Size * splitText.Length);
        }

        // Cached only after positioning, so later pages of this size reuse the finished stamp.
        textPreviousState.Add(size, textStamp);
        return textStamp;
    }

    #endregion

    #region PDF Image watermarking
    /// <summary>
    /// Get stamped Pdf document
    /// </summary>
    /// <param name="convert">Conversion document</param>
    /// <param name="watermarkOptions">Watermark image options</param>
    /// <returns>Stamped pdf document</returns>
    private IDocument GetStampedDoc(IDocument convert, WatermarkImageOptions watermarkOptions) {
        Document pdfDoc = (convert as PdfSourceDocument).GetDocument();
        for (int i = 1; i <= pdfDoc.Pages.Count; i++) {
            ImageStamp stamp = GetImageStamp(pdfDoc.Pages[i], watermarkOptions);
            pdfDoc.Pages[i].AddStamp(stamp);
        }
        return convert;
    }

    /// <summary>
    /// Aligns the image stamp to the page diagonal
    /// </summary>
    /// <param name="imageStamp"><see cref="ImageStamp"/></param>
    /// <param name="page">Pdf <see cref="Page"/></param>
    private static void GetImageStamp(ImageStamp imageStamp, Page page) {
        var size = new SizeF((float)page.MediaBox.Width, (float)page.MediaBox.Height);
        var angle = Math.Atan2(page.MediaBox.Height, page.MediaBox.Width) * (180 / Math.PI);
        imageStamp.RotateAngle = angle;
        double r = Math.PI * angle / 180;

        // k is the image's width-to-height ratio, kept fixed when the image is shrunk below.
        var k = imageStamp.Width / imageStamp.Height;
        // Largest box with ratio k whose rotated bounds still fit the page.
        var (lenght, height) = (CalculateMaxWidthAndHeight((double)size.Width, (double)size.Height, angle, k));

        var sizeImage = new SizeF((float)imageStamp.Width, (float)imageStamp.Height);
        //check if the image size is bigger than the page
        if (sizeImage.Width > lenght) {
            imageStamp.Width = lenght;
            imageStamp.Height = lenght / k;
        } else if (sizeImage.Height > height) {
            imageStamp.Height = height;
            imageStamp.Width = height * k;
        }

        // Same rotated bounding box and centering as for text, now using the final image size.
        double height1 = imageStamp.Height * Math.Sin(r);
        double height2 = imageStamp.Height * Math.Cos(r);
        double lenght1 = imageStamp.Width * Math.Cos(r);
        double lenght2 = imageStamp.Width * Math.Sin(r);

        lenght = lenght1 + (height1);
        height = lenght2 + (height2);

        imageStamp.YIndent = (page.MediaBox.Height - height) / 2;
        imageStamp.XIndent = (page.MediaBox.Width - lenght) / 2;
    }

    /// <summary>
    /// Calculate Max Width And Height
    /// </summary>
    /// <param name="width">Width</param>
    /// <param name="height">Height</param>
    /// <param name="angle">Angle</param>
    /// <param name="k">ratio between height and length</param>
    /// <returns>Max width and Height</returns>
    private static (double,double) CalculateMaxWidthAndHeight(double width, double height, double angle, double k) {
        double r = System.Math.PI * angle / 180;
        double alpha = System.Math.Abs(System.Math.Cos(r));
        double beta = System.Math.Abs(System.Math.Sin(r));

        // A box of height m and width k·m, rotated, needs m·(alpha + k·beta) vertically and
        // m·(k·alpha + beta) horizontally; m is the tighter of the two limits. A 600 by 600 page
        // at 45° with k = 2 gives m ≈ 282.8 and length ≈ 565.7. The result passes through float,
        // so precision is reduced.
        var m = (float)System.Math.Min(height / (alpha + k * beta), width / ((k * alpha) + beta));
        var newLength = k * m;
        return (newLength, m);
    }

    /// <summary>
    /// Get image stamp
    /// </summary>
    /// <param name="page">Pdf <see cref="Page"/></param>
    /// <param name="options"><see cref="WatermarkImageOptions"/></param>
    /// <returns><see cref="ImageStamp"/></returns>
    private ImageStamp GetImageStamp(Page page, WatermarkImageOptions options) {
        var size = new SizeF((float)page.MediaBox.Width, (float)page.MediaBox.Height);

        if (imagePreviousState.ContainsKey(size)) {
            return imagePreviousState[size];
        }

        // The watermark image bytes from the options are read through a new MemoryStream.
        ImageStamp imageStamp = new ImageStamp(new MemoryStream(options.Image));
        if (options.Background) {
            imageStamp.Background = true;
        }

        imageStamp.Opacity = 1 - options.Transparency;

        if (options.AutoAlign) {
            GetImageStamp(imageStamp, page);
        } else {
            imageStamp.Height = options.Height;
            imageStamp.Width = options.Width;
            // Converts Top, measured downward, into the bottom-up YIndent by subtracting the image
            // height as well.
            imageStamp.YIndent = size.Height - options.Top - imageStamp.Height;
            imageStamp.XIndent = options.Left;
            imageStamp.RotateAngle = options.RotationAngle * -1;
        }

        // Stored whether aligned automatically or manually, so every later page of this size
        // reuses this placement.
        imagePreviousState.Add(size, imageStamp);
        return imageStamp;
    }

    #endregion
}
