/*
 * Reads a slide presentation and turns its comments and some of its shapes into an array of
 * AnnotationInfo objects. Extract hands the document to GetAnnotations, which runs every comment
 * of every comment author through FromComment and then every shape on every slide through
 * FromShape. FromShape chooses a converter by shape kind. Rectangles go to FromAutoShape, straight
 * lines and connectors go to FromShapeL, and groups go to FromGroupShape, which builds an SVG
 * polyline path with DefaultSvgPathString. Page numbers are zero-based slide numbers, and shapes
 * that convert to null are left out.
 */
using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Exception;
using Aspose.Slides;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Rectangle = GalnoRas.Annotation.Domain.Rectangle;
using Point = GalnoRas.Annotation.Domain.Point;

internal sealed class AnnotationExtractor2
{
    #region Fields
    /// <summary>
    /// Used only to choose the language of the message in the AnnotatorException raised when
    /// extraction fails.
    /// </summary>
    private readonly CultureInfo _culture;
    private readonly IStringFormatter _languageResource;
    public AnnotationExtractor2(CultureInfo culture)
    {
        _culture = culture;
        _languageResource = new LocalizedResources();
    }

    #endregion
    #region Public Methods
    public AnnotationInfo[] Extract(Presentation document)
    {
        return GetAnnotations(document);
    }
    #endregion
    #region Methods
    /// <summary>
    /// Comments come first in the result, in author order, followed by shape annotations in slide
    /// and shape order. Any exception thrown during the walk is logged and rethrown as an
    /// AnnotatorException with the original as its inner exception. Callers therefore get either
    /// the whole array or nothing.
    /// </summary>
    private AnnotationInfo[] GetAnnotations(Presentation document)
    {
        AnnotationLogger.Debug(string.Format("Extract annotations"));
        try
        {
            var annotationInfos = new List<AnnotationInfo>();

            // Extract comments
            foreach (ICommentAuthor author in document.CommentAuthors)
            {
                foreach (IComment comment in author.Comments)
                {
                    annotationInfos.Add(this.FromComment(comment));
                }
            }

            // Extract annotations from shapes
            foreach (ISlide slide in document.Slides)
            {
                int count = slide.Shapes.Count;
                for (int i = 0; i < count; i++)
                {
                    // Get Shape
                    IShape shape = slide.Shapes[i];

                    // Create Annotation
                    AnnotationInfo info = this.FromShape(shape);

                    // Add Annotation
                    if (info != null)
                    {
                        // FromShape does not set a page, so the page is set here from the slide;
                        // for example, SlideNumber 1 becomes page 0.
                        info.PageNumber = slide.SlideNumber - 1;
                        annotationInfos.Add(info);
                    }
                }
            }
            return annotationInfos.ToArray();
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error(("Cannot extract annotations from the document." + ex.Message));
            throw new AnnotatorException(this._languageResource.FormatText("FAILED.TO.EXTRACT.ANNOTATIONS.FROM.SLIDES", this._culture), ex);
        }
    }

    /// <summary>
    /// A comment becomes a Point annotation whose box has zero width and height at the comment's
    /// position, on the zero-based page of its own slide.
    /// </summary>
    private AnnotationInfo FromComment(IComment comment)
    {
        AnnotationInfo annotationInfo = new AnnotationInfo();
        annotationInfo.PageNumber = comment.Slide.SlideNumber - 1;
        annotationInfo.CreatedOn = comment.CreatedTime;
        annotationInfo.CreatorName = comment.Author.Name;
        annotationInfo.FieldText = comment.Text;
        annotationInfo.Box = new Rectangle(comment.Position.X, comment.Position.Y, 0, 0);
        annotationInfo.Type = AnnotationType.Point;
        return annotationInfo;
    }
    /// <summary>
    ///     Extract annotation from shape
    /// </summary>
    /// <param name="shape">
    ///     Slide shape
    /// </param>
    private AnnotationInfo FromShape(IShape shape)
    {
        // The casts are tested in order: AutoShape first, then Connector, then GroupShape. Any
        // other kind of shape yields null.
        AnnotationInfo annotationInfo = null;

        // Types to create annotation
        AutoShape asShapeForTextField = shape as AutoShape;
        var asLine = shape as Connector;
        var grp = shape as GroupShape;

        // Any exception raised while converting is swallowed and the shape is returned as null, so
        // GetAnnotations skips it. One example is a group child that is not a Shape.
        try
        {
            // Need to check what kind of shape it is: watermark (TextField) or ResourcesRedaction (rectangle)
            if (asShapeForTextField != null)
            {
                // Line and line with arrow
                switch (asShapeForTextField.ShapeType)
                {
                    case ShapeType.Rectangle:
                        annotationInfo = this.FromAutoShape(asShapeForTextField);
                        break;
                    case ShapeType.Line:
                    case ShapeType.StraightConnector1:
                        annotationInfo = this.FromShapeL(asShapeForTextField);
                        break;
                    default:
                        annotationInfo = null;
                        break;
                }
            }
            else if (asLine != null)
            {
                // Connectors of any shape type other than Line or StraightConnector1 produce no
                // annotation.
                ShapeType shapeType = asLine.ShapeType;
                if (shapeType == ShapeType.Line || shapeType == ShapeType.StraightConnector1)
                {
                    annotationInfo = this.FromShapeL(asLine);
                }
                else
                {
                    annotationInfo = null;
                }
            }
            else if (grp != null)
            {
                annotationInfo = this.FromGroupShape(grp);
            }
            return annotationInfo;
        }
        catch (System.Exception ex)
        {
            return null;
        }
    }
    private AnnotationInfo FromAutoShape(AutoShape shape)
    {
        AnnotationInfo result = new AnnotationInfo();

        result.Type = AnnotationType.Area;
        result.Box = new Rectangle(shape.X, shape.Y, shape.Width, shape.Height);
            result.PenColor = shape.LineFormat.FillFormat.SolidFillColor.Color.ToArgb();
        // An alpha below 255 maps to alpha/255, so 128 gives about 0.502. A fully opaque outline
        // with alpha 255 is reported as 0.5.
        result.Opacity = shape.LineFormat.FillFormat.SolidFillColor.Color.A != 255 ? Convert.ToSingle(shape.LineFormat.FillFormat.SolidFillColor.Color.A) / 255 : 0.5;
        if (shape.TextFrame.Text != "")
        {
            result.Text = shape.TextFrame.Text;

            // Font settings come only from the first portion of the first paragraph. Arial is used
            // when no Latin font is set, and size 12 is used when the font height is NaN.
            result.FontFamily = shape.TextFrame.Paragraphs[0].Portions[0].PortionFormat.LatinFont != null ? shape.TextFrame.Paragraphs[0].Portions[0].PortionFormat.LatinFont.FontName : "Arial";
            result.FontSize = !float.IsNaN(shape.TextFrame.Paragraphs[0].Portions[0].PortionFormat.FontHeight) ? shape.TextFrame.Paragraphs[0].Portions[0].PortionFormat.FontHeight : 12;
            result.FontColor = shape.TextFrame.Paragraphs[0].Portions[0].PortionFormat.FillFormat.SolidFillColor.Color.ToArgb();

            // A shape with any lock set is treated as a watermark, and a shape with no locks as a
            // text field.
            if (!shape.ShapeLock.NoLocks)
            {
                result.Type = AnnotationType.Watermark;
            }
            else
            {
                result.Type = AnnotationType.TextField;
            }
        }
        else
        {
            // A locked rectangle without text becomes a black redaction box, which overrides the
            // pen color read above. An unlocked one keeps the Area type set at the start.
            if (!shape.ShapeLock.NoLocks)
            {
                result.Type = AnnotationType.ResourcesRedaction;
                result.PenColor = System.Drawing.Color.Black.ToArgb();
                result.FontColor = System.Drawing.Color.Black.ToArgb();
                result.BackgroundColor = System.Drawing.Color.Black.ToArgb();
            }
        }

        return result;
    }
    /// <summary>
    /// Builds an Arrow from a line that has an Open, Stealth or Triangle head at exactly one end,
    /// with no head at the other end. Any other combination of heads returns null. The box origin
    /// is a corner of the frame, and a negative width or height extends the box left or up from
    /// that corner.
    /// </summary>
    private AnnotationInfo FromShapeL(Shape shape)
    {
        AnnotationInfo result = new AnnotationInfo();

        LineArrowheadStyle beginStyle = shape.LineFormat.BeginArrowheadStyle;
        LineArrowheadStyle endStyle = shape.LineFormat.EndArrowheadStyle;

        result.Type = AnnotationType.Arrow;
        result.PenColor = shape.LineFormat.FillFormat.SolidFillColor.Color.ToArgb();
        result.Opacity = shape.LineFormat.FillFormat.SolidFillColor.Color.A != 255 ? Convert.ToSingle(shape.LineFormat.FillFormat.SolidFillColor.Color.A) / 255 : 0.5;
        // When the head is only at the begin end, the box is anchored at the lower-left corner
        // with the height negated, and the flips are not checked. For example, X=10, Y=20, W=30,
        // H=40 gives (10, 60, 30, -40).
        if(this.isArrowInDefaultStyle(beginStyle))
        {
            if(endStyle == LineArrowheadStyle.NotDefined || endStyle == LineArrowheadStyle.None)
            {
                result.Box = new Rectangle(shape.X, shape.Y+Math.Abs(shape.Height), shape.Width, -shape.Height);
                return result;
            }
        }
        if(this.isArrowInDefaultStyle(endStyle))
        {
            if(beginStyle == LineArrowheadStyle.NotDefined || beginStyle == LineArrowheadStyle.None)
            {
                if(shape.Frame.FlipV == NullableBool.True && shape.Frame.FlipH == NullableBool.True)
                {
                    // When the frame is flipped both ways, the box is anchored at the lower-right
                    // corner with both extents negated. A frame at X=10, Y=20 sized 30 by 40 gives
                    // (40, 60, -30, -40).
                    result.Box = new Rectangle(shape.Frame.Rectangle.Right, shape.Frame.Rectangle.Top + Math.Abs(shape.Height), -shape.Width, -shape.Height);
                    return result;
                }
                else if (shape.Frame.FlipV == NullableBool.True)
                {
                    if (shape.Frame.FlipH == NullableBool.False || shape.Frame.FlipH == NullableBool.NotDefined)
                    {
                        // When the frame is flipped only vertically, the box is anchored at the
                        // lower-left corner with the height negated.
                        result.Box = new Rectangle(shape.Frame.Rectangle.X, shape.Frame.Rectangle.Top + Math.Abs(shape.Height), shape.Width, -shape.Height);
                        return result;
                    }
                }
                else if(shape.Frame.FlipH == NullableBool.True)
                {
                    if (shape.Frame.FlipV == NullableBool.False || shape.Frame.FlipV == NullableBool.NotDefined)
                    {
                        // When the frame is flipped only horizontally, the box is anchored at the
                        // upper-right corner with the width negated.
                        result.Box = new Rectangle(shape.Frame.Rectangle.Right, shape.Frame.Y, -shape.Width, shape.Height);
                        return result;
                    }
                }
                result.Box = new Rectangle(shape.X, shape.Y, shape.Width, shape.Height);
                return result;
            }
        }    
        // Reached when no end carries a qualifying head on its own, which includes lines with
        // heads at both ends or at neither end.
        return null;
    }
    private bool isArrowInDefaultStyle(LineArrowheadStyle style)
    {
        return style.Equals(LineArrowheadStyle.Open) || style.Equals(LineArrowheadStyle.Stealth) || style.Equals(LineArrowheadStyle.Triangle);
    }
    /// <summary>
    /// Turns a group into a Polyline. Each child adds its top-left corner as one vertex, in the
    /// group's child order, and the box is the group's own frame. Opacity follows the same alpha
    /// rule as rectangles, read from the group's outline.
    /// </summary>
    private AnnotationInfo FromGroupShape(GroupShape shape)
    {
        AnnotationInfo result = new AnnotationInfo();
        List<Point> points = new List<Point>();

        foreach (IShape annot in shape.Shapes)
        {
            // A child that is not a Shape throws here, and FromShape then drops the whole group.
            Shape s = (Shape)annot;
            points.Add(new Point(s.X, s.Y));
        }

        result.Type = AnnotationType.Polyline;
        result.SvgPath = this.DefaultSvgPathString(points.ToArray());
        result.Opacity = shape.LineFormat.FillFormat.SolidFillColor.Color.A != 255 ? Convert.ToSingle(shape.LineFormat.FillFormat.SolidFillColor.Color.A) / 255 : 0.5;
        result.Box = new Rectangle(shape.X, shape.Y, shape.Width, shape.Height);

        return result;
    }
    /// <summary>
    /// Writes an absolute move to the first point, then one relative line per later point.
    /// Invariant culture makes decimals use a dot; for example, (0,0), (10,5), (15,5) becomes
    /// M0,0l10,5l5,0. An empty array throws on points[0], which is logged and returned as null,
    /// leaving SvgPath null.
    /// </summary>
    private string DefaultSvgPathString(Point[] points)
    {
        try
        {
            int i;
            var pathBuilder = new StringBuilder();
            var count = points.Length;
            double num2 = points[0].X;
            var num = points[0].Y;
            pathBuilder.Append(string.Format("M{0},{1}", num2.ToString(CultureInfo.InvariantCulture), num.ToString(CultureInfo.InvariantCulture)));
            for (i = 1; i < count; i++)
            {
                var num5 = points[i].Y - points[i - 1].Y;
                var num4 = points[i].X - points[i - 1].X; ;
                pathBuilder.Append(string.Format("{0}l{1},{2}",
                                                 "",
                                                 num4.ToString(CultureInfo.InvariantCulture),
                                                 num5.ToString(CultureInfo.InvariantCulture)));
            }

            AnnotationLogger.Info("SvgPath has been created successfully.");
            return pathBuilder.ToString();
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Failed to calculate SvgPath: " + ex.Message);
            return null;
        }
    }
    #endregion
}
