/*
 * Turns the shapes of an Aspose.Diagram Visio document into AnnotationInfo records. Extract walks
 * every page and every shape in order, asks ExtractAnnotation to classify each one from its master
 * name, fill colour and text, and keeps the non-null results tagged with their page index.
 * Box-shaped kinds get their bounds from CalculateBoundaries, which converts the shape's centre
 * pin and size through RectConvert. Polylines get an SVG path string from SvgPath, which also sets
 * the box and converts each vertex through PointConvert. A failure inside one shape only drops
 * that shape, while a failure in the page loop aborts the whole extraction with an
 * AnnotatorException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Globalization;
using Aspose.Diagram;
using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using Domain = GalnoRas.Annotation.Domain;

///<summary>Annotation for Microsoft Visio diagrams.</summary>
internal sealed class AnnotationExtractor
{
    private readonly CultureInfo culture;
    private readonly IStringFormatter resources;
    /// <summary>
    /// Maps a master's universal name (NameU) to an annotation kind. Arrow and Distance entries are
    /// looked up here but are later rejected by the switch in ExtractAnnotation.
    /// </summary>
    private readonly Dictionary<string, AnnotationType> masterTypeByName = new Dictionary<string, AnnotationType>
    {
        { "Simple Arrow", AnnotationType.Arrow },
        { "Rectangle", AnnotationType.Area },
        { "Multi-Line", AnnotationType.Polyline },
        { "Simple Double Arrow", AnnotationType.Distance }
    };

    /// <summary>
    /// The culture is used only to localize the message of the AnnotatorException thrown when
    /// extraction fails.
    /// </summary>
    public AnnotationExtractor(CultureInfo culture)
    {
        this.culture = culture;
        this.resources = new LocalizedResources();
    }

    /// <summary>
    /// Extracts annotations from application embedded Diagram document.
    /// </summary>
    public AnnotationInfo[] ExtractAnnotations(Aspose.Diagram.Diagram diagram)
    {
        return Extract(diagram);
    }

    /// <summary>
    /// Extracts annotations from loaded diagram document.
    /// </summary>
    private AnnotationInfo[] Extract(Aspose.Diagram.Diagram diagram)
    {
        AnnotationLogger.Debug("Extract annotations");
        try
        {
            var annotations = new List<AnnotationInfo>();

            // Loop pages in diagram
            for (int i = 0; i < diagram.Pages.Count; i++)
            {

                var page = diagram.Pages[i];
                int shapesCount = page.Shapes.Count;

                // Loop shapes in page
                for (int j = 0; j < shapesCount; ++j)
                {
                    var curShape = page.Shapes[j];
                    var shapeAnnotation = ExtractAnnotation(curShape);
                    if (shapeAnnotation != null)
                    {
                        // Page numbers are zero-based, so shapes on the first page get 0.
                        shapeAnnotation.PageNumber = i;
                        annotations.Add(shapeAnnotation);
                    }
                }
            }

            return annotations.ToArray();
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Cannot extract annotations from the document." + ex.Message);
            // Any exception from page or shape access is logged and wrapped, so callers see only
            // an AnnotatorException with the original as its inner exception.
            throw new GalnoRas.Annotation.Exception.AnnotatorException(this.resources.FormatText("FAILED.TO.EXTRACT.ANNOTATIONS.FROM.DIAGRAM", this.culture), ex);
        }
    }

    private AnnotationInfo ExtractAnnotation(Shape curShape)
    {
        var annotation = new AnnotationInfo();
        try
        {
            // If the shape has no master object, this access throws and the catch below returns
            // null for the shape.
            if (masterTypeByName.ContainsKey(curShape.Master.NameU))
            {
                // Classification order matters. An exact black foreground fill string makes the
                // shape a redaction whatever its master. Only otherwise does more than one text
                // entry make it a text field, and the master map decides last.
                if (curShape.Fill.FillForegnd.Value == "#000000")
                {
                    annotation.Type = AnnotationType.ResourcesRedaction;
                }
                else if (curShape.Text.Value.Count > 1)
                {
                    annotation.Type = AnnotationType.TextField;
                }
                else
                {
                    annotation.Type = masterTypeByName[curShape.Master.NameU];
                }

                switch (annotation.Type)
                {
                    case AnnotationType.Area:
                        CalculateBoundaries(curShape, annotation);
                        break;
                    case AnnotationType.ResourcesRedaction:
                        CalculateBoundaries(curShape, annotation);
                        annotation.BackgroundColor = System.Drawing.Color.Black.ToArgb();
                        break;
                    case AnnotationType.TextField:
                        CalculateBoundaries(curShape, annotation);
                        // The field text comes from the second entry of the shape's text
                        // collection, which the Count > 1 test above guarantees exists.
                        annotation.FieldText = curShape.Text.Value.Text[1].ToString();
                        break;
                    case AnnotationType.Polyline:
                        // Polylines get no box here: SvgPath sets the box itself and returns null
                        // if building the path fails.
                        annotation.SvgPath = SvgPath(curShape, annotation);
                        break;
                    // Arrow and Distance, though present in the master map, fall here, and the
                    // shape yields no annotation.
                    default:
                        return null;
                }

                // Opacity is the complement of the line colour transparency when that value lies
                // in [0,1], e.g. 0.25 gives 0.75. Any value outside that range gives 0.
                if (curShape.Line.LineColorTrans.Value >= 0 && curShape.Line.LineColorTrans.Value <= 1)
                {
                    annotation.Opacity = 1 - curShape.Line.LineColorTrans.Value;
                }
                else
                {
                    annotation.Opacity = 0;
                }
            }

        }
        catch (System.Exception)
        {
            // A failure on one shape is swallowed, so the remaining shapes of the page are still
            // processed.
            return null;
        }
        return annotation;
    }

    private Domain.Rectangle RectConvert(Domain.Rectangle rectangle, double pageHeight)
    {
        // Converts a centre-based rectangle in page units to a corner-based one. Half the size is
        // subtracted from the centre and the Y axis is flipped against the page height. Every
        // value then has a fixed offset removed and is divided by a fixed scale of 0.0137.
        var x = ((rectangle.X - rectangle.Width / 2) - 0.0274f) / 0.0137f;
        var y = (Convert.ToSingle(pageHeight) - rectangle.Y - rectangle.Height / 2 - 0.0274f) / 0.0137f;
        var width = (rectangle.Width / 0.0137f);
        var height = (rectangle.Height / 0.0137f);
        return new Domain.Rectangle(x, y, width, height);
    }

    /// <summary>
    /// Calculates shape boundaries.
    /// </summary>
    /// <param name="shape">The shape.</param>
    /// <param name="annotationInfo">The shape info.</param>
    private void CalculateBoundaries(Shape shape, AnnotationInfo annotationInfo)
    {
        // PinX and PinY give the shape's centre, which RectConvert turns into the corner; the page
        // height comes from the shape's own page sheet.
        annotationInfo.Box = RectConvert(new Domain.Rectangle(
            (float)shape.XForm.PinX.Value, (float)shape.XForm.PinY.Value, (float)shape.XForm.Width.Value, (float)shape.XForm.Height.Value), shape.Page.PageSheet.PageProps.PageHeight.Value);
    }

    private Domain.Point PointConvert(double x, double y, double width, double height, double pageHeight)
    {
        // Shifts a point by half the given size, flips Y against the page height, then subtracts
        // fixed offsets. Every vertex of one shape gets the same shift, so X differences are kept
        // and Y differences change sign.
        var fromX = x + width / 2;
        var fromY = pageHeight - y - height / 2;

        var adjustX = fromX - 0.3014000002294779d;
        var adjustY = fromY - 0.47950000036507845d;
        return new Domain.Point(adjustX, adjustY);
    }

    private string SvgPath(Shape shape, AnnotationInfo annotationInfo)
    {
        var svgCoordinatesBuilder = new StringBuilder();

        try
        {
            // The path starts at the first MoveTo of the first geometry section. A shape with no
            // geometry or no MoveTo throws, and SvgPath returns null.
            var points = new List<Domain.Point> { new Domain.Point(shape.Geoms[0].CoordinateCol.MoveToCol[0].X.Value, shape.Geoms[0].CoordinateCol.MoveToCol[0].Y.Value) };
            var box = RectConvert(new Domain.Rectangle(Convert.ToSingle(shape.XForm.PinX.Value),
                Convert.ToSingle(shape.XForm.PinY.Value), Convert.ToSingle(shape.XForm.Width.Value),
                Convert.ToSingle(shape.XForm.Height.Value)), shape.Page.PageSheet.PageProps.PageHeight.Value);
            annotationInfo.Box = box;
            // Each LineTo vertex is appended in order after the start point.
            foreach (LineTo lineToCol in shape.Geoms[0].CoordinateCol.LineToCol)
            {
                points.Add(new Domain.Point(lineToCol.X.Value, lineToCol.Y.Value));
            }

            var convertedPoints = new List<Domain.Point>();
            foreach (var obj in points)
            {
                // The converted box's width and height, not the raw XForm size, are passed as the
                // shift.
                convertedPoints.Add(PointConvert(obj.X, obj.Y, box.Width, box.Height, shape.Page.PageSheet.PageProps.PageHeight.Value));
            }

            var num1 = convertedPoints.Count;

            // The first point is written as an absolute SVG moveto using invariant-culture
            // numbers, so decimal separators stay dots.
            svgCoordinatesBuilder.Append(string.Format("M{0},{1}",
                                                 convertedPoints[0].X.ToString(CultureInfo.InvariantCulture),
                                                 convertedPoints[0].Y.ToString(CultureInfo.InvariantCulture)));

            for (var index = 1; index < num1; ++index)
            {
                // Every later point is written as a relative lineto holding its difference from
                // the previous point. For converted points (1,2) then (4,6), the path is M1,2l3,4.
                var num2 = convertedPoints[index].Y - convertedPoints[index - 1].Y;
                var num3 = convertedPoints[index].X - convertedPoints[index - 1].X;
                svgCoordinatesBuilder.Append(string.Format("{0}l{1},{2}", "", num3.ToString(CultureInfo.InvariantCulture),
                                                     num2.ToString(CultureInfo.InvariantCulture)));
            }
            AnnotationLogger.Info("SvgPath has been created successfully.");

            return svgCoordinatesBuilder.ToString();
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Failed to calculate SvgPath: " + ex.Message);

            // Errors are logged and reported as a null path rather than thrown.
            return null;
        }
    }
}
