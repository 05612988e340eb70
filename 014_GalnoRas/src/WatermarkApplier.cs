/*
 * Adds a text or an image watermark to every slide of a presentation document, changing it in
 * place. ApplyWatermark is the entry point: it leaves other documents and options untouched, and
 * it prefers text options over image options. A watermark is either placed at the options' Left,
 * Top, Width, Height and RotationAngle or, with AutoAlign, centred and tilted along the slide
 * diagonal. The Background flag moves the shape to the back.
 */
using System;
using System.Drawing;
using System.Threading;
using Aspose.Slides;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WatermarkApplier : ConversionHandler, IDocumentProcessor, ConversionStep
{
    private static IDocument PlaceTextWatermark(ProtectedPresentationLoader presentation,
        WatermarkTextOptions watermarkOptions)
    {
        foreach (var slideWithWatermark in presentation.GetDocument().Slides)
        {
            // AutoAlign comes from the options, so every slide in one call takes the same branch.
            if (watermarkOptions.AutoAlign)
            {
                AlignPresentationWatermark(slideWithWatermark, presentation.GetDocument().SlideSize, watermarkOptions);
            }
            else
            {
                PlaceTextWatermark(slideWithWatermark, watermarkOptions);
            }
        }

        return presentation;
    }

    private static void PlaceTextWatermark(ISlide slide, WatermarkTextOptions watermarkOptions)
    {
        var watermarkFont = GetWatermarkFont(watermarkOptions);

        // The option values are doubles and are narrowed to float for the shape API.
        var watermarkShape = slide.Shapes.AddAutoShape(ShapeType.Rectangle, (float)watermarkOptions.Left, (float)watermarkOptions.Top, (float)watermarkOptions.Width, (float)watermarkOptions.Height);

        // Removing fill and outline leaves only the text visible.
        watermarkShape.FillFormat.FillType = FillType.NoFill;
        watermarkShape.LineFormat.FillFormat.FillType = FillType.NoFill;
        watermarkShape.Rotation = (float)watermarkOptions.RotationAngle;

        // Reordering happens after the shape is added, because a newly added shape sits on top.
        ConfigureShapeBackgroundOption(slide, watermarkShape, watermarkOptions);

        var watermarkShapeTextFrame = watermarkShape.TextFrame;
        watermarkShapeTextFrame.Text = watermarkOptions.Text;

        // Assigning Text just above provides the first paragraph and portion, which receive the
        // font and colour.
        var portion = watermarkShapeTextFrame.Paragraphs[0].Portions[0];
        ConfigurePortionTextOptions(portion, watermarkFont);
        portion.PortionFormat.FillFormat.FillType = FillType.Solid;
        // Alpha is (1 - Transparency) * 255, rounded: 0.25 gives 191, 0 gives 255 (opaque) and 1
        // gives 0. Values that push alpha outside 0–255 make Color.FromArgb throw
        // ArgumentException.
        portion.PortionFormat.FillFormat.SolidFillColor.Color =
            Color.FromArgb((int)Math.Round((1 - watermarkOptions.Transparency) * 255),
                watermarkOptions.Color);
    }

    private static void ConfigurePortionTextOptions(IPortion portion, GalnoRas.Conversion.Options.Convert.Font font)
    {
        // Only the Latin font slot is set from the family name. Bold, italic and underline map
        // from booleans, with underline becoming a single line.
        portion.PortionFormat.LatinFont = new FontData(font.FamilyName);
        portion.PortionFormat.FontHeight = font.Size;
        portion.PortionFormat.FontBold = font.Bold ? NullableBool.True : NullableBool.False;
        portion.PortionFormat.FontItalic = font.Italic ? NullableBool.True : NullableBool.False;
        portion.PortionFormat.FontUnderline = font.Underline ? TextUnderlineType.Single : TextUnderlineType.None;
    }

    private static void ConfigureShapeBackgroundOption(ISlide slide, IAutoShape watermarkShape, WatermarkOptions watermarkOptions)
    {
        if (watermarkOptions.Background)
        {
            // Index 0 is the back of the z-order, so the slide's other shapes draw over the
            // watermark.
            slide.Shapes.Reorder(0, watermarkShape);
        }
    }

    /// <summary>
    /// Applies the same rule as the auto-shape overload, for the picture frames used by image
    /// watermarks.
    /// </summary>
    private static void ConfigureShapeBackgroundOption(ISlide slide, IPictureFrame watermarkShape, WatermarkImageOptions watermarkOptions)
    {
        if (watermarkOptions.Background)
        {
            slide.Shapes.Reorder(0, watermarkShape);
        }
    }

    private static void AlignPresentationWatermark(ISlide slide, ISlideSize presentationSlideSize, WatermarkTextOptions watermarkOptions)
    {
        var presentationSize = presentationSlideSize.Size;
        // The font size is fitted to the slide size first, and the text is then measured at that
        // size to size the box.
        var fontSizeOnFit = TextImageHelper.FitFontSize(presentationSize, new[] { watermarkOptions.Text }, GetWatermarkFont(watermarkOptions));
        // The diagonal angle is in degrees: a 720 by 540 slide gives atan2(540, 720), about 36.87,
        // and the shape is rotated by -36.87.
        var diagonalAngle = Math.Atan2(presentationSize.Height, presentationSize.Width) * (180 / Math.PI);
        var watermarkFont = GetWatermarkFont(watermarkOptions).WithSize(fontSizeOnFit);
        var textSize = TextImageHelper.MeasureText(watermarkOptions.Text, watermarkFont);
        // Centres the measured text: 400 by 60 text on a 720 by 540 slide gives x 160 and y 240.
        // The box is then made 20 units wider than the text.
        var xCoordinate = (presentationSize.Width - textSize.Width) / 2;
        var yCoordinate = (presentationSize.Height - textSize.Height) / 2;

        var watermarkShape = slide.Shapes.AddAutoShape(ShapeType.Rectangle, xCoordinate, yCoordinate, textSize.Width + 20, textSize.Height);

        watermarkShape.FillFormat.FillType = FillType.NoFill;
        watermarkShape.LineFormat.FillFormat.FillType = FillType.NoFill;
        watermarkShape.Rotation = (float)(diagonalAngle * -1);

        ConfigureShapeBackgroundOption(slide, watermarkShape, watermarkOptions);

        var watermarkShapeTextFrame = watermarkShape.TextFrame;
        watermarkShapeTextFrame.Text = watermarkOptions.Text;

        var portion = watermarkShapeTextFrame.Paragraphs[0].Portions[0];
        ConfigurePortionTextOptions(portion, watermarkFont);
        portion.PortionFormat.FillFormat.FillType = FillType.Solid;
        portion.PortionFormat.FillFormat.SolidFillColor.Color =
            Color.FromArgb((int)Math.Round((1 - watermarkOptions.Transparency) * 255),
                watermarkOptions.Color);
    }

    /// <summary>
    /// Opacity is applied once and the picture is added to the presentation's image collection
    /// once. Every slide's frame then refers to that shared picture.
    /// </summary>
    private static IDocument PlaceImageWatermark(ProtectedPresentationLoader presentation,
        WatermarkImageOptions watermarkOptions)
    {
        var watermarkImage = watermarkOptions.Image;
        // ApplyOpacity is given the Transparency value directly, as a float.
        watermarkImage = TextImageHelper.ApplyOpacity(watermarkImage, (float)watermarkOptions.Transparency);

        var imagePresentationPicture = presentation.GetDocument().Images.AddImage(watermarkImage);
        foreach (var slideWithWatermark in presentation.GetDocument().Slides)
        {
            if (watermarkOptions.AutoAlign)
            {
                var watermarkShape = AlignPresentationWatermarkImage(slideWithWatermark, imagePresentationPicture);
                ConfigureShapeBackgroundOption(slideWithWatermark, watermarkShape, watermarkOptions);
            }
            else
            {
                var watermarkShape = slideWithWatermark.Shapes.AddPictureFrame(ShapeType.Rectangle, (float)watermarkOptions.Left, (float)watermarkOptions.Top, (float)watermarkOptions.Width, (float)watermarkOptions.Height, imagePresentationPicture);
                watermarkShape.Rotation = (float)watermarkOptions.RotationAngle;
                ConfigureShapeBackgroundOption(slideWithWatermark, watermarkShape, watermarkOptions);
            }
        }

        return presentation;
    }

    private static IPictureFrame AlignPresentationWatermarkImage(ISlide slide, IPPImage image)
    {
        var presentationSize = slide.Presentation.SlideSize.Size;
        double resizedWidth;
        double resizedHeight;
        float xCoordinate;
        float yCoordinate;
        // The tilt is computed in degrees for the rotation and converted back to radians for
        // Math.Tan.
        var presentationTilt = Math.Atan2(presentationSize.Height, presentationSize.Width) * (180 / Math.PI);
        var presentationTiltInRadians = Math.PI * presentationTilt / 180;
        var actualImageSize = new SizeF(image.Width, image.Height);
        var imageAspectRatio = actualImageSize.Width / actualImageSize.Height;
        // The width limit is the diagonal length minus height / tan(tilt). On a 720 by 540 slide
        // the diagonal is 900 and tan is 0.75. A 400 by 300 image gives 900 - 400 = 500 and a
        // height limit of 375, so it keeps its size. An 800 by 600 image gives limits of 100 by 75
        // and is shrunk to that.
        var fitWidthCondition = Math.Sqrt(presentationSize.Width * presentationSize.Width + presentationSize.Height * presentationSize.Height) - actualImageSize.Height / 2 / Math.Tan(presentationTiltInRadians) * 2;
        var fitHeightCondition = fitWidthCondition / imageAspectRatio;

        if (actualImageSize.Width > fitWidthCondition || actualImageSize.Height > fitHeightCondition)
        {
            resizedWidth = fitWidthCondition;
            resizedHeight = fitHeightCondition;
        }
        else
        {
            resizedWidth = actualImageSize.Width;
            resizedHeight = actualImageSize.Height;
        }

        // The frame is centred: 400 by 300 on 720 by 540 gives x 160 and y 120.
        xCoordinate = (float)(presentationSize.Width - resizedWidth) / 2;
        yCoordinate = (float)(presentationSize.Height - resizedHeight) / 2;
        var watermarkShape = slide.Shapes.AddPictureFrame(ShapeType.Rectangle, xCoordinate, yCoordinate,
            (float)resizedWidth, (float)resizedHeight, image);
        watermarkShape.FillFormat.FillType = FillType.NoFill;
        watermarkShape.LineFormat.FillFormat.FillType = FillType.NoFill;
        watermarkShape.Rotation = (float)(presentationTilt * -1);

        return watermarkShape;
    }

    private static GalnoRas.Conversion.Options.Convert.Font GetWatermarkFont(WatermarkTextOptions watermarkOptions)
    {
        // A missing font falls back to Font.CreateDefault().
        return watermarkOptions.WatermarkFont ?? GalnoRas.Conversion.Options.Convert.Font.CreateDefault();
    }

    public IDocument ApplyWatermark(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        var presentation = document as ProtectedPresentationLoader;
        var watermarkedConvertOptions = options as IWatermarkedConvertOptions;

        // Anything that is not a ProtectedPresentationLoader, or options without watermark
        // support, is returned unchanged.
        if (presentation == null || watermarkedConvertOptions == null)
        {
            return document;
        }

        var watermarkOptions = watermarkedConvertOptions.Watermark as WatermarkTextOptions;

        // Text options win; image options are checked only when Watermark is not
        // WatermarkTextOptions.
        if (watermarkOptions != null)
        {
            return PlaceTextWatermark(presentation, watermarkOptions);
        }

        var imageWatermarkOptions = watermarkedConvertOptions.Watermark as WatermarkImageOptions;

        if (imageWatermarkOptions != null)
        {
            return PlaceImageWatermark(presentation, imageWatermarkOptions);
        }

        // A watermark of neither type leaves the document as it was.
        return document;
    }
}
