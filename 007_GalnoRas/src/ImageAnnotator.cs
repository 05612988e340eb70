/*
 * Draws annotations onto raster images and returns the result as a new stream, encoded in the
 * format the SourceInfo owner names. AddAnnotations loads the input. If the main loader rejects
 * the input, or the image is DjVu, it is turned into PDF and handed to PdfAnnotationProcessor.
 * DICOM is reopened as DicomImage, and WMF is rasterized and loaded again. SaveImage then passes
 * each AnnotationInfo through two type switches to a painter that draws onto the image in place,
 * and encodes the image with options from GetOptions. The Export and Remove methods all throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using SelneNo;
using SelneNo.ImageOptions;
using SelneNo.FileFormats.Bmp;
using SelneNo.FileFormats.Dicom;
using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using Brush = SelneNo.Brush;
using Brushes = SelneNo.Brushes;
using Color = SelneNo.Color;
using ColorTranslator = SelneNo.ColorTranslator;
using Font = SelneNo.Font;
using Graphics = SelneNo.Graphics;
using GraphicsPath = SelneNo.GraphicsPath;
using Pen = SelneNo.Pen;
using PointF = SelneNo.PointF;
using Rectangle = SelneNo.Rectangle;
using RectangleF = SelneNo.RectangleF;
using SizeF = System.Drawing.SizeF;
using SolidBrush = SelneNo.Brushes.SolidBrush;
using StringAlignment = SelneNo.StringAlignment;
using StringFormat = SelneNo.StringFormat;
using StringFormatFlags = SelneNo.StringFormatFlags;
using DicomImage = SelneNo.FileFormats.Dicom.DicomImage;
using Image = SelneNo.Image;
using ImageOptionsBase = SelneNo.ImageOptionsBase;
using SelneNo.Shapes;
using System.Reflection;
using System.Globalization;
using SelneNo.FileFormats.Tiff.Enums;
using GalnoRas.Annotation.Exception;


/// <summary>
/// Image annotation processor
/// </summary>
internal sealed class ImageAnnotator : IAnnotationRenderer
{
    /// <summary>
    /// Source of the text for every exception this class throws; each constructor creates a
    /// LocalizedResources.
    /// </summary>
    private readonly IStringFormatter _localization;
    /// <summary>
    /// Culture handed to FormatText for those messages. It stays en-US unless the culture-taking
    /// constructor replaces it; SvgPathParse reads numbers with its own en-US culture, not this
    /// field.
    /// </summary>
    private readonly CultureInfo _culture = new CultureInfo("en-US");
    /// <summary>
    /// Initializes a new instance of the ImageAnnotator class.
    /// </summary>
    /// <param name="localizator">
    /// Culture used for localized messages.
    /// </param>
    public ImageAnnotator(CultureInfo localizator)
    {
        // Replaces the en-US default; only exception messages use it, not drawing or number
        // parsing.
        _culture = localizator;
        _localization = new LocalizedResources();
    }

    /// <summary>
    /// Initializes a new instance of the ImageAnnotator class.
    /// </summary>
    public ImageAnnotator()
    {
        _localization = new LocalizedResources();
    }

    ///<summary>
    /// Return rendered docunemt instance.
    ///</summary>
    ///<param name="inputFileStream">Stream that represents the input file to render.
    /// The only one image must be contained in the input file.
    ///</param>
    ///<param name="annotations">
    /// List of annotation to render.
    ///</param>
    ///<param name="sourceInfo">
    /// Information about the output format.
    ///</param>
    ///<returns>
    /// Stream with rendered input file.
    ///</returns>
    public Stream AddAnnotations(Stream inputFileStream, List<AnnotationInfo> annotations, SourceInfo sourceInfo)
    {
        Image image = null;
        try
        {
            // Rewinds first so a stream that was already read still loads from its first byte;
            // every later reload rewinds again for the same reason.
            inputFileStream.Seek(0, SeekOrigin.Begin);
            try
            {
                // Any failure here, whatever its cause, sends the stream to the ZenviNor loader
                // below instead of failing at once.
                image = Image.Load(inputFileStream);
            }
            catch
            {
                // The failed load may have moved the position, so it is reset before the second
                // loader reads the stream.
                inputFileStream.Seek(0, SeekOrigin.Begin);
                using (ZenviNor.Image eldeTix = ZenviNor.Image.Load(inputFileStream))
                {
                    ZenviNor.ImageOptions.CadRasterizationOptions rasterizationOptions =
                            new ZenviNor.ImageOptions.CadRasterizationOptions();
                    ZenviNor.ImageOptions.PdfOptions pdfOptions = new ZenviNor.ImageOptions.PdfOptions();
                    // The rasterization page takes the loaded image's own Width and Height.
                    rasterizationOptions.PageWidth = eldeTix.Width;
                    rasterizationOptions.PageHeight = eldeTix.Height;
                    pdfOptions.VectorRasterizationOptions = rasterizationOptions;
                    // The PDF is written to memory and passed, with the whole annotation list, to
                    // PdfAnnotationProcessor. Its result is returned as is, and the SourceInfo
                    // output format plays no part. Errors here reach the outer catch below.
                    Stream stream = new MemoryStream();
                    eldeTix.Save(stream, pdfOptions);
                    PdfAnnotationProcessor pdfAnnotator = new PdfAnnotationProcessor();
                    return pdfAnnotator.AddAnnotations(stream, annotations);
                }
            }

            // Formats are told apart by the runtime class's simple name, so a class with any other
            // name falls through to the general path.
            if (image.GetType().Name.Equals("DjvuImage"))
            {
                // The loaded image is released because the converter is given the original input
                // stream, and its output replaces the image entirely.
                image.Dispose();
                IStreamTransformer formatOptionsProcessor;
                Stream stream;
                try
                {
                    formatOptionsProcessor = new DjvuImageConverter();
                    stream = formatOptionsProcessor.Transform(inputFileStream);
                }
                catch (System.Exception exception)
                {
                    // A conversion failure becomes a ConvertFileException. Because this sits
                    // inside the outer try, the outer catch wraps it again in a
                    // CorruptedOrDamagedFileException.
                    AnnotationLogger.Error("Cannot open image file.");
                    throw new ConvertFileException(_localization.FormatText("CANNOT.OPEN.IMAGE", _culture), exception);
                }

                PdfAnnotationProcessor pdfAnnotator = new PdfAnnotationProcessor();
                return pdfAnnotator.AddAnnotations(stream, annotations);
            }

            if (image.GetType().Name.Equals("DicomImage"))
            {
                // The first load is dropped, and DICOM is read afresh through the DicomImage
                // constructor from the stream start, then annotated and saved in the owner's
                // format. The using block releases it after SaveImage has written its separate
                // memory stream.
                image.Dispose();
                inputFileStream.Seek(0, SeekOrigin.Begin);
                using (DicomImage dicomImage = new DicomImage(inputFileStream))
                {
                    return SaveImage(dicomImage, annotations, sourceInfo.GetOwner());
                }
            }

            // WMF is rasterized at its own width and height into the target format. It is then
            // loaded back, and that raster image continues to the general path below.
            if (image.GetType().Name.Equals("WmfImage"))
            {
                Stream inputStream = new MemoryStream();
                // GetOptions builds new options on each call, so setting
                // VectorRasterizationOptions here touches no other caller's object.
                ImageOptionsBase optionsBmp = GetOptions(sourceInfo.GetOwner());
                WmfRasterizationOptions rasterizationOptions = new WmfRasterizationOptions
                {
                    PageWidth = image.Width, PageHeight = image.Height
                };
                optionsBmp.VectorRasterizationOptions = rasterizationOptions;
                image.Save(inputStream, optionsBmp);
                // Rewinds the written stream so Image.Load reads it from the start.
                inputStream.Seek(0, SeekOrigin.Begin);
                image.Dispose();
                image = Image.Load(inputStream);
            }
        }
        catch (System.Exception exception)
        {
            // Every exception raised while loading or converting leaves as a
            // CorruptedOrDamagedFileException with the cause as inner exception. That includes the
            // ConvertFileException above, failures inside both PDF branches and the
            // AnnotatorException from the DICOM save.
            AnnotationLogger.Error("Cannot open image file.");
            throw new CorruptedOrDamagedFileException(_localization.FormatText("CANNOT.OPEN.IMAGE", _culture), exception);
        }

        // Drawing runs outside the loading try, so its errors surface only as SaveImage's
        // AnnotatorException. The using disposes the loaded or re-rasterized image once the output
        // stream is written.
        using (image)
        {
            return SaveImage(image, annotations, sourceInfo.GetOwner());
        }
    }

    ///<summary>
    /// Return rendered docunemt instance.
    ///</summary>
    ///<param name="inputFileStream">Stream that represents the input file to render.
    /// The only one image must be contained in the input file.
    ///</param>
    ///<param name="annotations">
    /// The list of annotation to render.
    ///</param>
    ///<returns>
    /// Stream with rendered input file.
    ///</returns>
    public Stream AddAnnotations(Stream inputFileStream, List<AnnotationInfo> annotations)
    {
        // A default SourceInfo supplies the owner format; any format GetOptions does not map is
        // saved as BMP.
        return AddAnnotations(inputFileStream, annotations, new SourceInfo());
    }

    /// <summary>
    /// Draws the annotations in list order onto the image itself, so later ones paint over earlier
    /// ones. It then encodes into a new memory stream, rewound to position 0 so the caller can read
    /// it at once. An empty list re-encodes the image unchanged. Any failure is logged with its
    /// message and rethrown as AnnotatorException, with the cause kept as inner exception.
    /// </summary>
    private Stream SaveImage(Image image, List<AnnotationInfo> annotations, DocumentFormat format)
    {
        try
        {
            AnnotationLogger.Debug("Add annotations");
            foreach (AnnotationInfo annotation in annotations)
            {
                AddAnnotations(annotation, image);
            }

            ImageOptionsBase contentType = GetOptions(format);
            Stream rasterStream = new MemoryStream();
            image.Save(rasterStream, contentType);
            rasterStream.Seek(0, SeekOrigin.Begin);
            return rasterStream;
        }
        catch (System.Exception exception)
        {
            AnnotationLogger.Error("Cannot add annotations to the image." + exception.Message);
            throw new AnnotatorException(_localization.FormatText("CANNOT.ADD.ANNOTATIONS.TO.IMAGE", _culture), exception);
        }
    }

    /// <summary>
    /// Maps the output format to new encoder options. Jpg and Jpeg both give JPEG, Tiff and Tif
    /// both give TIFF with TiffExpectedFormat.Default, and any other format falls back to BMP. The
    /// dictionary and every options object are built fresh on each call, so callers may change the
    /// returned object freely.
    /// </summary>
    private ImageOptionsBase GetOptions(DocumentFormat format)
    {
        ImageOptionsBase defaultOptions = new BmpOptions();
        Dictionary<DocumentFormat, ImageOptionsBase> contentTypes = new Dictionary<DocumentFormat, ImageOptionsBase>
        {
            {DocumentFormat.Bmp, new BmpOptions()},
            {DocumentFormat.Png, new PngOptions()},
            {DocumentFormat.Jpg, new JpegOptions()},
            {DocumentFormat.Jpeg, new JpegOptions()},
            {DocumentFormat.Tiff, new TiffOptions(TiffExpectedFormat.Default)},
            {DocumentFormat.Tif, new TiffOptions(TiffExpectedFormat.Default)},
            {DocumentFormat.Gif, new GifOptions()},
        };
        if (contentTypes.ContainsKey(format))
        {
            defaultOptions = contentTypes[format];
        }

        return defaultOptions;
    }

    /// <summary>
    /// First dispatch stage: the four text-markup types and Area are drawn here. Text and
    /// TextRedaction share the highlight painter, which switches to black for redaction. Every
    /// other type goes on to AddAnnotation.
    /// </summary>
    private void AddAnnotations(AnnotationInfo annotation, Image image)
    {
        switch (annotation.Type)
        {
            case AnnotationType.Text:
            case AnnotationType.TextRedaction:
                AddTextHighlightToAnnotations(image, annotation);
                break;
            case AnnotationType.TextUnderline:
                AddTextUnderlineToAnnotations(image, annotation);
                break;
            case AnnotationType.TextStrikeout:
                AddTextStrikeoutToAnnotations(image, annotation);
                break;
            case AnnotationType.Area:
                AddAreaHighlightAnnotations(image, annotation);
                break;
            default:
                AddAnnotation(annotation, image);
                return;
        }
    }

    /// <summary>
    /// Second dispatch stage for shape and text-field types. An unmatched type is only logged as a
    /// warning and skipped, so one unknown annotation does not stop the rest of the list.
    /// </summary>
    private void AddAnnotation(AnnotationInfo annotation, Image image)
    {
        switch (annotation.Type)
        {
            case AnnotationType.Arrow:
                AddArrowAnnotation(image, annotation);
                break;
            case AnnotationType.Distance:
                AddDistanceDecoration(image, annotation);
                break;
            case AnnotationType.TextField:
                AddTextFieldAnnotation(image, annotation);
                break;
            case AnnotationType.ResourcesRedaction:
                AddRedaction(image, annotation);
                break;
            case AnnotationType.Point:
                AddPointAnnotation(image, annotation);
                break;
            case AnnotationType.Polyline:
                AddPolyLineAnnotation(image, annotation);
                break;
            case AnnotationType.Watermark:
                AddWatermarkAnnotation(image, annotation);
                break;
            default:
                AnnotationLogger.Warn("Unsupported annotation.");
                return;
        }
    }

    /// <summary>
    /// Draws a measuring line from the box's top-left corner B to its bottom-right corner A. Each
    /// end gets an arrowhead and a short cross tick, and when Text is set the text is laid along
    /// the middle of the line. Width and Height act as a signed offset from B to A.
    /// </summary>
    private void AddDistanceDecoration(Image image, AnnotationInfo annotation)
    {
        // Colour order: BackgroundColor as an ARGB value, else FontColor when it is not 0, else
        // YellowGreen. The pen takes PenColor through ToPenColor when set, otherwise that same
        // colour.
        var fontColor = annotation.BackgroundColor != null ? Color.FromArgb(annotation.BackgroundColor.Value) :  annotation.FontColor != 0 ? Color.FromArgb(annotation.FontColor) : Color.YellowGreen;

        var penColor = annotation.PenColor != null ? ToPenColor(annotation.PenColor) : fontColor;

        RectangleF rect = new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width,
            annotation.Box.Height);

        // Font size defaults to 12, and a family the constructor rejects falls back to Arial. This
        // System.Drawing font is only used to measure the text and to supply its name.
        float fontSize = annotation.FontSize != null ? (float) annotation.FontSize : 12;
        System.Drawing.Font usingFont;

        try
        {
            usingFont = new System.Drawing.Font(annotation.FontFamily, fontSize);
        }
        catch(System.Exception e)
        {
            usingFont = new System.Drawing.Font("Arial", fontSize);
        }
        
        // Atan gives the line's direction only within 180 degrees, so the sign of the width picks
        // which barb offsets point back along the line. Example: width 100 and height 100 give
        // angle 45. With 135 the barbs at A lie at 180 and -90 degrees, (A.X-10, A.Y) and (A.X,
        // A.Y-10), and those at B lie at 90 and 0 degrees.
        int angleFirstGrad = 45, angleSecondGrad = 135;

        if(rect.Width>0)
        {
            angleFirstGrad = 135;
            angleSecondGrad = 45;
        }

        PointF A = new PointF(rect.Right, rect.Bottom);
        PointF B = new PointF(rect.X, rect.Y);

        // Slope in screen coordinates, equal to Height/Width. When Width is 0 and Height is not,
        // the float division yields an infinity instead of throwing, and Atan turns it into plus
        // or minus 90 degrees.
        float tg = (rect.Y - A.Y) / (rect.X - A.X);
        float arc = (float)System.Math.Atan(tg);
        var angle = 180 * arc / (float)System.Math.PI;
        
        double alphaTheta1 = (System.Math.PI * (angleFirstGrad + angle)) / 180;
        double alphaTheta2 = (System.Math.PI * (-angleFirstGrad + angle)) / 180;
        double betaTheta1 = (System.Math.PI * (angleSecondGrad + angle)) / 180;
        double betaTheta2 = (System.Math.PI * (-angleSecondGrad + angle)) / 180;
        // Perpendicular to the line; it sets the cross ticks at both ends and the side on which
        // the text is laid.
        double alphaTheta3 = (System.Math.PI * (90 + angle)) / 180;

        PointF alphaTheta1Point1 = new PointF(A.X + 10 * (float)System.Math.Cos(alphaTheta1), A.Y + 10 * (float)System.Math.Sin(alphaTheta1));
        PointF alphaTheta2Point1 = new PointF(A.X + 10 * (float)System.Math.Cos(alphaTheta2), A.Y + 10 * (float)System.Math.Sin(alphaTheta2));
        // Each end gets a tick 30 pixels long across the line, running 20 pixels to one side of
        // the end point and 10 to the other.
        PointF alphaTheta3Point1 = new PointF(A.X - 20*(float)System.Math.Cos(alphaTheta3), A.Y - 20 * (float)System.Math.Sin(alphaTheta3));

        PointF alphaTheta3Point2 = new PointF(A.X + 10 * (float)System.Math.Cos(alphaTheta3), A.Y + 10 * (float)System.Math.Sin(alphaTheta3));


        PointF betaTheta1Point1 = new PointF(B.X + 10 * (float)System.Math.Cos(betaTheta1), B.Y + 10 * (float)System.Math.Sin(betaTheta1));
        PointF betaTheta2Point1 = new PointF(B.X + 10 * (float)System.Math.Cos(betaTheta2), B.Y + 10 * (float)System.Math.Sin(betaTheta2));
        PointF betaTheta3Point1 = new PointF(B.X - 20 * (float)System.Math.Cos(alphaTheta3), B.Y - 20 * (float)System.Math.Sin(alphaTheta3));
        PointF betaTheta3Point2 = new PointF(B.X + 10 * (float)System.Math.Cos(alphaTheta3), B.Y + 10 * (float)System.Math.Sin(alphaTheta3));


        Graphics graphics = new Graphics(image);
        
        // Opacity defaults to 0.5 when the annotation gives none, as in every painter here that
        // sets it.
        Pen pen = new Pen(new Brushes.SolidBrush(penColor)) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };

        graphics.DrawLine(pen, alphaTheta1Point1, A);
        graphics.DrawLine(pen, alphaTheta2Point1, A);
        graphics.DrawLine(pen, betaTheta1Point1, B);
        graphics.DrawLine(pen, betaTheta2Point1, B);

        graphics.DrawLine(pen, alphaTheta3Point1, A);
        graphics.DrawLine(pen, alphaTheta3Point2, A);
        graphics.DrawLine(pen, betaTheta3Point1, B);
        graphics.DrawLine(pen, betaTheta3Point2, B);

        // The main line, from B to A.
        graphics.DrawLine(pen, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);

        
        if(!string.IsNullOrEmpty(annotation.Text))
        {
            // The text is drawn in black on a bitmap with a white BackgroundColor, sized to the
            // measured whole-pixel width and height.
            SizeF textSize = GetTextSize(annotation.Text, usingFont);
            Image bitmap = new BmpImage((int) Math.Round(textSize.Width), (int) Math.Round(textSize.Height))
            {
                BackgroundColor = Color.White
            };
            Graphics graph = new Graphics(bitmap);
            graph.DrawString(annotation.Text, new Font(usingFont.Name, fontSize), new Brushes.SolidBrush(Color.Black), 0, 0);

            // CalculateDstPoints returns four corners with the text's top edge centred on the
            // line. The fourth corner is dropped, leaving the two corners on the line and the one
            // offset from the first, which DrawImage takes as its destination points.
            var pointsForTransform = CalculateDstPoints(A, B, textSize, alphaTheta3);
            pointsForTransform.RemoveAt(3);
           
            graphics.DrawImage(bitmap, pointsForTransform.ToArray());
        }
        usingFont.Dispose();
    }
    
    /// <summary>
    /// Draws a line from the box's top-left corner to its bottom-right corner B, with a two-barb
    /// head at B only, using the colour order, opacity default and angle logic of
    /// AddDistanceDecoration. Example: width 100 and height 0 give angle 0, so with 135 the barbs
    /// end near (B.X-7.07, B.Y+7.07) and (B.X-7.07, B.Y-7.07), pointing back toward the start.
    /// </summary>
    private void AddArrowAnnotation(Image image, AnnotationInfo annotation)
    {
        var fontColor = annotation.BackgroundColor != null ? Color.FromArgb(annotation.BackgroundColor.Value) :annotation.FontColor != 0 ? Color.FromArgb(annotation.FontColor) : Color.YellowGreen;
        
        var penColor = annotation.PenColor != null ? ToPenColor(annotation.PenColor) : fontColor;

        RectangleF rect = new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width,
            annotation.Box.Height);

        int angleFirstGrad = 45;

        if (rect.Width > 0)
        {
            angleFirstGrad = 135;
        }

        PointF B = new PointF(rect.Right, rect.Bottom);

        float tg = (rect.Y - B.Y) / (rect.X - B.X);
        float arc = (float)System.Math.Atan(tg);
        var angle = 180 * arc / (float)System.Math.PI;

        double alphaTheta1 = (System.Math.PI * (angleFirstGrad + angle)) / 180;
        double alphaTheta2 = (System.Math.PI * (-angleFirstGrad + angle)) / 180;
        PointF theta1Point1 = new PointF(B.X + 10 * (float)System.Math.Cos(alphaTheta1), B.Y + 10 * (float)System.Math.Sin(alphaTheta1));
  
        PointF theta2Point1 = new PointF(B.X + 10 * (float)System.Math.Cos(alphaTheta2), B.Y + 10 * (float)System.Math.Sin(alphaTheta2));

        Graphics graphics = new Graphics(image);
        Pen pen = new Pen(new Brushes.SolidBrush(penColor)) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };

        graphics.DrawLine(pen, theta1Point1, B);
        graphics.DrawLine(pen, theta2Point1, B);

        graphics.DrawLine(pen, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
    }

    /// <summary>
    /// Parses SvgPath into points and underlines the text run they outline, in black. The first
    /// point fixes the top-left, and the X values of points within 0.1 of its Y are summed into the
    /// width. The first point off that row sets the height. A later point below top plus height, or
    /// a last point off the row, draws a line at top plus height and resets both. Fewer than two
    /// points draw nothing, and an empty list throws on points[0].
    /// </summary>
    private void AddTextUnderlineToAnnotations(Image image, AnnotationInfo annotation)
    {
        List<System.Drawing.PointF> points = AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath);
        Graphics graphics = new Graphics(image);
        Pen pen = new Pen(new SolidBrush(Color.Black)) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };

        RectangleF currentRect = new RectangleF();

        currentRect.X = points[0].X;
        currentRect.Y = points[0].Y;

        float currentHeight = 0;
        float currentWidth = 0;
        for (int i = 1; i < points.Count; i++)
        {
            var height = points[i].Y - currentRect.Y;
            if (Math.Abs(height) < 0.1)
            {
                currentWidth += points[i].X;
            }
            else
            {
                // && binds tighter than ||, so the last point triggers a draw even while the
                // height is still 0. Example: (10,20), (50,20), (50,32), (10,32) give width 50 and
                // height 12, and the last point draws from (10,32) to (60,32). The anchor never
                // moves, so each line starts at the first point's X.
                if (points[i].Y > currentRect.Y + currentHeight &&
                    Math.Abs(currentHeight) > 0.001 || i == points.Count - 1)
                {
                    graphics.DrawLine(pen,
                        new PointF(currentRect.X, currentRect.Y + currentHeight),
                        new PointF(currentRect.X + currentWidth, currentRect.Y + currentHeight));
                    
                    currentWidth = 0;
                    currentHeight = 0;
                }
                else
                {
                    if (Math.Abs(currentHeight) < 0.001)
                    {
                        currentHeight = height;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the points exactly as the underline painter does, but draws each line at half the
    /// height, through the middle of the run, with a 1-pixel black pen. With the same example
    /// points the line runs from (10,26) to (60,26).
    /// </summary>
    private void AddTextStrikeoutToAnnotations(Image image, AnnotationInfo annotation)
    {
        List<System.Drawing.PointF> points = AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath);
        Graphics graphics = new Graphics(image);
        Pen pen = new Pen(new SolidBrush(Color.Black)) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };
        pen.Width = 1;
        RectangleF currentRect = new RectangleF();

        currentRect.X = points[0].X;
        currentRect.Y = points[0].Y;

        float currentHeight = 0;
        float currentWidth = 0;
        for (int i = 1; i < points.Count; i++)
        {
            var height = points[i].Y - currentRect.Y;
            if (Math.Abs(height) < 0.1)
            {
                currentWidth += points[i].X;
            }
            else
            {
                if (points[i].Y > currentRect.Y + currentHeight &&
                    Math.Abs(currentHeight) > 0.001 || i == points.Count - 1)
                {
                    graphics.DrawLine(pen,
                        new PointF(currentRect.X, currentRect.Y + currentHeight / 2),
                        new PointF(currentRect.X + currentWidth, currentRect.Y + currentHeight / 2));

                    currentWidth = 0;
                    currentHeight = 0;
                }
                else
                {
                    if (Math.Abs(currentHeight) < 0.001)
                    {
                        currentHeight = height;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the underline painter's row walk, but each finished run becomes a rectangle of the
    /// summed width and found height, outlined and filled. Highlights use yellow at alpha 120 with
    /// a fill opacity of 0.3. TextRedaction turns pen and fill black and the fill fully opaque,
    /// while the pen keeps the annotation's opacity.
    /// </summary>
    private void AddTextHighlightToAnnotations(Image image, AnnotationInfo annotation)
    {
        List<System.Drawing.PointF> points = AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath);
        Graphics graphics = new Graphics(image);
        Pen pen = new Pen(new SolidBrush(Color.FromArgb(120, Color.Yellow))) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };
        SolidBrush fillBrush = new SolidBrush(Color.FromArgb(120, Color.Yellow));
        
        fillBrush.Opacity = 0.3f;
        
        if (annotation.Type == AnnotationType.TextRedaction)
        {
            fillBrush.Color = Color.Black;
            pen.Color = Color.Black;
            fillBrush.Opacity = 1.0f;
        }
        
        RectangleF currentRect = new RectangleF();
        currentRect.X = points[0].X;
        currentRect.Y = points[0].Y;

        float currentHeight = 0; 
        float currentWidth = 0;
        for (int i = 1; i < points.Count; i++)
        {
            var height = points[i].Y - currentRect.Y;
            if (Math.Abs(height) < 0.1)
            {
                currentWidth += points[i].X;
            }
            else
            {
                if (points[i].Y > currentRect.Y + currentHeight && Math.Abs(currentHeight) > 0.001 || i == points.Count - 1)
                {
                    // Width and Height are written into the anchor rectangle just before drawing;
                    // its X and Y stay at the first point.
                    currentRect.Width = currentWidth;
                    currentRect.Height = currentHeight;
                    GraphicsPath path = new GraphicsPath();
                    Figure circleFigure = new Figure();
                    circleFigure.AddShape(new RectangleShape(currentRect));
                    path.AddFigure(circleFigure);
                    graphics.DrawPath(pen, path);
                    graphics.FillRectangle(fillBrush, currentRect);
                    currentWidth = 0;
                    currentHeight = 0;
                }
                else
                {
                    if (Math.Abs(currentHeight) < 0.001)
                    {
                        currentHeight = height;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Outlines a rectangle with a 2-pixel pen and no fill, in the usual colour order with PenColor
    /// first.
    /// </summary>
    private void AddAreaHighlightAnnotations(Image image, AnnotationInfo annotation)
    {
        var highlightColor = (annotation.BackgroundColor != null)? Color.FromArgb(annotation.BackgroundColor.Value) : 
            (annotation.FontColor != 0) ? Color.FromArgb(annotation.FontColor) : Color.YellowGreen;

        var penColor = (annotation.PenColor != null)? ToPenColor(annotation.PenColor) : highlightColor;

        string svgPath = annotation.SvgPath;
        List<System.Drawing.PointF> points = AnnotationShapeUtils.ParseCoordinateList(svgPath);
        // Box is used unless both Box.X and Box.Width are 0; then the rectangle comes from the
        // path through GetRectangleSize. A box at X 0 with some width is still taken as given, and
        // the path above is parsed either way.
        RectangleF rect = (annotation.Box.X == 0 && annotation.Box.Width == 0) ? GetRectangleSize(points) : new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);

        Graphics graphics = new Graphics(image);
        GraphicsPath path = new GraphicsPath();
        Figure circleFigure = new Figure();
        circleFigure.AddShape(new RectangleShape(rect));
        path.AddFigure(circleFigure);
        Pen pen = new Pen(penColor, 2) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };

        graphics.DrawPath(pen, path);
    }

    /// <summary>
    /// Draws an embedded cursor picture at AnnotationPosition, or at (0,0) when there is none. The
    /// PNG is read afresh from the executing assembly's manifest resources on each call.
    /// </summary>
    private void AddPointAnnotation(Image image, AnnotationInfo annotation)
    {
        float x = (float)(annotation.AnnotationPosition != null ? annotation.AnnotationPosition.Value.X : 0);
        float y = (float)(annotation.AnnotationPosition != null ? annotation.AnnotationPosition.Value.Y : 0);
        PointF point = new PointF(x, y);
        Graphics graphics = new Graphics(image);
        Assembly _assembly = Assembly.GetExecutingAssembly();
        // The name must match the manifest resource name exactly; GetManifestResourceStream
        // returns null when no such resource exists.
        using (Stream pointStream = _assembly.GetManifestResourceStream("GalnoRas.Annotation.Imaging.src.pointanno_cursor.png"))
        using (Image pointImage = Image.Load(pointStream))
        {
            graphics.DrawImage(pointImage,point);
        }
    }

    /// <summary>
    /// Covers the rectangle with a 2-pixel black outline and a black fill, with no opacity applied.
    /// The rectangle comes from Box, or from the path when Box.X and Box.Width are both 0.
    /// </summary>
    private void AddRedaction(Image image, AnnotationInfo annotation)
    {
        RectangleF rect = annotation.Box.X == 0 && annotation.Box.Width == 0
            ? GetRectangleSize(AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath))
            : new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);

        Graphics graphics = new Graphics(image);
        GraphicsPath path = new GraphicsPath();
        Figure circleFigure = new Figure();
        circleFigure.AddShape(new RectangleShape(rect));
        path.AddFigure(circleFigure);
        graphics.DrawPath(new Pen(Color.Black, 2), path);
        graphics.FillRectangle(new SolidBrush(Color.Black), rect);
    }

    /// <summary>
    /// Turns the M/l path into absolute points and draws them as one Bezier shape with a black
    /// 2-pixel pen; the annotation's colours are not used.
    /// </summary>
    private void AddPolyLineAnnotation(Image image, AnnotationInfo annotation)
    {
        List<PointF> points = SvgPathParse(annotation.SvgPath);
        Graphics graphics = new Graphics(image);
        GraphicsPath path = new GraphicsPath();
        Figure circleFigure = new Figure();
        circleFigure.AddShape(new BezierShape(points.ToArray()));
        path.AddFigure(circleFigure);
        Pen pen = new Pen(Color.Black, 2) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };
        graphics.DrawPath(pen, path);
    }

    /// <summary>
    /// Writes FieldText, else Text, in black at the rectangle's top-left. Only the rectangle's X
    /// and Y reach DrawString; its width and height do not.
    /// </summary>
    private void AddTextFieldAnnotation(Image image, AnnotationInfo annotation)
    {
        RectangleF rect = annotation.Box.X == 0 && annotation.Box.Width == 0
            ? GetRectangleSize(AnnotationShapeUtils.ParseCoordinateList(annotation.SvgPath))
            :  new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);

        // Empty FieldText falls back to Text, and a null or empty result to an empty string, so
        // DrawString never receives null.
        string text = !string.IsNullOrEmpty(annotation.FieldText) ? annotation.FieldText : annotation.Text;
        text = !string.IsNullOrEmpty(text) ? text : "";

        Graphics graphics = new Graphics(image);
        float fontSize = annotation.FontSize != null ? (float)annotation.FontSize : 12;
        Font usingFont;
        try
        {
            // Builds the drawing library's Font directly. A family it rejects falls back to Arial
            // at the same size, which defaults to 12.
            usingFont = new Font(annotation.FontFamily, fontSize);
        }
        catch(System.Exception e)
        {
            usingFont = new Font("Arial", fontSize);
        }
        Brush brush = new Brushes.SolidBrush(Color.Black) {Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) : 0.5F };

        graphics.DrawString(text, usingFont, brush, rect.X, rect.Y);
    }

    /// <summary>
    /// Draws text at AnnotationPosition, or at Box's X and Y when there is none. The colour is
    /// FontColor at alpha 120, with the annotation's opacity, default 0.5.
    /// </summary>
    private void AddWatermarkAnnotation(Image image, AnnotationInfo annotation)
    {           
        PointF point = new PointF {
            X = (annotation.AnnotationPosition != null) ? (float)annotation.AnnotationPosition.Value.X : annotation.Box.X,
            Y = (annotation.AnnotationPosition != null) ? (float)annotation.AnnotationPosition.Value.Y : annotation.Box.Y
        };

        // FontColor is an int here, so it always reaches ToPenColor with a value and the
        // null-to-blue case never applies. A FontColor of 0 gives black, made partly transparent
        // by alpha 120.
        Color fontColor = Color.FromArgb(120, ToPenColor(annotation.FontColor));
        var text = !string.IsNullOrEmpty(annotation.FieldText) ? annotation.FieldText : annotation.Text;
        text = !string.IsNullOrEmpty(text) ? text : "";

        Graphics graphics = new Graphics(image);
        
        float fontSize = annotation.FontSize != null ? (float)annotation.FontSize : 12;
        Font usingFont;
        try
        {
            usingFont = new Font(annotation.FontFamily, fontSize);
        }
        catch(System.Exception e)
        {
            usingFont = new Font("Arial", fontSize);
        }

        SolidBrush brush = new SolidBrush
        {
            Color = fontColor,
            Opacity = (annotation.Opacity != null)? Convert.ToSingle(annotation.Opacity) :  0.5f
        };

        // Center alignment places the text relative to point.X instead of starting it there.
        // MeasureTrailingSpaces keeps trailing spaces in the measured width.
        StringFormat drawFormat = new StringFormat {
            Alignment = StringAlignment.Center,
            FormatFlags = StringFormatFlags.MeasureTrailingSpaces
        };
        
        graphics.DrawString(text, usingFont, brush, point.X, point.Y, drawFormat);
    }

    ///<summary>
    /// Return document annotations.
    ///</summary>
    ///<param name="inputFileStream">Stream that represents the input file to extract annotations.
    /// The only one image must be contained in the input file.</param>
    ///<returns>
    /// List of annotations.
    ///</returns>
    public AnnotationInfo[] Export(Stream inputFileStream)
    {
        // Exporting is not implemented for images; both overloads throw whatever the stream holds.
        throw new NotSupportedException();
    }

    ///<summary>
    /// Return document annotations by type.
    ///</summary>
    ///<param name="inputFileStream">Stream that represents the input file to extract annotations.
    /// The only one image must be contained in the input file.
    ///</param>
    ///<param name="annotationType">
    /// Type of annotation to extract.
    ///</param>
    ///<returns>
    /// List of annotations.
    ///</returns>
    public AnnotationInfo[] Export(Stream inputFileStream, string annotationType)
    {
        throw new NotSupportedException();
    }


    /// <summary>
    /// Remove all annotations from the input document
    /// </summary>
    /// <param name="inputFileStream">Stream that represents the input file to extract annotations.
    /// The only one image must be contained in the input file.
    /// </param>
    /// <returns>
    /// Text stream that contains the list of annotations.
    /// </returns>
    public Stream RemoveAllAnnotations(Stream inputFileStream)
    {
        // Removal is not supported either; only the AddAnnotations overloads produce output.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Remove annotations by type from the input document
    /// </summary>
    /// <param name="inputFileStream">Stream that represents the input file to extract annotations.
    /// The only one image must be contained in the input file.
    /// </param>
    /// <param name="annotationType">
    /// Type of annotation to remove.
    /// </param>
    /// <returns>
    /// Text stream that contains the list of annotations.
    /// </returns>
    public Stream RemoveAnnotationsByType(Stream inputFileStream, string annotationType)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Turns an RGB integer into a color by formatting it as hex, e.g. 16711680 becomes "#FF0000",
    /// red. The hex is zero-padded to six digits. Null, or text that ColorTranslator rejects, gives blue, and
    /// alpha is always forced to 255.
    /// </summary>
    private Color ToPenColor(int? colorString)
    {
        if (colorString == null)
        {
            return Color.Blue;
        }

        Color color;
        try
        {
            // X6 pads to at least six hex digits; values above 0xFFFFFF, negative ones included,
            // give more digits.
            color = ColorTranslator.FromHtml("#" + colorString.Value.ToString("X6"));
        }
        catch (System.Exception e)
        {
            return Color.Blue;
        }

        return Color.FromArgb(255, color.R, color.G, color.B);
    }

    /// <summary>
    /// Derives a bounding rectangle from outline points. X and Y come from the first point, the
    /// height from the last point's Y minus the first's, and the width is the sum of the widths
    /// array. The start row stores its last point's X offset in widths[0]. After the first off-row
    /// point sets newHeight, each later point below that height either advances ind, when it lies
    /// lower than the point before, or stores its X step from that point at widths[ind]. An empty
    /// list throws on points[0].
    /// </summary>
    private RectangleF GetRectangleSize(List<System.Drawing.PointF> points)
    {
        var currentRect = new RectangleF();
        float currentWidth = 0;
        float currentHeight = 0;
        var widths = new float[points.Count];
        float newHeight = 0;
        byte ind = 0;
        currentRect.X = points[0].X;
        currentRect.Y = points[0].Y;
        
        for (int i = 1; i < points.Count; i++)
        {
            // Overwritten for every point, so only the last point's offset becomes the height.
            currentHeight = points[i].Y - currentRect.Y;
            if (Math.Abs(points[i].Y - currentRect.Y) < 0.1)
            {
                widths[0] = (points[i].X - currentRect.X);
            }
            else
            {
                if (points[i].Y > currentRect.Y + newHeight && Math.Abs(newHeight) > 0.001)
                {
                    if (points[i - 1].Y < points[i].Y)
                    {
                        ind++;
                    }
                    else
                    {
                        widths[ind] = (points[i].X - points[i - 1].X);
                    }
                }
                else
                {
                    if (Math.Abs(newHeight) < 0.001)
                    {
                        newHeight = currentHeight;
                    }
                }
            }
        }
        
        // Example: (10,20), (60,20), (60,32), (10,32). widths[0] becomes 50, the third point sets
        // newHeight to 12, and the fourth lies on that height and changes nothing, so the result
        // is (10, 20, 50, 12).
        foreach (float width in widths)
        {
            float currentW = width;
            currentWidth += currentW;
        }

        currentRect.Width = currentWidth;
        currentRect.Height = currentHeight;
        return currentRect;
    }

    /// <summary>
    /// Parses a path made of M x,y followed by l or L x,y segments into absolute points, with en-US
    /// number rules so the decimal separator is a dot. The first character is dropped unread and
    /// the rest is split on l or L. The first pair is absolute, and each later pair is added to a
    /// running sum that began with it. Example: M10,20l5,0l0,5 gives (10,20), (15,20), (15,25). A
    /// segment without a comma throws IndexOutOfRangeException, and non-numeric text throws
    /// FormatException.
    /// </summary>
    private static List<PointF> SvgPathParse(string path)
    {
        var culture = new CultureInfo("en-US");
        var pathWithoutM = path.Substring(1, path.Length - 1);
        var pointsString = pathWithoutM.Split('l', 'L');
        var points = new List<PointF>();
        var arrayLenght = pointsString.Length;
        var currentX = 0f;
        var currentY = 0f;

        for (int i = 0; i < arrayLenght; i++)
        {
            var pointString = pointsString[i].Split(',');
            var x = float.Parse(pointString[0], culture.NumberFormat);
            var y = float.Parse(pointString[1], culture.NumberFormat);
            currentX += x;
            currentY += y;
            points.Add(i == 0 ? new PointF(x, y) : new PointF(currentX, currentY));
        }

        return points;
    }

    /// <summary>
    /// Measures text with System.Drawing on a 960 by 540 bitmap that exists only to supply a
    /// Graphics. Both dimensions are cut toward zero to whole numbers, so 57.8 by 14.6 becomes 57
    /// by 14 and the caller's rounding finds whole values.
    /// </summary>
    private static SizeF GetTextSize(string text, System.Drawing.Font fontStyle)
    {
        using (System.Drawing.Bitmap bitmapImage = new System.Drawing.Bitmap(960, 540))
        using (System.Drawing.Graphics graph  = System.Drawing.Graphics.FromImage(bitmapImage))
        {
        
        
        
        int textWidth, textHeight;

        System.Drawing.SizeF textSize = graph.MeasureString(text, fontStyle);
        textWidth = (int) textSize.Width;
        textHeight = (int) graph.MeasureString(text, fontStyle).Height;

        return new System.Drawing.SizeF(textWidth,textHeight);
        }
    }
    /// <summary>
    /// Returns the Y of the line through both points at newX, by linear interpolation; (0,0) and
    /// (10,5) at newX 4 give 2. Equal X values divide by zero and give an infinity or NaN, a case
    /// CalculateDstPoints replaces afterwards.
    /// </summary>
    private static float CalculateLinearTransformationY(float newX,  PointF srcPoint0, PointF srcPoint1)
    {
        var newY = (newX - srcPoint0.X)* (srcPoint1.Y - srcPoint0.Y) / (srcPoint1.X - srcPoint0.X) + srcPoint0.Y;
        return newY;
    }

    /// <summary>
    /// Euclidean distance between the points; (0,0) to (3,4) gives 5.
    /// </summary>
    private static float GetVectorLenght(PointF srcPoint0, PointF srcPoint1)
    {
        return (float)System.Math.Sqrt(System.Math.Pow(srcPoint1.Y - srcPoint0.Y, 2) + System.Math.Pow(srcPoint1.X - srcPoint0.X, 2));
    }

    /// <summary>
    /// Places a rectangle of the given size so its top edge lies on the line between the points,
    /// centred on their midpoint. The corners come back in order: the two on the line, then each of
    /// those moved by the rectangle's height in the direction angle, in radians. widthVectorScale
    /// is the line's absolute cosine, so projecting half the width onto X gives end points that lie
    /// the full width apart along the line.
    /// </summary>
    private static List<PointF> CalculateDstPoints(PointF srcPoint0, PointF srcPoint1, SizeF sizeRect, double angle)
    {
        var result = new List<PointF>();

        var srcPointsCenterX = (srcPoint0.X < srcPoint1.X) ? 
            srcPoint0.X + (Math.Abs(srcPoint0.X - srcPoint1.X) / 2) : 
            srcPoint1.X + (Math.Abs(srcPoint0.X - srcPoint1.X) / 2);

        var srcPointsCenter = new PointF(srcPointsCenterX, CalculateLinearTransformationY(srcPointsCenterX, srcPoint0, srcPoint1));
        var vectorLenght = GetVectorLenght(srcPoint0, srcPoint1);

        var widthVectorScale = Math.Abs(srcPoint0.X - srcPoint1.X) / vectorLenght;

        // Example: srcPoint0 (80,60), srcPoint1 (0,0), size 40 by 10 and angle 126.87 degrees. The
        // centre is (40,30), the length 100 and the scale 0.8. That puts the line corners at
        // (24,18) and (56,42), 40 apart, and the offset corners at (18,26) and (50,50).
        var dstPoint0X = srcPointsCenter.X - (sizeRect.Width / 2 * widthVectorScale);
        var dstPoint1X = srcPointsCenter.X + (sizeRect.Width / 2 * widthVectorScale);

        var dstPointsCenter = new[]
        {
            new PointF(dstPoint0X , CalculateLinearTransformationY(dstPoint0X, srcPoint0, srcPoint1)),
            new PointF(dstPoint1X , CalculateLinearTransformationY(dstPoint1X, srcPoint0, srcPoint1))
        };
        // On a vertical line the X-based interpolation divides by zero, so both corners are set at
        // the shared X, centred on the middle Y. With angle perpendicular to that line, cos(angle)
        // is plus or minus 1, so the corners sit half the width above and below, and its sign
        // fixes their order.
        if (srcPoint0.X == srcPoint1.X)
        {
            var halfWidth = sizeRect.Width / 2 * (float)System.Math.Cos(angle);
            var centerY = (srcPoint0.Y + srcPoint1.Y) / 2;
            dstPointsCenter = new[]
            {
                new PointF(srcPoint0.X, centerY + halfWidth),
                new PointF(srcPoint0.X, centerY - halfWidth)
            };
        }
        
        result.Add(new PointF(dstPointsCenter[0].X,  dstPointsCenter[0].Y));
        result.Add(new PointF(dstPointsCenter[1].X,  dstPointsCenter[1].Y));
        result.Add(new PointF(dstPointsCenter[0].X + sizeRect.Height * (float)System.Math.Cos(angle), dstPointsCenter[0].Y + sizeRect.Height * (float)System.Math.Sin(angle)));
        result.Add(new PointF(dstPointsCenter[1].X + sizeRect.Height * (float)System.Math.Cos(angle), dstPointsCenter[1].Y + sizeRect.Height * (float)System.Math.Sin(angle)));
        
        return result;
    }
}
