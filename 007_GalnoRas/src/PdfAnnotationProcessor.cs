/*
 * Opens a PDF from a stream into the shared _annotatedPdfDocument field and then does one of three
 * things: deletes every page annotation, hands the document to PdfAnnotationExtractor, or replaces
 * the existing annotations with ones built from AnnotationInfo objects. Every public entry point
 * wraps a failed open in CorruptedOrDamagedFileException, and the private helpers read pages from
 * that field. Export rotates pages, removes old annotations, converts each input into an
 * AnnotationModel in page coordinates, and dispatches by type to a factory method. It then
 * attaches a popup and reply annotations and saves to a new MemoryStream. Free text and watermarks
 * add themselves to pages outside that common path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;
using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Exception;

/// <summary>
/// Because the document is held in a field rather than passed around, each public call replaces the
/// document left by the previous call on the same instance.
/// </summary>
internal sealed class PdfAnnotationProcessor : IAnnotationRenderer
{
    //Holds pdf document.
    private Document _annotatedPdfDocument;
    //Holds culture.
    private readonly CultureInfo _culture;
    /// <summary>
    /// Supplies the localized messages for the exceptions thrown here, formatted with _culture.
    /// </summary>
    private readonly IStringFormatter _localizedStrings;
    
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfAnnotationProcessor" /> class. Use default culture.
    /// </summary>
    public PdfAnnotationProcessor()
    {
        // Uses a fixed en-US culture rather than the current thread culture.
        _culture = new CultureInfo("en-US");
        _localizedStrings = new LocalizedResources();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfAnnotationProcessor" /> class.
    /// </summary>
    /// <param name="culture">The culture.</param>
    public PdfAnnotationProcessor(CultureInfo culture)
    {
        // The culture is stored as given without a null check and is later passed to FormatText
        // and PdfAnnotationExtractor.
        _culture = culture;
        _localizedStrings = new LocalizedResources();
    }

    #endregion


    #region Cleanup

    /// <summary>
    /// Cleanup PDF document.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>The cleaned pdf document.</returns>
    public Stream Cleanup(Stream source)
    {
        // An empty password is passed through to the Document constructor, as for an unprotected
        // file.
        return Cleanup(source, string.Empty);
    }

    public Stream Cleanup(Stream source, string password)
    {
        AnnotationLogger.Info("Cleanup PDF-document.");
        //open source
        try
        {
            // The opened document replaces whatever an earlier call left in the shared field.
            _annotatedPdfDocument = new Document(source, password);
        }
        catch (System.Exception)
        {
            AnnotationLogger.Error("Cannot open pdf file.");
            // Any open failure is reported under one localized message, and the caught exception
            // is not attached as an inner exception here.
            throw new CorruptedOrDamagedFileException(_localizedStrings.FormatText("CANNOT.OPEN.PDF", _culture));
        }
        return Cleanup(_annotatedPdfDocument);
    }

    /// <summary>
    /// Cleanup the specified pd document.
    /// </summary>
    /// <param name="pdfDocument">The pd document.</param>
    /// <returns>The cleaned pdf.</returns>
    private Stream Cleanup(Document pdfDocument)
    {
        // Annotations are deleted in place on the open document before saving, so the saved copy
        // has pages without any annotations.
        RemovePdfAnnotations(pdfDocument);
        //create new document
        Stream outputStream = new MemoryStream();
        //save document
        pdfDocument.Save(outputStream);
        // The caller receives and owns the new MemoryStream.
        return outputStream;
    }

    /// <summary>
    /// Removes the annotations.
    /// </summary>
    /// <param name="pdfDocument">The pdf document.</param>
    private void RemovePdfAnnotations(Document pdfDocument)
    {
        // Pages are indexed from 1 to Count inclusive, the same 1-based indexing used by every
        // page lookup in this class.
        for (int i = 1; i <= pdfDocument.Pages.Count; i++)
        {
            // Pages whose annotation collection is null, or which have no annotations, are
            // skipped, so Delete is called only on non-empty collections.
            if (pdfDocument.Pages[i].Annotations != null)
            {
                if (pdfDocument.Pages[i].Annotations.Count > 0)
                {
                    pdfDocument.Pages[i].Annotations.Delete();
                }
            }
        }
    }
    #endregion

    #region Extract
    /// <summary>
    /// Extracts the annotations.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="password">The password document.</param>
    /// <returns>
    /// The extracted annotations.
    /// </returns>
    public AnnotationInfo[] ExtractAnnotations(Stream source, string password)
    {
        AnnotationLogger.Info("Annotations began to extract from PDF-document.");
        //open source
        try
        {
            // Opens the source into the shared field so the extractor works on the same document
            // object.
            _annotatedPdfDocument = new Document(source, password);
        }
        catch (System.Exception)
        {
            AnnotationLogger.Error("Cannot open pdf file.");
            throw new CorruptedOrDamagedFileException(_localizedStrings.FormatText("CANNOT.OPEN.PDF", _culture));
        }
        // The extractor gets the same culture as this instance.
        var parser = new PdfAnnotationExtractor(_culture);
        return parser.ExtractAnnotations(_annotatedPdfDocument);
    }

    /// <summary>
    /// Extracts the annotations.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>
    /// The extracted annotations.
    /// </returns>
    public AnnotationInfo[] ExtractAnnotations(Stream source)
    {
        // Delegates with an empty password, matching the single-argument Cleanup.
        return ExtractAnnotations(source, "");
    }

    #endregion

    #region Export

    /// <summary>
    /// Exports the annotations to document.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="annotations">The annotations.</param>
    /// <param name="settings">The settings.</param>
    /// <returns>
    /// The stream of exported document.
    /// </returns>
    public Stream AddAnnotations(Stream source, List<AnnotationInfo> annotations, SourceInfo settings)
    {
        AnnotationLogger.Info("Annotations began to export.");
        //open source
        try
        {
            // The value from settings.GetName() goes into the same constructor argument that
            // Cleanup and ExtractAnnotations fill with a password.
            _annotatedPdfDocument = new Document(source, settings.GetName());
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Cannot open pdf file.");
            // Unlike the other open paths, this one keeps the original exception as the inner
            // exception.
            throw new CorruptedOrDamagedFileException(_localizedStrings.FormatText("CANNOT.OPEN.PDF", _culture), ex);
        }
        //export
        return Export(annotations);
    }

    /// <summary>
    /// Exports the annotations to document.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="annotations">The annotations.</param>
    /// <returns>
    /// The stream of exported document.
    /// </returns>
    public Stream AddAnnotations(Stream source, List<AnnotationInfo> annotations)
    {
        // A default SourceInfo supplies the name passed to the Document constructor.
        return AddAnnotations(source, annotations, new SourceInfo());
    }

    /// <summary>
    /// Exports the specified annotations.
    /// </summary>
    /// <param name="annotations">The annotations.</param>
    /// <returns>The strem of exported document</returns>
    private Stream Export(List<AnnotationInfo> annotations)
    {
        // Pages are rotated before any conversion, so ConvertFromImageSpaceToPage later reads each
        // page's Rotate value and rectangle after rotation.
        var rotator = new PageRotator();
        // The returned document replaces the field, and every helper below reads pages from that
        // returned document.
        _annotatedPdfDocument = rotator.RotatePages(_annotatedPdfDocument);
        try
        {
            // Existing annotations are removed first, so the output carries only the annotations
            // passed in, plus the replies and popups created below.
            RemovePdfAnnotations(_annotatedPdfDocument);
            // Conversion must run after the document is open and rotated, because it reads the
            // page count and page rectangles to compute coordinates.
            List<AnnotationModel> innerAnnotations = ConvertAnnotationsToInnerAnnotations(annotations);
            foreach (var ia in innerAnnotations)
            {
                // Each pass starts with no markup annotation and no caret.
                // allowAddCommonAnnotation is cleared by the types that add their own page
                // content.
                MarkupAnnotation an = null;
                CaretAnnotation carelAnnotation = null;
                var allowAddCommonAnnotation = true;
                //create annotation and set last modification date
                switch (ia.Type)
                {
                    // Resource redactions become an opaque black locked square over the box.
                    case AnnotationType.ResourcesRedaction:
                        {
                            an = CreateRedactionRectangle(ia);
                            break;
                        }
                    case AnnotationType.Text:
                    // TextRedaction shares the highlight factory, which checks the type and
                    // switches to black, fully opaque and locked.
                    case AnnotationType.TextRedaction:
                        {
                            an = CreateHighlight(ia);
                            break;
                        }
                    case AnnotationType.TextUnderline:
                        {
                            an = CreatUnderline(ia);
                            break;
                        }
                    case AnnotationType.TextStrikeout:
                        {
                            an = CreatStrikeout(ia);
                            break;
                        }
                    // A replacement is a strikeout over the text plus a caret annotation carrying
                    // the message in a popup. The caret rectangle runs from the first quad point
                    // to the box's right edge and the last quad point's Y. With no quad points,
                    // the index access throws and Export's catch turns that into an
                    // AnnotatorException.
                    case AnnotationType.TextReplacement:
                        {
                            an = CreatStrikeout(ia);
                            var quadPoints = CreateQuadPoints(ia);
                            carelAnnotation = new CaretAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber],
                                                    new DraneZo.Rectangle(quadPoints[0].X, quadPoints[0].Y, ia.Box.URX, quadPoints[quadPoints.Count - 1].Y));
                            carelAnnotation.Contents = ia.Message;
                            var popup = new PopupAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box);
                            popup.Contents = ia.Message;
                            carelAnnotation.Popup = popup;
                            break;
                        }
                    case AnnotationType.Area:
                        {
                            an = CreateSquare(ia);
                            break;
                        }
                    case AnnotationType.Point:
                        {
                            an = CreateIcon(ia);
                            break;
                        }
                    case AnnotationType.Polyline:
                        {
                            an = CreatePolyline(ia);
                            break;
                        }
                    // Text fields are added to the page inside SetFreeText, so the common add step
                    // below is skipped.
                    case AnnotationType.TextField:
                        {
                            SetFreeText(ia);
                            allowAddCommonAnnotation = false;
                            break;
                        }
                    // Watermarks ignore the annotation's page number and stamp pages 1 through
                    // Count. The loop counter is 0-based, so i + 1 gives the 1-based page index.
                    case AnnotationType.Watermark:
                        {
                            for (int i = 0; i < _annotatedPdfDocument.Pages.Count; ++i)
                            {
                                SetFreeText(ia, i + 1);
                            }
                            allowAddCommonAnnotation = false;
                            break;
                        }
                    case AnnotationType.Arrow:
                        {
                            an = CreateArrow(ia);
                            break;
                        }
                    case AnnotationType.Distance:
                        {
                            an = CreateDistance(ia);
                            break;
                        }
                    default:
                        // No annotation is created, so nothing is added for this item and the loop
                        // moves on.
                        AnnotationLogger.Warn("Unsupported annotation.");
                        break;
                }

                if (an != null)
                {
                    // The modification time is stored in UTC, and the title carries the creator
                    // name, which defaults to a placeholder name during conversion.
                    an.Modified = DateTime.Now.ToUniversalTime();
                    an.Title = ia.UserName;
                }

                #region Adding Annotations

                // Only markup annotations from the factory methods reach this block; free text,
                // watermarks and unsupported types do not.
                if (allowAddCommonAnnotation && an != null)
                {
                    // The markup annotation is added before its caret, so the caret follows it in
                    // the page's annotation list.
                    _annotatedPdfDocument.Pages[ia.PageNumber].Annotations.Add(an);
                    if (carelAnnotation != null)
                    {
                        _annotatedPdfDocument.Pages[ia.PageNumber].Annotations.Add(carelAnnotation);
                    }
                    // The popup rectangle uses the Popup* bounds computed during conversion, not
                    // the annotation box.
                    var popup = new PopupAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber],
                        new DraneZo.Rectangle(ia.PopupLeft, ia.PopupBottom, ia.PopupRight, ia.PopupTop));
                    an.Popup = popup;
                    // Each annotation gets a fresh GUID as its subject, and every reply below
                    // copies it, so a parent and its replies share one subject value.
                    an.Subject = Guid.NewGuid().ToString();
                    if (ia.Comments != null)
                    {
                        foreach (var a in ia.Comments)
                        {
                            // Each reply becomes a zero-size text annotation on the same page,
                            // linked to the parent through InReplyTo with the Reply type.
                            TextAnnotation commentAnnotation = new TextAnnotation(
                                _annotatedPdfDocument.Pages[ia.PageNumber],
                                new DraneZo.Rectangle(0, 0, 0, 0));
                            commentAnnotation.InReplyTo = an;
                            commentAnnotation.Subject = an.Subject;
                            commentAnnotation.ReplyType = ReplyType.Reply;
                            InitializeComment(commentAnnotation, a);
                            _annotatedPdfDocument.Pages[ia.PageNumber].Annotations.Add(commentAnnotation);
                        }
                    }
                    else
                    {
                        // Comments is null only when the input had no replies array. An empty
                        // array gives an empty list, which adds no replies and logs nothing.
                        AnnotationLogger.Info("There no replies at the annotation.");
                    }
                }
                #endregion
            }

            // Everything is saved into a new MemoryStream that the caller owns.
            Stream outputStream = new MemoryStream();
            _annotatedPdfDocument.Save(outputStream);
            AnnotationLogger.Info("Document has been saved successfully.");
            try
            {
                // A failure while disposing is only logged, so the saved output is still returned.
                _annotatedPdfDocument.Dispose();
            }
            catch (System.Exception)
            {
                AnnotationLogger.Error("License error.");
            }
            return outputStream;
        }
        catch (System.Exception ex)
        {
            // Any failure during export, including bad page indexes or too few points, is logged
            // and rethrown as AnnotatorException with the original as the inner exception.
            AnnotationLogger.Error("Failed export annotations from PDF-document: " + ex.Message);
            throw new AnnotatorException(_localizedStrings.FormatText("ERROR.OCCURED.DURING.WORKING.WITH.DOCUMENT", _culture), ex);
        }
    }

    
    #region FreeText
    /// <summary>
    /// Adds a FreeTextAnnotation whose rectangle is fitted to the measured size of the message. An
    /// empty or null message adds nothing. Only NotSupportedException is caught here, and other
    /// errors reach Export's catch. The font size is converted from pixels to points, with 12 as
    /// the default. The text color comes from FontColor through the AnnotationModel overload of
    /// ConvertToColor, and the annotation color comes from BackgroundColor.
    /// </summary>
    private void SetFreeText(AnnotationModel ia)
    {
        try
        {
            if (!string.IsNullOrEmpty(ia.Message))
            {
                // get color
                var color = ConvertToColor(ia);
                // get font
                var font = FontRepository.FindFont(ia.FieldFontFamily ?? "Arial");
                // get font size
                double fontSize = ia.FieldFontSize != null
                                         ? UnitConverter.PixelsToPoints(ia.FieldFontSize.Value)
                                         : 12;
                // replace non whitespace character
                var message = FormatTextAnnotation(ia.Message);
                // create font
                var drawingFont = new System.Drawing.Font(font.FontName, (float)fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                // calculate text size
                var textSize = CalculateTextSize(message, drawingFont);
                // create recrangle
                var rectangle = new DraneZo.Rectangle(ia.Box.LLX,
                                         ia.Box.LLY + ia.Box.Height - textSize.Height * 0.9,
                                         ia.Box.URX - ia.Box.Width + textSize.Width * 0.8,
                                         ia.Box.URY);
                // The rectangle keeps the box's left and top. Its height and width come from 90%
                // and 80% of the measured text. For example, with box LLX 100, URX 300, Width 200,
                // LLY 500, Height 50 and text measured at 120 by 20, it becomes LLX 100, LLY 532,
                // URX 196.
                DefaultAppearance da = new DefaultAppearance(font, fontSize, color);
                // create annotation
                var an = new FreeTextAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], rectangle, da);
                an.Contents = message;
                // A null BackgroundColor yields the default blue from ConvertToColor.
                an.Color = ConvertToColor(ia.BackgroundColor);
                // save annotation to pdf page
                _annotatedPdfDocument.Pages[ia.PageNumber].Annotations.Add(an);
            }
        }
        catch (System.NotSupportedException)
        {
            AnnotationLogger.Error("Cannot handle FreeText annotation.");
        }
    }
    /// <summary>
    /// Measures the text with GDI+ on a throwaway 1x1 bitmap and truncates both dimensions to whole
    /// numbers. For example, a width of 96.7 becomes 96.
    /// </summary>
    private static System.Drawing.Size CalculateTextSize(string text, System.Drawing.Font font)
    {
        var image = new Bitmap(1, 1);
        var g = Graphics.FromImage(image);
        var width = (int)g.MeasureString(text, font).Width;
        var height = (int)g.MeasureString(text, font).Height;
        g.Dispose();
        image.Dispose();
        return new System.Drawing.Size(width, height);
    }

    /// <summary>
    /// Replaces non-breaking space entities with spaces.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns>The formatted text.</returns>
    private static string FormatTextAnnotation(string text)
    {
        // Null or empty text is returned unchanged, so callers get null back for null input.
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        // Only the &nbsp; entity is replaced, and other entities stay as written.
        return text.Replace("&nbsp;", " ");
    }
    #endregion

    #region Redactions
    /// <summary>
    /// Creates the redaction.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <returns>Markup Annotation Redaction.</returns>
    private MarkupAnnotation CreateRedactionRectangle(AnnotationModel ia)
    {
        //create rectangle
        var an = new SquareAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box);
        // Opacity defaults to 0.5 when none is given. The black fill on black border and the
        // Locked flag keep the covered area hidden.
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        an.Color = DraneZo.Color.Black;
        an.InteriorColor = DraneZo.Color.Black;
        an.Flags = AnnotationFlags.Locked;
        return an;
    }
    #endregion

    #region Comment
    /// <summary>
    /// Produces one model per input in the same order. When conversion of an item fails, its partly
    /// filled model is still included.
    /// </summary>
    private List<AnnotationModel> ConvertAnnotationsToInnerAnnotations(IEnumerable<AnnotationInfo> annotations)
    {
        var innerAnnotations = new List<AnnotationModel>();
        foreach (AnnotationInfo an in annotations)
        {
            innerAnnotations.Add(ConvertAnnotationToInnerAnnotation(an));
        }
        return innerAnnotations;
    }

    /// <summary>
    /// Convert to annotation inner.
    /// </summary>
    /// <param name="an">The an.</param>
    /// <returns>An inner annotation.</returns>
    private AnnotationModel ConvertAnnotationToInnerAnnotation(AnnotationInfo an)
    {
        // Coordinates come from the page selected below, so the document must already be in the
        // field.
        AnnotationLogger.DebugFormat("Converting annotations objects to inner annotations.");
        var ia = new AnnotationModel();
        try
        {
            // A missing creator name is replaced by a fixed placeholder so the annotation title is
            // never null.
            ia.UserName = an.CreatorName != null ? an.CreatorName : "Anonym A.";
            ia.Type = an.Type;
            // A null page number means the input Y is measured down a stack of all pages, which
            // ConvertFromImageSpaceToPage offsets for.
            ia.Multipage = an.PageNumber == null;

            // Maps the 0-based input page to a 1-based PDF page. Null, 0 or a number above the
            // page count all go to page 1, and other values add one. For example, 2 becomes page
            // 3, and 7 in a five-page document becomes page 1.
            ia.PageNumber = an.PageNumber != null ? (an.PageNumber == 0 || an.PageNumber > _annotatedPdfDocument.Pages.Count) ? 1 : an.PageNumber.Value + 1 : 1;
            // Image space measures Y downward from the top, and page space measures it upward, so
            // the top edge is converted and the bottom is found by subtracting the height.
            ia.Top = ConvertFromImageSpaceToPage(_annotatedPdfDocument, ia.PageNumber, an.Box.Y, an.PageNumber == null);
            ia.Height = an.Box.Height;
            ia.Width = an.Box.Width;
            // For example, a converted top of 700 with box height 40 gives a bottom of 660. Left
            // and right need no conversion because X runs the same way in both spaces.
            ia.Bottom = ia.Top - an.Box.Height;
            ia.Left = an.Box.X;
            ia.Right = ia.Left + an.Box.Width;
            ia.SignSvgPath = an.SvgPath;
            ia.CommentsHeight = 0;
            if (an.Replies != null)
            {
                // The popup is 50 units tall per reply. For example, three replies give 150. No
                // replies, or an empty array, fall back to 50 below.
                ia.CommentsHeight = an.Replies.Length * 50;
            }
            if (ia.CommentsHeight == 0)
            {
                ia.CommentsHeight = 50;
            }

            // The popup's top edge lines up with the annotation's top edge.
            ia.PopupTop = ConvertFromImageSpaceToPage(_annotatedPdfDocument, ia.PageNumber, an.Box.Y, an.PageNumber == null);
            ia.PopupBottom = ia.PopupTop - ia.CommentsHeight;
            // The popup starts at the X of AnnotationPosition, or at 0 when that is absent, and
            // has a fixed width.
            ia.PopupLeft = an.AnnotationPosition != null ? an.AnnotationPosition.Value.X : 0; 
            ia.PopupRight =  ia.PopupLeft + 190.05521126760564; 
            // The arguments are passed in the order left, top, right, bottom, and the factories
            // below use this Box as the annotation rectangle.
            ia.Box = new DraneZo.Rectangle(ia.Left, ia.Top, ia.Right, ia.Bottom);
            ia.Comments = ConvertToComment(an.Replies);
            ia.FieldText = an.FieldText;
            ia.FieldFontFamily = an.FontFamily;
            ia.FieldFontSize = an.FontSize;
            ia.FontColor = an.FontColor;
            ia.PenColor = an.PenColor;
            ia.PenWidth = an.PenWidth;
            ia.DashStyle = an.PenStyle;
            ia.BackgroundColor = an.BackgroundColor;
            // Replies are kept twice: as FileEntry objects for reply annotations and as one joined
            // string.
            ia.Replies = SerializeReplies(an.Replies);
            ia.Opacity = an.Opacity;
        }
        catch (System.Exception)
        {
            // Failures are logged with the annotation GUID and not rethrown, so export continues
            // with whatever fields were set before the error.
            AnnotationLogger.ErrorFormat("Failed to get InnerAnnotation. Annotation guid: {0}", an.Guid);
        }
        return ia;

    }

    /// <summary>
    /// Returns null for a null array, which Export uses to skip replies. Otherwise each reply
    /// becomes a FileEntry built from its message, date and user name, in that constructor order.
    /// InitializeComment reads these back through GetSource, GetName and GetTimestamp.
    /// </summary>
    private List<FileEntry> ConvertToComment(AnnotationReplyInfo[] replies)
    {
        if (replies == null)
            return null;
        List<FileEntry> comments = new List<FileEntry>();
        foreach (var r in replies)
        {
            comments.Add(new FileEntry(r.Message, r.RepliedOn, r.UserName));
        }
        return comments;
    }

    /// <summary>
    /// Compose replies into one string.
    /// </summary>
    /// <param name="replies">The replies.</param>
    /// <returns>One string with replies.</returns>
    private string SerializeReplies(AnnotationReplyInfo[] replies)
    {
        // A null array throws NullReferenceException at the Length check, and that exception is
        // caught to return null. An empty array also returns null.
        try
        {
            if (replies.Length < 1)
                return null;
            var resultBuilder = new System.Text.StringBuilder();
            resultBuilder.AppendLine();
            foreach (AnnotationReplyInfo reply in replies)
            {
                resultBuilder.AppendFormat("{0}: {1}", reply.UserName, reply.Message);
                resultBuilder.AppendLine();
            }
            // Each reply is written as "user: message" on its own line after a leading line break.
            // TrimEnd drops only the final line break. For example, replies from A ("hi") and B
            // ("ok") give a line break followed by "A: hi", a line break, and "B: ok".
            return resultBuilder.ToString().TrimEnd();
        }
        catch (System.NullReferenceException)
        {
            AnnotationLogger.InfoFormat("Replies does not exist.");
            return null;
        }
    }
    #endregion

    #region Distance
    /// <summary>
    /// Creates the distance.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <returns>Markup annotation.</returns>
    private MarkupAnnotation CreateDistance(AnnotationModel ia)
    {
        // create collection of points
        var pointList = new List<DraneZo.Point>();
        // The SVG path supplies the line's points. X is used as is, and Y is converted to page
        // space. Only the first two points define the line, and fewer than two throws, which
        // reaches Export's catch.
        var points = AnnotationShapeUtils.ParsePointString(ia.SignSvgPath);
        foreach (var point in points)
        {
            pointList.Add(new DraneZo.Point(point.X, ConvertFromImageSpaceToPage(_annotatedPdfDocument, ia.PageNumber, point.Y, ia.Multipage) ));
        }
        LineAnnotation an = new LineAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box, pointList[0], pointList[1]);
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        // The annotation's width and height are copied from the model box size.
        an.Width = ia.Width;
        an.Height = ia.Height;
        an.Color = ConvertToColor(ia.PenColor);
        an.InteriorColor = an.Color;
        // A negative leader line length combined with a short extension sets how the dimension
        // line is drawn relative to its endpoints.
        an.LeaderLine = -15;
        an.LeaderLineExtension = 5;
        an.StartingStyle = LineEnding.OpenArrow;
        an.EndingStyle = LineEnding.OpenArrow;
        // The measure dictionary holds one distance number format, reached at index 1 because this
        // collection is used 1-based throughout.
        an.Measure = new DraneZo.Annotations.Measure(an);
        an.Measure.DistanceFormat = new DraneZo.Annotations.Measure.NumberFormatList(an.Measure);
        an.Measure.DistanceFormat.Add(new DraneZo.Annotations.Measure.NumberFormat(an.Measure));
        an.Measure.DistanceFormat[1].UnitLabel = "in";
        an.Measure.DistanceFormat[1].FractionSeparator = ",";
        an.Measure.DistanceFormat[1].ConvresionFactor = 1.0;
        an.Measure.DistanceFormat[1].ThousandsSeparator = string.Empty;
        an.Measure.DistanceFormat[1].Precision = 100;
        an.Measure.DistanceFormat[1].FractionDisplayment = DraneZo.Annotations.Measure.NumberFormat.FractionStyle.FractionAsDecimal;
        an.Measure.DistanceFormat[1].ForceDenominator = false;
        an.Measure.DistanceFormat[1].BeforeText = null;
        an.Measure.DistanceFormat[1].AfterText = "";
        // The area format is the same list object as the distance format, so changing one changes
        // the other.
        an.Measure.AreaFormat = an.Measure.DistanceFormat;
        an.Measure.ScaleRatio = "1 in = 1 in";
        an.Measure.XYFactor = 1.0;
        // The X axis gets its own format list, with a conversion factor different from the
        // distance format.
        an.Measure.XFormat = new DraneZo.Annotations.Measure.NumberFormatList(an.Measure);
        an.Measure.XFormat.Add(new DraneZo.Annotations.Measure.NumberFormat(an.Measure));
        an.Measure.XFormat[1].UnitLabel = "in";
        an.Measure.XFormat[1].ConvresionFactor = 0.0138889;
        an.Measure.XFormat[1].FractionSeparator = ",";
        an.Measure.XFormat[1].ThousandsSeparator = string.Empty;
        an.Measure.XFormat[1].Precision = 100;
        an.Measure.XFormat[1].FractionDisplayment = DraneZo.Annotations.Measure.NumberFormat.FractionStyle.FractionAsDecimal;
        an.Measure.XFormat[1].ForceDenominator = false;
        an.Measure.XFormat[1].BeforeText = null;
        an.Measure.XFormat[1].AfterText = "";
        an.Subject = "Distance Measurement";
        // The line-dimension intent and ShowCaption make viewers show the line as a measurement
        // with its caption.
        an.Intent = LineIntent.LineDimension;
        an.Contents = ia.Message;
        an.ShowCaption = true;
        return an;
    }
    #endregion
    #region Arrow
    /// <summary>
    /// Builds a line from the first two converted path points, with an open arrowhead only at the
    /// end. As with distance, fewer than two points throws.
    /// </summary>
    private MarkupAnnotation CreateArrow(AnnotationModel ia)
    {
        // create collection of points
        var pointList = new List<DraneZo.Point>();
        var points = AnnotationShapeUtils.ParsePointString(ia.SignSvgPath);
        foreach (var point in points)
        {
            pointList.Add(new DraneZo.Point(point.X, ConvertFromImageSpaceToPage(_annotatedPdfDocument, ia.PageNumber, point.Y, ia.Multipage) ));
        }
        LineAnnotation an = new LineAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box, pointList[0], pointList[1]);
        an.Intent = LineIntent.LineArrow;
        an.Color = ConvertToColor(ia.PenColor);
        an.EndingStyle = LineEnding.OpenArrow;
        an.StartingStyle = LineEnding.None;
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        return an;
    }
    #endregion
    #region Strikeout
    /// <summary>
    /// Quad points decide which text is underlined, and ia.Box is the annotation rectangle. Opacity
    /// defaults to 0.5, and a null PenColor gives blue.
    /// </summary>
    private MarkupAnnotation CreatUnderline(AnnotationModel ia)
    {
        var quadPoints = CreateQuadPoints(ia);
        //create Underline annotation
        var an = new DraneZo.Annotations.UnderlineAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box);
        an.QuadPoints = quadPoints.ToArray();
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        an.Color = ConvertToColor(ia.PenColor);
        return an;
    }

    /// <summary>
    /// Also used for TextReplacement, where the caret annotation is added beside this strikeout.
    /// </summary>
    private MarkupAnnotation CreatStrikeout(AnnotationModel ia)
    {
        var quadPoints = CreateQuadPoints(ia);
        //create StrikeOut annotation
        var an = new DraneZo.Annotations.StrikeOutAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box);
        an.QuadPoints = quadPoints.ToArray();
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        an.Color = ConvertToColor(ia.PenColor);
        return an;
    }

    /// <summary>
    /// Picks the quad point source. Without an SVG path, the points come from the page's text
    /// fragments under the box. With one, the parsed coordinates are used unchanged, with no
    /// image-to-page Y conversion, unlike the polyline, arrow and distance points.
    /// </summary>
    private List<DraneZo.Point> CreateQuadPoints(AnnotationModel ia)
    {
        List<DraneZo.Point> quadPoints;
        if (string.IsNullOrEmpty(ia.SignSvgPath))
        {//if signSvgPath doesn'n exist calculate QuadPoints with text capture
            quadPoints = GetQuadPoints(_annotatedPdfDocument, ia.PageNumber, ia.Top, ia.Left, ia.Bottom, ia.Right);
        }
        else
        {//calculate QuadPoints from form sended by user
            quadPoints = new List<DraneZo.Point>();
            var signPointList = AnnotationShapeUtils.ParseCoordinateList(ia.SignSvgPath);
            foreach (var p in signPointList)
                quadPoints.Add(new DraneZo.Point(p.X, p.Y));
        }


        return quadPoints;
    }

    #endregion
    #region Highlight
    /// <summary>
    /// Creates the highlight.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <returns>Markup annotation.</returns>
    private MarkupAnnotation CreateHighlight(AnnotationModel ia)
    {
        // Quad points, rather than the box, mark the highlighted text.
        var quadPoints = CreateQuadPoints(ia);
        // create highlight annotation
        var an = new HighlightAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box);
        DraneZo.Color color;
        double opacity;
        // Text redactions are drawn as a solid, locked black highlight whatever color or opacity
        // was requested.
        if (ia.Type == AnnotationType.TextRedaction)
        {
            color = DraneZo.Color.Black;
            opacity = 1.0;
            an.Flags = AnnotationFlags.Locked;
        }
        else
        {
            color = ConvertToColor(ia.PenColor);
            opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        }
        an.QuadPoints = quadPoints.ToArray();
        an.Color = color;
        an.Opacity = opacity;

        return an;
    }
    #endregion
    #region Area
    /// <summary>
    /// Creates the square.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <returns>Markup annotation Square.</returns>
    private MarkupAnnotation CreateSquare(AnnotationModel ia)
    {
        var an = new SquareAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box);
        // A filled area always gets opacity 0.01. Otherwise it uses the given opacity, or 0.5 by
        // default.
        an.Opacity = !ia.FillBackground ? ((ia.Opacity != null) ? ia.Opacity.Value : 0.5d) : 0.01d;
        an.Color = ConvertToColor(ia.PenColor);
        // An explicit background color wins. AntiqueWhite is used only when filling is requested
        // without a color, and otherwise no interior color is set.
        if (ia.BackgroundColor!=null)
        {
            an.InteriorColor = ConvertToColor(ia.BackgroundColor);
        }
        else if (ia.FillBackground)
        {
            an.InteriorColor = DraneZo.Color.AntiqueWhite;
        }
        an.Border = new DraneZo.Annotations.Border(an);
        // The border width defaults to 1. A missing dash style becomes the value 0 cast to
        // DashStyle before BorderStyleMapper converts it.
        an.Border.Width = ia.PenWidth != null ? ia.PenWidth.Value : 1;
        an.Border.Style = BorderStyleMapper.ToPdfBorderStyle((DashStyle)(ia.DashStyle != null ? ia.DashStyle.Value : 0));
        return an;
    }
    #endregion
    #region Icon
    /// <summary>
    /// Creates the icon.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <returns>Markup annotation Text.</returns>
    private MarkupAnnotation CreateIcon(AnnotationModel ia)
    {
        // The icon is anchored at the box's lower-left corner and grown by 20 in each direction.
        DraneZo.Rectangle iconRectangle = ia.Box;
        iconRectangle.URX += 20; //Icon has standard size 20x20 pixels, and our Rectangle has 0 width and height
        iconRectangle.URY += 20;
        TextAnnotation an = new TextAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], iconRectangle);
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        an.Color = ConvertToColor(ia.PenColor);
        // The icon is fixed to the Key style, and the color comes from PenColor.
        an.Icon = TextIcon.Key;
        return an;
    }
    #endregion
    #region Polyline
    /// <summary>
    /// Creates the polyline.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <returns>Markup annotation.</returns>
    private MarkupAnnotation CreatePolyline(AnnotationModel ia)
    {
        // create collection of points
        var pointList = new List<DraneZo.Point>();
        // Every parsed point is kept, with Y converted to page space the same way as for arrows
        // and distances.
        var points = AnnotationShapeUtils.ParsePointString(ia.SignSvgPath);
        foreach (var point in points)
        {
            pointList.Add(new DraneZo.Point(point.X, ConvertFromImageSpaceToPage(_annotatedPdfDocument, ia.PageNumber, point.Y, ia.Multipage) ));
        }

        PolylineAnnotation an = new PolylineAnnotation(_annotatedPdfDocument.Pages[ia.PageNumber], ia.Box, pointList.ToArray());
        an.Border = new DraneZo.Annotations.Border(an);
        // Border width and dash style follow the same defaults as the area square.
        an.Border.Width = ia.PenWidth != null ? ia.PenWidth.Value : 1;
        an.Border.Style = BorderStyleMapper.ToPdfBorderStyle((DashStyle)(ia.DashStyle != null ? ia.DashStyle.Value : 0));
        an.Opacity = (ia.Opacity != null) ? ia.Opacity.Value : 0.5d;
        var color = ConvertToColor(ia.PenColor);
        an.Color = color;

        return an;

    }

    #endregion

    #region Convert
    /// <summary>
    /// Sets the annotation at specified page.
    /// </summary>
    /// <param name="ia">The ia.</param>
    /// <param name="pageId">The page identifier.</param>
    private void SetFreeText(AnnotationModel ia, int pageId)
    {
        // Writes each line of the message as its own text stamp on the given page. Lines step down
        // by one font size each, so with Top 700 and size 12 they sit at 688, 676 and so on. A
        // null font size gives an offset of 0 and stacks every line at Top. The split is on '\n'
        // only, so any '\r' stays at the line end.
        if (!string.IsNullOrEmpty(ia.Message))
        {
            var formattedString = FormatTextAnnotation(ia.Message);
            var messagesStrings = formattedString.Split('\n');
            for (int i = 0; i < messagesStrings.Length; i++)
            {
                var stamp = new TextStamp(messagesStrings[i] ?? "");
                stamp.Background = false;
                stamp.XIndent = ia.Left;
                stamp.YIndent = (double)(ia.Top - (ia.FieldFontSize ?? 0) * (double)(i + 1));

                // Stamps are unrotated, half transparent and drawn without a background.
                stamp.RotateAngle = 0.0;
                stamp.Opacity = 0.5;
                var textStamp = stamp as TextStamp;
                textStamp.TextState.Font = FontRepository.FindFont(ia.FieldFontFamily ?? "Arial");
                if (ia.FieldFontSize != null)
                {
                    // The font size is applied only when given, and the stamp's own default size
                    // applies otherwise.
                    textStamp.TextState.FontSize = (float)ia.FieldFontSize.Value;
                }
                // This uses the nullable-int color overload, so a missing FontColor gives blue.
                textStamp.TextState.ForegroundColor = ConvertToColor(ia.FontColor);
                _annotatedPdfDocument.Pages[pageId].AddStamp(stamp);
            }
        }
    }
    /// <summary>
    /// Converts the heightpoint from image space view to page view.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="point">The point.</param>
    /// <param name="pageId">The page identifier.</param>
    /// <param name="multipage">if set to <c>true</c> [multipage].</param>
    /// <returns>Y coordinate converted</returns>
    private static double ConvertFromImageSpaceToPage(Document source, int pageId, double point, bool multipage)
    {
        // Flips an image-space Y into page space by subtracting it from the page's upper edge.
        // When multipage is set, the input is first reduced by the sizes of the preceding pages.
        // For example, on page 3 with height 792 and URY 792, an input of 1700 becomes 1700 - 1584
        // = 116, which gives 676.
        double height;
        if (source.Pages[pageId].Rotate == DraneZo.Rotation.None || source.Pages[pageId].Rotate == DraneZo.Rotation.on180)
        {
            height = source.Pages[pageId].Rect.Height;
            return source.Pages[pageId].Rect.URY - (point - (multipage ? (height * (pageId - 1)) : 0));
        }
        // For pages rotated by 90 or 270, the page width and URX take the place of height and URY.
        double width = source.Pages[pageId].Rect.Width;
        {
            return source.Pages[pageId].Rect.URX - (point - (multipage ? (width * (pageId - 1)) : 0));
        }
    }
    /// <summary>
    /// Converts to dranezo.color.
    /// </summary>
    /// <param name="rgb">The RGB.</param>
    /// <returns>Color from RGB</returns>
    private static DraneZo.Color ConvertToColor(int? rgb)
    {
        // define result
        DraneZo.Color result;
        // check passed value
        if (rgb == null)
        {
            // default color
            result = DraneZo.Color.Blue;
        }
        else
        {
            // Formats the integer as six hex digits behind '#' and parses it as an HTML color. For
            // example, 16711680 becomes "#FF0000", which is red, and alpha is forced to 255.
            var htmlEncoding = "#";
            // format value
            var hexString = htmlEncoding + rgb.Value.ToString("X6");
            // create color
            var color = System.Drawing.ColorTranslator.FromHtml(hexString);
            result = DraneZo.Color.FromRgb(System.Drawing.Color.FromArgb(255, color.R, color.G, color.B));
        }
        // return result
        return result;
    }

    /// <summary>
    /// Unlike the nullable-int overload, this one reads FontColor as a packed ARGB integer, and a
    /// null FontColor converts to 0.
    /// </summary>
    private static System.Drawing.Color ConvertToColor(AnnotationModel a)
    {
        return System.Drawing.Color.FromArgb(Convert.ToInt32(a.FontColor));
    }
    #endregion

    /// <summary>
    /// Initializes the comment.
    /// </summary>
    /// <param name="commentAnnotation">The comment annotation.</param>
    /// <param name="reply">The reply.</param>
    private static void InitializeComment(MarkupAnnotation commentAnnotation, FileEntry reply)
    {
        // Copies the reply's author, text and time into the comment annotation through the
        // FileEntry getters.
        commentAnnotation.Title = reply.GetSource();
        commentAnnotation.Contents = reply.GetName();
        commentAnnotation.Modified = reply.GetTimestamp();
    }

    #region Convert

    /// <summary>
    /// Gets the quad points.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="pageId">The page identifier.</param>
    /// <param name="top">The top.</param>
    /// <param name="left">The left.</param>
    /// <param name="bottom">The bottom.</param>
    /// <param name="right">The right.</param>
    /// <returns>Collection of points</returns>
    private static List<DraneZo.Point> GetQuadPoints(Document source, int pageId, double top, double left, double bottom, double right)
    {
        // create collection of fragments
        var textFragments = new TextFragmentAbsorber();
        // Collects every text fragment on the page so fragments under the selection can be turned
        // into quad points.
        source.Pages[pageId].Accept(textFragments);

        // calculate h and w parameters
        var hquad = right - left;
        // The comparison rectangle starts at left and bottom, with width right - left and height
        // top - bottom, all truncated to integers.
        var wquad = top - bottom;
        // rect for comparison
        var rect = new System.Drawing.Rectangle((int)left, (int)bottom, (int)hquad, (int)wquad);

        // Fragments are keyed by their integer rectangle grown by 1 on each side, so fragments
        // that share a key are kept only once.
        var collectionRectangle = new Dictionary<System.Drawing.Rectangle, DraneZo.Rectangle>();
        foreach (TextFragment fragment in textFragments.TextFragments)
        {
            // get the rectangle
            var rectangle = fragment.Rectangle;
            var inflate = System.Drawing.Rectangle.Inflate(rectangle.ToRect(), 1, 1);
            if (!collectionRectangle.ContainsKey(inflate))
            {
                collectionRectangle.Add(inflate, rectangle);
            }
        }

        // create collection of quad points
        var quadPoints = new List<DraneZo.Point>();
        foreach (var item in collectionRectangle)
        {
            var currentRect = item.Key;
            // A fragment is kept if its grown rectangle intersects the selection and its left edge
            // is no more than 20 units left of the selection's start. For a selection at X 100, a
            // fragment at 85 is kept and one at 75 is dropped.
            if (currentRect.IntersectsWith(rect))
            {
                if (rect.X - 20 <= item.Key.X)
                {
                    var x1 = item.Key.X;
                    var x2 = item.Key.Right;
                    var y1 = item.Key.Y;
                    var y2 = item.Key.Bottom;
                    // Each kept fragment adds its four corners from the grown rectangle in the
                    // order left-top, right-top, left-bottom, right-bottom, where top means the
                    // rectangle's Y and bottom means Y plus its height.
                    quadPoints.Add(new DraneZo.Point(x1, y1));
                    quadPoints.Add(new DraneZo.Point(x2, y1));
                    quadPoints.Add(new DraneZo.Point(x1, y2));
                    quadPoints.Add(new DraneZo.Point(x2, y2));
                }
            }
        }
        // return list of points
        return quadPoints;
    }

    #endregion

    #endregion

}
