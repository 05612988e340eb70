/*
 * Places a text or image watermark shape on every page of an Aspose.Diagram document.
 * ApplyWatermark is the entry point and dispatches on the watermark's options type. Each path
 * either positions the shape from the Left, Top, Width and Height options or, with AutoAlign,
 * centres it along the page diagonal. Option lengths are divided by 96, and font and image metrics
 * by 72, to get inches. Y is computed upward from the page bottom, so top offsets are subtracted
 * from the page height. The text path first ensures the watermark master is loaded, since every
 * text shape is created from it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Aspose.Diagram;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using Char = Aspose.Diagram.Char;
using Font = GalnoRas.Conversion.Options.Convert.Font;

sealed class WatermarkApplier2 : ConversionHandler, IDocumentProcessor, ConversionStep
{
    /// <summary>
    /// Extra width and height, in points, added around the measured text in the centred text box.
    /// </summary>
    private const int Margin = 20;

    public WatermarkApplier2()
    {
    }

    #region Public Methods
    /// <summary>
    /// Text options are tried before image options. When the watermark is neither, the input
    /// document is returned untouched.
    /// </summary>
    public IDocument ApplyWatermark(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        var doc = document as DiagramDocument2;
        var watermarkOptions = options as IWatermarkedConvertOptions;
        if (doc == null || watermarkOptions == null)
        {
            return doc;
        }

        var textOptions = watermarkOptions.Watermark as WatermarkTextOptions;
        if (textOptions != null)
        {
            return AddWatermark(doc, textOptions);
        }

        var imageOptions = watermarkOptions.Watermark as WatermarkImageOptions;
        if (imageOptions != null)
        {
            return AddWatermark(doc, imageOptions);
        }

        return document;
    }
    #endregion
    /// <summary>
    /// Falls back to the default font when the options carry none.
    /// </summary>
    private static Font GetWatermarkFont(WatermarkTextOptions option)
    {
        return option.WatermarkFont ?? Font.CreateDefault();
    }

    #region Private Methods
    private static IDocument AddWatermark(DiagramDocument2 document, WatermarkTextOptions options)
    {
        var diagram = document.GetDocument();
        // The master is added from the embedded resource only once, so applying a watermark again
        // to the same diagram reuses it.
        if (diagram.Masters.IsExist(Constants.WatermarkName) == false)
        {
            diagram.AddMaster(Assembly.GetExecutingAssembly().GetManifestResourceStream(Constants.WatermarkMasterFile), Constants.WatermarkName);
        }

        foreach (Page page in diagram.Pages)
        {
            if (options.AutoAlign)
            {
                AddWatermarkInCenter(page, options);
            }
            else
            {
                AddWatermarkInTopLeft(page, options);
            }
        }

        return document;
    }

    private static void AddWatermarkInTopLeft(Page page, WatermarkTextOptions options)
    {
        var watermarkFont = GetWatermarkFont(options);

        // Pixels become inches at 96 per inch, so Left 96 gives x = 1. With an 11-inch page, Top
        // 96 and Height 192, y = 11 - 1 - 2 = 8.
        var x = options.Left / 96d;
        var y = (page.PageSheet.PageProps.PageHeight.Value - options.Top / 96d) - options.Height / 96d;

        // The shape starts with zero size, and its width, height and angle are set on its XForm
        // just below.
        var shapeId = page.AddShape(x, y, 0, 0, Constants.WatermarkName);

        var textBoxShape = page.Shapes.GetShape(shapeId);

        // The option's rotation angle is negated before it is stored.
        textBoxShape.XForm.Angle.Value = options.RotationAngle * -1;
        textBoxShape.XForm.Width.Value = options.Width / 96d;
        textBoxShape.XForm.Height.Value = options.Height / 96d;

        textBoxShape.Text.Value.Clear();
        textBoxShape.Text.Value.Add(new Txt(options.Text));

        // A single character-format row with IX 0 is added, and all the font settings below go
        // into it.
        textBoxShape.Chars.Add(new Char());
        textBoxShape.Chars[0].IX = 0;

        const String colorInHexString = "#";
        // "X" + 2 is the format "X2", which gives two uppercase hex digits per channel, so R 255,
        // G 0, B 128 yields #FF0080.
        var color = colorInHexString +
                    options.Color.R.ToString("X" + 2) +
                    options.Color.G.ToString("X" + 2) +
                    options.Color.B.ToString("X" + 2);

        textBoxShape.Chars[0].Color.Value = color;
        textBoxShape.Chars[0].FontName.Value = watermarkFont.FamilyName;
        // Font size is converted from points to inches by dividing by 72.
        textBoxShape.Chars[0].Size.Value = watermarkFont.Size / 72;
        var style = GetStyle(watermarkFont);
        textBoxShape.Chars[0].Style.Value = style;

        // Transparency is passed through unchanged as the character colour transparency.
        textBoxShape.Chars[0].ColorTrans.Value = options.Transparency;

        AddBackground(textBoxShape, options);
    }

    /// <summary>
    /// The shape is moved backward in the page's stacking order only when Background is set.
    /// </summary>
    private static void AddBackground(Shape shape, WatermarkOptions options)
    {
        if (options.Background)
        {
            shape.SendBackward();
        }
    }
    /// <summary>
    /// Starts from Undefined and ORs in one flag per set property, so a bold italic font gives
    /// Italic | Bold.
    /// </summary>
    private static StyleValue GetStyle(Font font)
    {
        var style = StyleValue.Undefined;
        if (font.Italic)
        {
            style |= StyleValue.Italic;
        }
        if (font.Bold)
        {
            style |= StyleValue.Bold;
        }
        if (font.Underline)
        {
            style |= StyleValue.Underline;
        }

        return style;
    }

    private static void AddWatermarkInCenter(Page page, WatermarkTextOptions options)
    {
        var watermarkFont = GetWatermarkFont(options);

        // The page size in inches is turned into points (times 72), and a font size is fitted so
        // the text fills that area.
        double squareFont = TextImageHelper.FitFontSize(new System.Drawing.SizeF((float)page.PageSheet.PageProps.PageWidth.Value * 72,
                (float)(page.PageSheet.PageProps.PageHeight.Value * 72)), new[] { options.Text }, watermarkFont);

        // The angle is that of the page diagonal. Converting to degrees and back leaves
        // angleRadians equal to Atan2(height, width), which is 45 degrees on a square page.
        var angle = Math.Atan2(page.PageSheet.PageProps.PageHeight.Value, page.PageSheet.PageProps.PageWidth.Value) *
                    180 / Math.PI;
        var angleRadians = Math.PI * angle / 180;

        var squareWatermarkFont = watermarkFont.WithSize((float)squareFont);
        var measuredSize = TextImageHelper.MeasureText(options.Text, squareWatermarkFont);

        // These project the text's height and width onto both axes to get the bounding size of the
        // rotated box.
        var offsetX = measuredSize.Height * Math.Sin(angleRadians);
        var offsetY = measuredSize.Height * Math.Cos(angleRadians);

        var widthX = measuredSize.Width * Math.Cos(angleRadians);
        var widthY = measuredSize.Width * Math.Sin(angleRadians);

        var squareWidth = (widthX + offsetX) / 72;
        var squareHeight = (widthY + offsetY) / 72;

        // Worked example on a 10 by 10 inch page with text measured at 400 by 50 points: the
        // offsets are 35.36 and the widths 282.84, so squareWidth and squareHeight are 4.42
        // inches. That gives x = 2.79 + 0.49 = 3.28 and y = 2.79 - 0.25 = 2.54.
        var x = (page.PageSheet.PageProps.PageWidth.Value - squareWidth) / 2 + offsetX /72;
        var y = (page.PageSheet.PageProps.PageHeight.Value - squareHeight) / 2 - offsetY / 2 /72;

        var shapeId = page.AddShape(x, y, 0, 0, Constants.WatermarkName);

        var textBoxShape = page.Shapes.GetShape(shapeId);
        textBoxShape.SetAngle(angleRadians);

        // The box is Margin points larger than the measured text in each direction before it is
        // converted to inches.
        textBoxShape.XForm.Width.Value = (measuredSize.Width + Margin) / 72;
        textBoxShape.XForm.Height.Value = (measuredSize.Height + Margin) / 72d;

        textBoxShape.Text.Value.Clear();
        textBoxShape.Text.Value.Add(new Txt(options.Text));

        textBoxShape.Chars.Add(new Char());
        textBoxShape.Chars[0].IX = 0;

        const String colorInHexString = "#";
        var color = colorInHexString +
                    options.Color.R.ToString("X" + 2) +
                    options.Color.G.ToString("X" + 2) +
                    options.Color.B.ToString("X" + 2);

        textBoxShape.Chars[0].Color.Value = color;
        textBoxShape.Chars[0].FontName.Value = options.WatermarkFont.FamilyName;
        // Unlike the positioned variant, the size written here is the fitted size rather than the
        // font's own size.
        textBoxShape.Chars[0].Size.Value = squareFont / 72;
        var style = GetStyle(watermarkFont);
        textBoxShape.Chars[0].Style.Value = style;

        textBoxShape.Chars[0].ColorTrans.Value = options.Transparency;

        AddBackground(textBoxShape, options);
    }

    private static IDocument AddWatermark(DiagramDocument2 document, WatermarkImageOptions options)
    {
        // With AutoAlign, each page gets a centred image that may be resized. Otherwise one
        // opacity-adjusted image is placed at the same position on every page.
        if (options.AutoAlign)
        {
            return AddWatermarkInCenter(document, options);
        }
        else
        {
            var width = options.Width / 96d;
            var height = options.Height / 96d;

            // Opacity is applied once, and the resulting bytes are shared by every page.
            using (var imageStream = new MemoryStream(TextImageHelper.ApplyOpacity(options.Image, (float)options.Transparency)))
            {
                foreach (Page page in document.GetDocument().Pages)
                {
                    var x = options.Left / 96d;
                    var y = (page.PageSheet.PageProps.PageHeight.Value - options.Top / 96d) - options.Height / 96d;

                    // Rewinding before each AddShape lets every page read the image from its first
                    // byte, since one stream serves all pages.
                    imageStream.Position = 0;
                    var shapeId = page.AddShape(x, y, width, height, imageStream);
                    var imageShape = page.Shapes.GetShape(shapeId);
                    imageShape.SetAngle(options.RotationAngle * -1);
                    AddBackground(imageShape, options);
                }
            }
        }

        return document;
    }

    /// <summary>
    /// Each page recomputes the opacity-adjusted image and may shrink it to fit along the diagonal.
    /// It is then placed with the same centring arithmetic as the text watermark.
    /// </summary>
    private static IDocument AddWatermarkInCenter(DiagramDocument2 document, WatermarkImageOptions options)
    {
        foreach (Page page in document.GetDocument().Pages)
        {
            var size = new System.Drawing.SizeF((float)page.PageSheet.PageProps.PageWidth.Value * 72, (float)(page.PageSheet.PageProps.PageHeight.Value * 72));
            var image = TextImageHelper.ApplyOpacity(options.Image, (float)options.Transparency);

            var angle = Math.Atan2(page.PageSheet.PageProps.PageHeight.Value, page.PageSheet.PageProps.PageWidth.Value) *
                        180 / Math.PI;
            var angleRadians = Math.PI * angle / 180;

            var imageSize = TextImageHelper.GetImageSize(image);
            var imageLandscapeView = imageSize.Width / imageSize.Height;
            // Example: a 10 by 10 inch page is 720 by 720 points, so pageSize is about 1018.2. At
            // 45 degrees, an image 100 high leaves diagonal = 1018.2 - 100 - 100 = 818.2, so a
            // 1000-wide image is resized to 818 wide.
            var pageSize = Math.Sqrt(size.Width * size.Width + size.Height * size.Height);
            var diagonal = pageSize - imageSize.Height / 2 / Math.Tan(angleRadians) * 2 - 100;
            if (imageSize.Width > diagonal)
            {
                // The new height divides the limit by imageLandscapeView to keep the
                // width-to-height ratio, and the size is then re-measured from the resized bytes.
                image = Resize(image, (int)diagonal, (int)(diagonal / imageLandscapeView));
                imageSize = TextImageHelper.GetImageSize(image);
            }

            var offsetX = imageSize.Height * Math.Sin(angleRadians);
            var offsetY = imageSize.Height * Math.Cos(angleRadians);

            var widthX = imageSize.Width * Math.Cos(angleRadians);
            var widthY = imageSize.Width * Math.Sin(angleRadians);

            var squareWidth = (widthX + offsetX) / 72;
            var squareHeight = (widthY + offsetY) / 72;

            var x = (page.PageSheet.PageProps.PageWidth.Value - squareWidth) / 2 + offsetX / 72;
            var y = (page.PageSheet.PageProps.PageHeight.Value - squareHeight) / 2 - offsetY / 2 / 72;

            using (var imageStream = new MemoryStream(image))
            {
                // Image dimensions are treated as points and divided by 72 to give the shape size
                // in inches.
                var shapeId = page.AddShape(x, y, (double)imageSize.Width / 72, (double)imageSize.Height / 72, imageStream);

                var textBoxShape = page.Shapes.GetShape(shapeId);
                textBoxShape.SetAngle(angleRadians);
                AddBackground(textBoxShape, options);
            }
        }

        return document;
    }

    /// <summary>
    /// Loads the bytes as an image, resizes it with high-quality resampling, and returns the saved
    /// result as a new array. The double sizes are truncated to int.
    /// </summary>
    private static byte[] Resize(byte[] image, double width, double height)
    {
        using (var imageStream = new MemoryStream(image))
        {
            using (var aspImage = DocumentLoader2.LoadImage(imageStream))
            {
                aspImage.Resize((int)width, (int)height, SelneNo.ResizeType.HighQualityResample);

                using (var resultStream = new MemoryStream())
                {
                    aspImage.Save(resultStream);
                    return StreamUtilities.ToByteArray(resultStream);
                }
            }
        }
    }
    #endregion
}
