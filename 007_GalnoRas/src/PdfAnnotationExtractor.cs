/*
 * Reads the markup annotations on every page of a PDF document and turns each top-level one, with
 * its replies, into an AnnotationInfo record; it then deletes the annotations from the pages.
 * ExtractAnnotations stores the document in a field that the coordinate and path helpers read. It
 * sorts each page's markup annotations into top-level items and replies and passes both lists to
 * ExtractInnerAnnotations. That method pairs replies with their parent and picks a builder by the
 * annotation type name. Each builder starts from the common model made by the single-argument
 * GetMarkupAnnotation and adds type-specific path, pen and font data. GetAnnotationsInfo then maps
 * the models to AnnotationInfo, turning Y values into distances from the page top and page numbers
 * into zero-based indexes.
 */
using DraneZo.Annotations;

using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Exception;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using PdfDocument = DraneZo.Document;

using Point = DraneZo.Point;

using AnnotationType = GalnoRas.Annotation.Domain.AnnotationType;

/// <summary>
/// An instance keeps the document from its last ExtractAnnotations call in a field, so the private
/// helpers work only on the document set by that call.
/// </summary>
internal sealed class PdfAnnotationExtractor
{
    #region Declarations
    /// <summary>
    /// Assigned at the start of ExtractAnnotations and read by RemoveAnnotations,
    /// GetAnnotationsInfo and GetCalculatedYTopCoordinate for page bounds; it is null until the
    /// first call.
    /// </summary>
    private PdfDocument pdfDocument;
    /// <summary>
    /// Used only to localize the messages of thrown AnnotatorExceptions; numeric text in paths is
    /// written and parsed with the invariant or current culture instead.
    /// </summary>
    private readonly CultureInfo cultureInfo;
    private readonly IStringFormatter localizer;
    #endregion

    public PdfAnnotationExtractor(CultureInfo culture)
    {
        this.cultureInfo = culture;
        this.localizer = new LocalizedResources();
    }

    /// <summary>
    /// Returns one AnnotationInfo per supported top-level markup annotation and, as a side effect,
    /// deletes the annotations from the given document. Any exception while collecting is logged
    /// and rethrown as AnnotatorException with a localized message. Removal and mapping run outside
    /// that try block, so their failures propagate unchanged.
    /// </summary>
    public AnnotationInfo[] ExtractAnnotations(PdfDocument pdfDoc)
    {
        pdfDocument = pdfDoc;
        var cutInnerAnnotations = new List<AnnotationModel>();
        AnnotationLogger.Info("Annotations began to extract from PDF-document.");
        try
        {
            // Pages are indexed from 1 through Count inclusive, the same one-based indexing used
            // for every Pages lookup in this class.
            for (int i = 1; i < pdfDocument.Pages.Count + 1; i++)
            {
                // Pages with a null or empty collection are skipped. Both lists are rebuilt for
                // each page, so replies are grouped only with top-level annotations on the same
                // page.
                if (pdfDocument.Pages[i].Annotations != null && pdfDocument.Pages[i].Annotations.Count > 0)
                {
                    // extract annotations
                    var basicAnnotations = new List<MarkupAnnotation>();
                    var replyAnnotations = new List<MarkupAnnotation>();

                    // divide annotations to extract replies
                    foreach (Annotation annotation in pdfDocument.Pages[i].Annotations)
                    {
                        // Annotations that are not MarkupAnnotation are never converted, but
                        // RemoveAnnotations still deletes them.
                        if (annotation is MarkupAnnotation)
                        {
                            // An annotation counts as top-level only when it has no InReplyTo and
                            // its ReplyType is Undefined. Anything else goes into the reply list,
                            // including an annotation whose InReplyTo is null but whose ReplyType
                            // is set.
                            if (((MarkupAnnotation)annotation).InReplyTo == null && ((MarkupAnnotation)annotation).ReplyType.Equals(DraneZo.Annotations.ReplyType.Undefined))
                            {
                                basicAnnotations.Add((MarkupAnnotation)annotation);
                            }
                            else
                            {
                                replyAnnotations.Add((MarkupAnnotation)annotation);
                            }
                        }
                    }

                    // Each page adds its converted models; unsupported or failed annotations are
                    // dropped inside ExtractInnerAnnotations and do not stop the page.
                    cutInnerAnnotations.AddRange(ExtractInnerAnnotations(basicAnnotations, replyAnnotations));
                }
            }
            AnnotationLogger.Info("Annotation has been extracted successfully.");
        }
        catch (Exception e)
        {
            AnnotationLogger.Error("Failed extract annotations from PDF-document: " + e.Message);
            throw new AnnotatorException(localizer.FormatText("FAILED.TO.EXTRACT.ANNOTATIONS.FROM.PDF", cultureInfo), e);
        }

        // Removal runs after every page has been read and before mapping; GetAnnotationsInfo reads
        // only page rectangles, so it does not need the deleted annotations.
        RemoveAnnotations();
        return GetAnnotationsInfo(cutInnerAnnotations).ToArray();
    }

    /// <summary>
    /// Removes annotations from document.
    /// </summary>
    private void RemoveAnnotations()
    {
        AnnotationLogger.Info("Annotations began to remove from PDF-document.");

        for (int i = 1; i <= pdfDocument.Pages.Count; i++)
        {
            if (pdfDocument.Pages[i].Annotations != null && pdfDocument.Pages[i].Annotations.Count > 0)
            {
                // Delete clears the page's whole annotation collection, including non-markup
                // annotations and replies that were never converted.
                pdfDocument.Pages[i].Annotations.Delete();
            }
        }

        AnnotationLogger.Info("Annotation has been removed successfully.");
    }

    /// <summary>
    /// Builds one model per top-level annotation together with its replies. A reply that names a
    /// parent through InReplyTo is matched by Equals against the candidate. A reply without
    /// InReplyTo is matched by an equal Subject, so it is attached to every top-level annotation on
    /// the page with that subject. Replies that match no parent are dropped. The nested scan costs
    /// top-level count times reply count comparisons.
    /// </summary>
    private List<AnnotationModel> ExtractInnerAnnotations(IEnumerable<MarkupAnnotation> basicAnnotations, List<MarkupAnnotation> replyAnnotations)
    {
        AnnotationModel innerAnnotation;
        var innerAnnotations = new List<AnnotationModel>();

        foreach (var annotation in basicAnnotations)
        {
            var replies = new List<MarkupAnnotation>();
            foreach (var reply in replyAnnotations)
            {
                var equalsAnnotation = reply.InReplyTo != null ? reply.InReplyTo.Equals(annotation) : reply.Subject.Equals(annotation.Subject);

                if (equalsAnnotation)
                {
                    replies.Add(reply);
                }
            } // foreach

            // Only AnnotatorException is caught here, so a failing annotation of that kind is
            // logged and skipped. Any other exception leaves this method and is wrapped by
            // ExtractAnnotations.
            try
            {
                // get annotation
                innerAnnotation = GetMarkupAnnotation(annotation, replies);

                // check for null, for exclude exceptions in future, because not all annotations supported.
                if (innerAnnotation != null)
                {
                    // The title is copied after the builder returns, so every supported type gets
                    // it the same way.
                    innerAnnotation.SetTitle(annotation.Title);
                    innerAnnotations.Add(innerAnnotation);
                }
            }
            catch (AnnotatorException ex)
            {
                AnnotationLogger.Error("Failed to create annotation. " + ex.Message);
            }
        } // foreach

        return innerAnnotations;
    }

    /// <summary>
    /// Dispatch is spread over three methods with three type names each. The string form of
    /// AnnotationType must match a case exactly. The cast assumes the runtime class agrees with
    /// that name; if it does not, an InvalidCastException is thrown outside the builder's try block
    /// and reaches ExtractAnnotations.
    /// </summary>
    private AnnotationModel GetMarkupAnnotation(MarkupAnnotation basicAnnotation, List<MarkupAnnotation> annotations)
    {
        switch (basicAnnotation.AnnotationType.ToString())
        {
            case "Highlight":
                return GetHighlightAnnotation((HighlightAnnotation)basicAnnotation, annotations);
            case "Square":
                return GetSquareAnnotation((SquareAnnotation)basicAnnotation, annotations);
            case "FreeText":
                return GetFreeTextAnnotation((FreeTextAnnotation)basicAnnotation, annotations);
        }
        return GetMarkupAnnotationPart2(basicAnnotation, annotations);
    }

    private AnnotationModel GetMarkupAnnotationPart2(MarkupAnnotation basicAnnotation, List<MarkupAnnotation> annotations)
    {
        switch (basicAnnotation.AnnotationType.ToString())
        {
            case "Text":
                return GetTextAnnotation((TextAnnotation)basicAnnotation, annotations);
            case "StrikeOut":
                return GetStrikeoutAnnotation((StrikeOutAnnotation)basicAnnotation, annotations);
            case "PolyLine":
                return GetPolylineAnnotation((PolylineAnnotation)basicAnnotation, annotations);
        }
        return GetMarkupAnnotationPart3(basicAnnotation, annotations);
    }

    private AnnotationModel GetMarkupAnnotationPart3(MarkupAnnotation basicAnnotation, List<MarkupAnnotation> annotations)
    {
        switch (basicAnnotation.AnnotationType.ToString())
        {
            case "Polygon":
                return GetPolygonAnnotation((PolygonAnnotation)basicAnnotation, annotations);
            case "Underline":
                return GetUnderlineAnnotation((UnderlineAnnotation)basicAnnotation, annotations);
            case "Line":
                return GetLineAnnotation((LineAnnotation)basicAnnotation, annotations);
        }
        // Types that match none of the nine names end here, and ExtractInnerAnnotations filters
        // out the null.
        AnnotationLogger.Error("Annotation is absent");
        return null;
    }

    /// <summary>
    /// Copies each model's fields into an AnnotationInfo and converts its vertical position and
    /// page number for output.
    /// </summary>
    private List<AnnotationInfo> GetAnnotationsInfo(IEnumerable<AnnotationModel> innerAnnotations)
    {
        AnnotationLogger.Info("InnerAnnotations began to write to AnnotationInfo.");
        var infoAnnotations = new List<AnnotationInfo>();

        foreach (var annotation in innerAnnotations)
        {
            // For Polyline (which also covers polygons), Arrow and Length,
            // GetCalculatedYTopCoordinate has already flipped OriginY to a distance from the page
            // top, so it is used as is. For other types OriginY still holds the bottom-up
            // Rect.URY, so it is subtracted from the page's URY. Example: a page with URY 792 and
            // a square with Rect.URY 700 give Y 92. The page is looked up with the model's
            // one-based page number.
            var annotationInfo = new AnnotationInfo
            {
                Type = annotation.GetDocumentInfoAnnotationType(),
                SvgPath = annotation.GetSvgPath(),
                PenWidth = annotation.GetPenWidth(),
                PenStyle = annotation.GetPenStyle(),
                PenColor = annotation.GetPencolor(),
                FontColor = annotation.GetFontColor(),
                FieldText = annotation.GetMessage(),
                FontFamily = annotation.GetTextboxFontname(),
                FontSize = annotation.GetFontSize(),
                BackgroundColor = annotation.GetBackgroundColor(),
                PageNumber = annotation.GetPageNumber(),
                Box = new Rectangle(
                    (float)annotation.GetOriginX(),
                    (float)(annotation.GetDocumentInfoAnnotationType().Equals(AnnotationType.Polyline) || annotation.GetDocumentInfoAnnotationType().Equals(AnnotationType.Arrow) || annotation.GetDocumentInfoAnnotationType().Equals(AnnotationType.Length) ? annotation.GetOriginY() : (pdfDocument.Pages[annotation.GetPageNumber()].Rect.URY - annotation.GetOriginY())),
                    (float)annotation.GetWidth(),
                    (float)annotation.GetHeight()),
                AnnotationPosition = new GalnoRas.Annotation.Domain.Point(
                        (float)annotation.GetOriginX(),
                        (float)(annotation.GetDocumentInfoAnnotationType().Equals(AnnotationType.Polyline) || annotation.GetDocumentInfoAnnotationType().Equals(AnnotationType.Arrow) || annotation.GetDocumentInfoAnnotationType().Equals(AnnotationType.Length) ? annotation.GetOriginY() : (pdfDocument.Pages[annotation.GetPageNumber()].Rect.URY - annotation.GetOriginY())))
            };

            infoAnnotations.Add(annotationInfo);
            // Replaces the value set in the initializer with a zero-based index, so page 3 becomes
            // 2. The Pages lookups above use the one-based value straight from the model.
            annotationInfo.PageNumber = annotation.GetPageNumber() - 1;

            // A null reply list makes GetReplies return null, so Replies is null rather than an
            // empty array for an annotation without replies.
            annotationInfo.Replies = GetReplies(annotation.GetReplies());
            // Falls back to a fixed default name when the model has no author. GetMarkupAnnotation
            // sets the author to null and no builder here sets it again.
            annotationInfo.CreatorName = annotation.GetAuthor() != null ? annotation.GetAuthor() : "Anonym A.";
            annotationInfo.Opacity = annotation.GetOpacity();
        }

        AnnotationLogger.Info("InnerAnnotations have been written successfully.");
        return infoAnnotations;
    }

    /// <summary>
    /// Converts the model's FileEntry list into reply records in the same order. A null list throws
    /// on Count, and the catch turns that into a null result and an info log entry. The same catch
    /// covers a failure in any getter.
    /// </summary>
    private AnnotationReplyInfo[] GetReplies(List<FileEntry> replyMessage)
    {
        AnnotationReplyInfo info;
        try
        {
            var tempArray = new AnnotationReplyInfo[replyMessage.Count];
            int i = 0;
            foreach (var message in replyMessage)
            {
                info = new AnnotationReplyInfo();
                // The FileEntry items come from the other GetReplies overload, which builds each
                // one from a reply's contents, date and title.
                info.Message = message.GetName();
                info.RepliedOn = message.GetTimestamp();
                info.UserName = message.GetSource();
                tempArray[i] = info;
                i++;
            }

            return tempArray;
        }
        catch (Exception)
        {
            AnnotationLogger.Info("Replies are absent.");
            return null;
        }
    }

    /// <summary>
    /// Builds a highlight model whose SvgPath holds the quad points as a JSON-style list, made by
    /// GetListOfLines, with height and top floored from absolute values. Any exception, including
    /// AnnotatorException from the base factory, is caught and turned into null, which
    /// ExtractInnerAnnotations then skips.
    /// </summary>
    private AnnotationModel GetHighlightAnnotation(HighlightAnnotation highlightAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("HighlightAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(highlightAnnotation);
            innerAnnotation.SetSvgPath(GetListOfLines(highlightAnnotation.QuadPoints));
            innerAnnotation.SetHeight(Math.Floor(Math.Abs(highlightAnnotation.Height)));
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Highlight);
            // A highlight whose colour equals DraneZo.Color.Black is reported as TextHighlight
            // instead of Highlight.
            if (highlightAnnotation.Color == DraneZo.Color.Black)
            {
                innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.TextHighlight);
            }

            // A highlight is neither a Poly nor a Line annotation, so GetCalculatedYTopCoordinate
            // returns Rect.URY unchanged; for example 700.6 is floored to 700.
            innerAnnotation.SetTop(Math.Floor(Math.Abs(GetCalculatedTopCoordinate(highlightAnnotation))));
            AnnotationLogger.Info("HighlightAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(highlightAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create HighlightAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds a rectangle model of type Box, or TextBoxEmpty when the colour equals
    /// DraneZo.Color.Black. Pen width and style come from the border, and exceptions give null as
    /// in the other builders.
    /// </summary>
    private AnnotationModel GetSquareAnnotation(SquareAnnotation squareAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("SquareAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(squareAnnotation);

            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Box);
            if (squareAnnotation.Color == DraneZo.Color.Black)
            {
                innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.TextBoxEmpty);
            }

            innerAnnotation.SetHeight(Math.Floor(Math.Abs(squareAnnotation.Height)));
            // PenWidth is stored as a byte, so the border width is narrowed by an explicit cast;
            // the style is mapped to its byte code by BorderStyleMapper.
            innerAnnotation.SetPenWidth((byte)squareAnnotation.Border.Width);
            innerAnnotation.SetPenStyle(BorderStyleMapper.ToBorderStyleByte(squareAnnotation.Border.Style));

            AnnotationLogger.Info("SquareAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(squareAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create SquareAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds a text annotation as a Point model whose width and height are forced to zero, so only
    /// its origin carries its position.
    /// </summary>
    private AnnotationModel GetTextAnnotation(TextAnnotation textAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("TextAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(textAnnotation);
            innerAnnotation.SetTop(Math.Floor(Math.Abs(GetCalculatedTopCoordinate(textAnnotation))));
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Point);
            innerAnnotation.SetWidth(0);
            innerAnnotation.SetHeight(0);
            AnnotationLogger.Info("TextAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(textAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create TextAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds a Textbox model with the annotation's contents, font name, text colour as ARGB, and
    /// font size passed through UnitConverter.PointsToPixels. The pen colour still comes from the
    /// annotation's own Color in the base factory.
    /// </summary>
    private AnnotationModel GetFreeTextAnnotation(FreeTextAnnotation freeTextAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("FreeTextAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(freeTextAnnotation);
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Textbox);
            innerAnnotation.SetFontColor(freeTextAnnotation.TextStyle.Color.ToArgb());
            innerAnnotation.SetMessage(freeTextAnnotation.Contents);
            innerAnnotation.SetTextboxFontname(freeTextAnnotation.TextStyle.FontName);
            innerAnnotation.SetFontSize(UnitConverter.PointsToPixels(freeTextAnnotation.TextStyle.FontSize));
            innerAnnotation.SetHeight(Math.Floor(Math.Abs(freeTextAnnotation.Height)));
            AnnotationLogger.Info("FreeTextAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(freeTextAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create FreeTextAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Follows the same steps as the highlight builder: quad points as a JSON-style list, floored
    /// absolute height and top, but no switch of type by colour.
    /// </summary>
    private AnnotationModel GetStrikeoutAnnotation(StrikeOutAnnotation strikeOutAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("StrikeOutAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(strikeOutAnnotation);
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Strikeout);
            innerAnnotation.SetSvgPath(GetListOfLines(strikeOutAnnotation.QuadPoints));
            innerAnnotation.SetTop(Math.Floor(Math.Abs(GetCalculatedTopCoordinate(strikeOutAnnotation))));
            innerAnnotation.SetHeight(Math.Floor(Math.Abs(strikeOutAnnotation.Height)));

            AnnotationLogger.Info("StrikeOutAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(strikeOutAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create StrikeOutAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds a Polyline model whose SvgPath is an absolute move to the first vertex followed by
    /// relative segments with no separator. CalculateDimensionsPolyAnnotation fills any left, width
    /// or height that is not already positive from the vertices.
    /// </summary>
    private AnnotationModel GetPolylineAnnotation(PolylineAnnotation polylineAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("PolylineAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(polylineAnnotation);
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Polyline);
            innerAnnotation.SetSvgPath(GetVerticesString(polylineAnnotation));
            innerAnnotation.SetHeight(Math.Floor(Math.Abs(polylineAnnotation.Height)));
            innerAnnotation.SetPenWidth((byte)polylineAnnotation.Border.Width);
            innerAnnotation.SetPenStyle(BorderStyleMapper.ToBorderStyleByte(polylineAnnotation.Border.Style));
            CalculateDimensionsPolyAnnotation(polylineAnnotation, innerAnnotation);
            AnnotationLogger.Info("PolylineAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(polylineAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create PolylineAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Polygons get the Polyline type, so output cannot tell them apart, and GetAnnotationsInfo
    /// treats their OriginY as already flipped.
    /// </summary>
    private AnnotationModel GetPolygonAnnotation(PolygonAnnotation polygonAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("PolygonAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(polygonAnnotation);
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Polyline);
            innerAnnotation.SetSvgPath(GetVerticesString(polygonAnnotation));
            innerAnnotation.SetHeight(Math.Floor(Math.Abs(polygonAnnotation.Height)));
            innerAnnotation.SetPenWidth((byte)polygonAnnotation.Border.Width);
            innerAnnotation.SetPenStyle(BorderStyleMapper.ToBorderStyleByte(polygonAnnotation.Border.Style));
            CalculateDimensionsPolyAnnotation(polygonAnnotation, innerAnnotation);
            AnnotationLogger.Info("PolygonAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(polygonAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create PolygonAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Underline uses the quad-point list as its path and floors its height and top, like highlight
    /// and strikeout.
    /// </summary>
    private AnnotationModel GetUnderlineAnnotation(UnderlineAnnotation underlineAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("UnderlineAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(underlineAnnotation);
            innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Underline);
            innerAnnotation.SetSvgPath(GetListOfLines(underlineAnnotation.QuadPoints));
            innerAnnotation.SetHeight(Math.Floor(Math.Abs(underlineAnnotation.Height)));
            innerAnnotation.SetTop(Math.Floor(Math.Abs(GetCalculatedTopCoordinate(underlineAnnotation))));
            AnnotationLogger.Info("UnderlineAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            innerAnnotation.SetOpacity(underlineAnnotation.Opacity);
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create UnderlineAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Splits line annotations by intent. LineDimension becomes a Length model with its text and a
    /// path whose segments are preceded by a space. Any other intent becomes an Arrow whose top,
    /// width and height are parsed back out of its path string. Both branches then set pen,
    /// opacity, replies, and a left value equal to the smaller X of the two endpoints.
    /// </summary>
    private AnnotationModel GetLineAnnotation(LineAnnotation lineAnnotation, List<MarkupAnnotation> annotations)
    {
        AnnotationLogger.Info("LineAnnotation began to create.");
        try
        {
            AnnotationModel innerAnnotation = GetMarkupAnnotation(lineAnnotation);
            if (lineAnnotation.Intent == LineIntent.LineDimension)
            {
                AnnotationLogger.Info("Type of LineAnnotation is LineDimension.");
                innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Length);
                innerAnnotation.SetMessage(lineAnnotation.Contents);
                Point[] points = new Point[2];
                points[0] = lineAnnotation.Starting;
                points[1] = lineAnnotation.Ending;
                innerAnnotation.SetSvgPath(GetSvgPath(lineAnnotation.PageIndex, points, lineAnnotation, " "));
                // The larger PDF Y of the two endpoints is the one nearest the page top, and
                // GetCalculatedYTopCoordinate flips it. For example, endpoints at Y 700 and 650 on
                // a page with URY 792 give a top of 92.
                double startingPoint = lineAnnotation.Starting.Y > lineAnnotation.Ending.Y ? lineAnnotation.Starting.Y : lineAnnotation.Ending.Y;
                innerAnnotation.SetTop(GetCalculatedYTopCoordinate(lineAnnotation.PageIndex, startingPoint, lineAnnotation));
                innerAnnotation.SetHeight(Math.Floor(Math.Abs(lineAnnotation.Height)));
            }
            else
            {
                AnnotationLogger.Info("Type of LineAnnotation is Arrow.");
                innerAnnotation.SetSvgPath(GetSvgPathForLine(lineAnnotation.PageIndex, lineAnnotation));
                innerAnnotation.SetDocumentInfoAnnotationType(AnnotationType.Arrow);
                string delimiter = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // An arrow path looks like "M100,92 L50,-30". The text before the first L is the
                // move command, and the part after its comma is the start point's flipped Y; the
                // trailing space is allowed when the number is parsed.
                string preString = innerAnnotation.GetSvgPath().Split('L', 'l')[0];
                string stringToParse = preString.Split(',')[1];
                if (delimiter != ".")
                {
                    stringToParse = stringToParse.Replace(".", delimiter);
                }

                innerAnnotation.SetTop(Convert.ToDouble(stringToParse));
                // The last segment is the offset from start to end, so width and height take that
                // offset and may be negative. For a start of (100,700) and an end of (150,730) on
                // a page with URY 792, they are 50 and -30.
                string lastString = innerAnnotation.GetSvgPath().Split('L', 'l')[innerAnnotation.GetSvgPath().Split('L', 'l').Length - 1];
                string[] parts = lastString.Split(',');
                if (delimiter != ".")
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        parts[i] = parts[i].Replace(".", delimiter);
                    }
                }

                innerAnnotation.SetWidth(Convert.ToDouble(parts[0]));
                innerAnnotation.SetHeight(Convert.ToDouble(parts[1]));
            }

            innerAnnotation.SetPenStyle(BorderStyleMapper.ToBorderStyleByte(lineAnnotation.Border.Style));
            innerAnnotation.SetPenWidth((byte)lineAnnotation.Border.Width);
            innerAnnotation.SetOpacity(lineAnnotation.Opacity);
            // Left is the smaller endpoint X, set apart from the floored Rect.LLX that the base
            // factory stores as OriginX.
            innerAnnotation.SetLeft(lineAnnotation.Starting.X > lineAnnotation.Ending.X ? lineAnnotation.Ending.X : lineAnnotation.Starting.X);

            AnnotationLogger.Info("LineAnnotation has been create successfully.");
            innerAnnotation.SetReplies(GetReplies(annotations));
            return innerAnnotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error("Failed to create LineAnnotation: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Creates the model that every builder starts from. OriginX is the floored absolute Rect.LLX,
    /// OriginY is the floored absolute top from GetCalculatedTopCoordinate, the page number is
    /// PageIndex, width is the annotation's Width, and pen colour is the RGB part of Color as ARGB.
    /// Other fields start as null or zero for the builders to fill. Failures are logged and
    /// rethrown as AnnotatorException with the type name placed in a localized message.
    /// </summary>
    private AnnotationModel GetMarkupAnnotation(MarkupAnnotation markupAnnotation)
    {
        AnnotationLogger.Info("Creating default annotation.");

        var annotation = new AnnotationModel();
        try
        {
            double left = Math.Floor(Math.Abs(markupAnnotation.Rect.LLX));
            double top = Math.Floor(Math.Abs(GetCalculatedTopCoordinate(markupAnnotation)));

            annotation.SetAuthor(null);
            annotation.SetOriginX(left);
            annotation.SetOriginY(top);
            annotation.SetPageNumber(markupAnnotation.PageIndex);
            annotation.SetWidth(markupAnnotation.Width);
            annotation.SetHeight(0);
            annotation.SetSvgPath(null);
            annotation.SetMessage(null);
            annotation.SetFontColor(0);
            annotation.SetTextboxFontname(null);
            annotation.SetFontSize(null);
            annotation.SetPencolor(markupAnnotation.Color.ToRgb().ToArgb());
            annotation.SetPenStyle(null);
            annotation.SetPenWidth(null);
            annotation.SetBackgroundColor(null);
            return annotation;
        }
        catch (Exception ex)
        {
            AnnotationLogger.Error(string.Format("Failed to create {0} annotation.", markupAnnotation.AnnotationType));
            throw new AnnotatorException(
                    string.Format(localizer.FormatText("FAILED.TO.CREATE.ANNOTATION", cultureInfo), markupAnnotation.AnnotationType),
                    ex);
        }
    }

    /// <summary>
    /// Fills left, width and height from the vertices only where the current value is not positive,
    /// and uses the first and last vertex rather than the extremes. Example: vertices (100,200),
    /// (300,260) and (150,220) with zero width give a width of 50 and a height of 20. A last vertex
    /// lower than the first gives a negative height. Annotations that are not PolyAnnotation pass
    /// through unchanged.
    /// </summary>
    private static void CalculateDimensionsPolyAnnotation(MarkupAnnotation markupAnnotation, AnnotationModel innerAnnotation)
    {
        if (markupAnnotation is PolyAnnotation)
        {
            var polyAnnotation = markupAnnotation as PolyAnnotation;
            innerAnnotation.SetLeft(innerAnnotation.GetLeft() > 0 ? innerAnnotation.GetLeft() : polyAnnotation.Vertices[0].X);
            innerAnnotation.SetWidth(innerAnnotation.GetWidth() > 0 ? innerAnnotation.GetWidth() : polyAnnotation.Vertices[polyAnnotation.Vertices.Length - 1].X - polyAnnotation.Vertices[0].X);
            innerAnnotation.SetHeight(innerAnnotation.GetHeight() > 0 ? innerAnnotation.GetHeight() : polyAnnotation.Vertices[polyAnnotation.Vertices.Length - 1].Y - polyAnnotation.Vertices[0].Y);
        }
    }

    /// <summary>
    /// Returns the top of the annotation's bounding rectangle, Rect.URY, after it passes through
    /// GetCalculatedYTopCoordinate.
    /// </summary>
    private double GetCalculatedTopCoordinate(MarkupAnnotation annotation)
    {
        var topCoordinate = GetCalculatedYTopCoordinate(annotation.PageIndex, annotation.Rect.URY, annotation);
        return topCoordinate;
    }

    /// <summary>
    /// Converts a PDF Y, which grows upward from the page bottom, into a distance from the page
    /// top, but only for Poly and Line annotations. Other types keep the raw value and are flipped
    /// later in GetAnnotationsInfo. Example: page URY 792 and Y 700 give 92 for a polyline and 700
    /// for a highlight. A Y of exactly 0 is treated as absent: a poly annotation then uses its
    /// first vertex's flipped Y, and every other type returns 0.
    /// </summary>
    private double GetCalculatedYTopCoordinate(int pageNumber, double yCoordinate, MarkupAnnotation annotation)
    {
        Point[] pointsCollection;
        double topCoordinate;
        if (!yCoordinate.Equals(0))
        {
            if ((annotation is PolyAnnotation) || (annotation is LineAnnotation))
            {
                topCoordinate = pdfDocument.Pages[pageNumber].Rect.URY - yCoordinate;
            }
            else
            {
                topCoordinate = yCoordinate;
            }
        }
        else
        {
            if ((Math.Abs(yCoordinate) < 0.001) && (annotation is PolyAnnotation))
            {
                pointsCollection = ((PolyAnnotation)annotation).Vertices;
                topCoordinate = (pdfDocument.Pages[pageNumber].Rect.URY - pointsCollection[0].Y);
            }
            else
            {
                topCoordinate = yCoordinate;
            }
        }

        return topCoordinate;
    }

    /// <summary>
    /// Polylines and polygons use an empty separator, so segments follow one another directly, as
    /// in M10,92l10,20l5,-4.
    /// </summary>
    private string GetVerticesString(PolyAnnotation polylineAnnotation)
    {
        Point[] pointsCollection = polylineAnnotation.Vertices;
        return GetSvgPath(polylineAnnotation.PageIndex, pointsCollection, polylineAnnotation, "");
    }

    /// <summary>
    /// Writes an SVG path with an absolute M to the first point and a relative l segment for each
    /// later point. Each dy is taken between flipped Ys, so a positive value points down the page.
    /// Example: points (10,700) and (20,680) on a poly with page URY 792 give M10,92l10,20. moveTo
    /// goes before each l, and null counts as empty. The invariant culture keeps '.' as the decimal
    /// point. An empty array throws on index 0, which is logged and returns null.
    /// </summary>
    private string GetSvgPath(int pageNumber, Point[] pointsCollection, MarkupAnnotation annotation, string moveTo)
    {
        string path = moveTo == null ? "" : moveTo;

        AnnotationLogger.Info("GetSvgPath began to calculate.");
        var annotationPath = new StringBuilder();

        try
        {
            var count = pointsCollection.Length;
            double xCoordinate = pointsCollection[0].X;
            double yCoordinate = GetCalculatedYTopCoordinate(pageNumber, pointsCollection[0].Y, annotation);
            annotationPath.Append(string.Format("M{0},{1}", xCoordinate.ToString(CultureInfo.InvariantCulture), yCoordinate.ToString(CultureInfo.InvariantCulture)));
            for (int i = 1; i < count; i++)
            {
                var itemYCoord = GetCalculatedYTopCoordinate(pageNumber, pointsCollection[i].Y, annotation) - GetCalculatedYTopCoordinate(pageNumber, pointsCollection[i - 1].Y, annotation);
                var itemXCoord = pointsCollection[i].X - pointsCollection[i - 1].X;
                annotationPath.Append(string.Format("{0}l{1},{2}", path, itemXCoord.ToString(CultureInfo.InvariantCulture), itemYCoord.ToString(CultureInfo.InvariantCulture)));
            }

            AnnotationLogger.Info("GetSvgPath has been created successfully.");
            return annotationPath.ToString();
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Failed to calculate GetSvgPath: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Writes the same kind of path for the two line endpoints, with " L" before the segment. The
    /// running x and y hold the start's values, so the single segment is the end minus the start in
    /// flipped coordinates. Each number is turned into invariant-culture text before formatting,
    /// and GetLineAnnotation parses this exact layout.
    /// </summary>
    private string GetSvgPathForLine(int pageNumber, LineAnnotation lineAnnotation)
    {
        AnnotationLogger.Info("GetSvgPathForLine began to calculate.");
        var pointsCollection = new Point[2];
        pointsCollection[0] = lineAnnotation.Starting;
        pointsCollection[1] = lineAnnotation.Ending;
        var annotationPath = new StringBuilder();

        try
        {
            var count = pointsCollection.Length;
            double xCoordinate = pointsCollection[0].X;
            double yCoordinate = GetCalculatedYTopCoordinate(pageNumber, pointsCollection[0].Y, lineAnnotation);
            annotationPath.Append(string.Format("M{0},{1}",
                    string.Format("{0:N5}", xCoordinate.ToString(CultureInfo.InvariantCulture)),
                    string.Format("{0:N5}", yCoordinate.ToString(CultureInfo.InvariantCulture))));

            for (int i = 1; i < count; i++)
            {
                yCoordinate = GetCalculatedYTopCoordinate(pageNumber, pointsCollection[i].Y, lineAnnotation) - yCoordinate;
                xCoordinate = pointsCollection[i].X - xCoordinate;
                annotationPath.Append(string.Format(" L{0},{1}",
                            string.Format("{0:N5}", xCoordinate.ToString(CultureInfo.InvariantCulture)),
                            string.Format("{0:N5}", yCoordinate.ToString(CultureInfo.InvariantCulture))));
            }

            AnnotationLogger.Info("GetSvgPathForLine has been created successfully.");
            return annotationPath.ToString();
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Failed to calculate GetSvgPathForLine: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Turns reply annotations into FileEntry items made of contents, date and title, in list
    /// order. An empty list returns null rather than an empty list, and any exception also gives
    /// null.
    /// </summary>
    private List<FileEntry> GetReplies(List<MarkupAnnotation> replies)
    {
        List<FileEntry> replyMessages;
        List<FileEntry> replyListTest = new List<FileEntry>();
        try
        {
            if (replies.Count < 1)
            {
                return null;
            }

            foreach (MarkupAnnotation markupAnnotation in replies)
            {
                // A CreationDate that formats as 00010101 is the year-1 default value, meaning no
                // creation date is present, so Modified is used instead.
                var replyMessage = new FileEntry(
                        markupAnnotation.Contents,
                        (markupAnnotation.CreationDate.ToString("yyyyMMdd").Equals("00010101") ? markupAnnotation.Modified : markupAnnotation.CreationDate),
                        markupAnnotation.Title);

                replyListTest.Add(replyMessage);
            }

            replyMessages = replyListTest;
        }
        catch (Exception)
        {
            replyMessages = null;
        }

        return replyMessages;
    }

    /// <summary>
    /// Provides a custom method for getting line string representation
    /// </summary>
    /// <param name="pointsCollection">Annotation points</param>
    /// <returns>
    /// The string value that will represent points
    /// </returns>
    private static string GetListOfLines(Point[] pointsCollection)
    {
        string coordinates = "[";
        foreach (Point point in pointsCollection)
        {
            // Each point becomes an object with X and Y members; for example, points (1,2) and
            // (3,4) produce [{"X":1,"Y":2},{"X":3,"Y":4}].
            coordinates = coordinates + "{\"X\":" + point.X.ToString() + ",\"Y\":" + point.Y.ToString() + "},";
        }

        // Drops the comma left after the last point before the closing bracket is added.
        coordinates = coordinates.Remove(coordinates.Length - 1);
        coordinates = coordinates + "]";
        return coordinates;
    }
}
