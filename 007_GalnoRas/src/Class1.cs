/*
 * Edits Visio diagrams through Aspose.Diagram, alongside several small helpers.
 * VisioAnnotationExporter opens a diagram from a caller's stream, then either removes shapes built
 * from its own master names or adds one shape per annotation, and saves the result into a new
 * MemoryStream. The add path loads a master from an embedded .vss resource the first time a
 * diagram needs it. Each shape's position comes from converting annotation boxes and points with
 * fixed scale factors and flipping Y against the page height. The other types are a license-state
 * flag guarded by a shared lock, byte-array helpers, process-wide static settings, a key-table
 * cipher, guarded lookups over a stored annotation file, a title/content holder, a path-resolver
 * contract and a fixed culture list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.Linq;
using System.Xml.XPath;

/// <summary>
/// Holds one flag that records the outcome of the last license load; each load path builds a fresh
/// LicenseLoader2 and stores its own result in that flag.
/// </summary>
internal sealed class AnnotationLoader
{
    private bool loaded;

    public AnnotationLoader()
    {
    }

    /// <summary>
    /// Static, so the lock is shared by every AnnotationLoader instance and at most one file load
    /// runs at a time in the process.
    /// </summary>
    private static readonly object syncRoot = new object();

    public bool IsLoaded()
    {
        return loaded;
    }

    private void SetLoaded(bool value)
    {
        loaded = value;
    }

    /// <summary>
    /// FileMode.Open requires the file to exist; if opening it fails, the exception reaches the
    /// caller and the finally blocks still release the lock. Failures inside validation never
    /// escape, because LoadFromStream swallows them.
    /// </summary>
    public void LoadFromFile(string path, ProductInfo2 info)
    {
        object lockObject;
        System.Threading.Monitor.Enter(lockObject = syncRoot);
        try
        {
            // The stream is disposed in the inner finally, whether or not validation succeeds.
            FileStream stream = new FileStream(path, FileMode.Open);
            try
            {
                LoadFromStream(new StreamReaderWrapper(stream), info);
            }
            finally
            {
                stream.Dispose();
            }
        }
        finally
        {
            System.Threading.Monitor.Exit(lockObject);
        }
    }

    /// <summary>
    /// Sets the flag to ValidateLicense's return value, and any exception from validation sets it
    /// to false instead of propagating. This method takes no lock itself; only calls that come
    /// through LoadFromFile are serialized.
    /// </summary>
    public void LoadFromStream(StreamReaderWrapper reader, ProductInfo2 info)
    {
        LicenseLoader2 licenseLoader = new LicenseLoader2();
        try
        {
            SetLoaded(licenseLoader.ValidateLicense(reader, info));
        }
        catch
        {
            SetLoaded(false);
        }
    }

    /// <summary>
    /// The flag becomes true only after LoadLicense returns; if LoadLicense throws, the flag keeps
    /// its previous value.
    /// </summary>
    public void Initialize()
    {
        LicenseLoader2 licenseLoader = new LicenseLoader2();
        licenseLoader.LoadLicense();
        SetLoaded(true);
    }

    /// <summary>
    /// Like Initialize, but the load is driven by the given info, and the flag is set to true only
    /// when LoadLicenseFromSource returns normally.
    /// </summary>
    public void ApplyData(ProductInfo2 info)
    {
        LicenseLoader2 licenseLoader = new LicenseLoader2();
        licenseLoader.LoadLicenseFromSource(info);
        SetLoaded(true);
    }
}

internal sealed class ByteArrayUtil
{
    public ByteArrayUtil()
    {
    }

    /// <summary>
    /// Skips zero bytes but always keeps at least the last byte. For example, {0,0,5} becomes {5}
    /// and {0,0} becomes {0}. If the first byte is nonzero, the same array instance is returned
    /// rather than a copy.
    /// </summary>
    public static byte[] TrimLeadingZeros(byte[] data)
    {
        int index = 0;
        // The index + 1 < Length test stops the scan at the last element, so an all-zero array
        // keeps one byte.
        while (data[index] == 0 && index + 1 < data.Length)
        {
            index++;
        }
        if (index > 0)
        {
            byte[] result = new byte[data.Length - index];
            Buffer.BlockCopy(data, index, result, 0, result.Length);
            return result;
        }
        return data;
    }

    /// <summary>
    /// Copies data into the right end of a new zeroed array: {7,9} padded to 4 gives {0,0,7,9}. The
    /// caller must pass length &gt;= data.Length, otherwise the destination offset is negative and
    /// BlockCopy throws.
    /// </summary>
    public static byte[] PadLeft(byte[] data, int length)
    {
        byte[] result = new byte[length];
        Buffer.BlockCopy(data, 0, result, result.Length - data.Length, data.Length);
        return result;
    }

    /// <summary>
    /// Passes the data to the given transformer's lw method and returns its result unchanged.
    /// </summary>
    public static byte[] Transform(ByteTransformer transformer, byte[] data)
    {
        return transformer.lw(data);
    }
}

/// <summary>
/// Culture selects the language of the error messages built from resource keys. Every public entry
/// point rewinds the input stream to 0, wraps open failures in CorruptedOrDamagedFileException, and
/// returns a new MemoryStream.
/// </summary>
internal sealed class VisioAnnotationExporter : IAnnotationRenderer
{
    private readonly System.Globalization.CultureInfo culture;
    private readonly IStringFormatter resources;
    /// <summary>
    /// These master names serve two purposes: they choose which master each annotation type uses
    /// when added, and they identify which shapes to strip on export. Area, TextField and
    /// ResourcesRedaction all share "Rectangle". Point has no entry, so any lookup here with that
    /// type throws KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<global::GalnoRas.Annotation.Domain.AnnotationType, string> masterNames = new Dictionary<global::GalnoRas.Annotation.Domain.AnnotationType, string>
    {
        { global::GalnoRas.Annotation.Domain.AnnotationType.Arrow, "Simple Arrow" },
        { global::GalnoRas.Annotation.Domain.AnnotationType.Area, "Rectangle" },
        { global::GalnoRas.Annotation.Domain.AnnotationType.TextField, "Rectangle" },
        { global::GalnoRas.Annotation.Domain.AnnotationType.ResourcesRedaction, "Rectangle" },
        { global::GalnoRas.Annotation.Domain.AnnotationType.Polyline, "Multi-Line" },
        { global::GalnoRas.Annotation.Domain.AnnotationType.Distance, "Simple Double Arrow" },
    };

    /// <summary>
    /// The default constructor fixes message formatting to en-US.
    /// </summary>
    public VisioAnnotationExporter()
    {
        culture = new System.Globalization.CultureInfo("en-US");
        resources = new LocalizedResources();
    }

    public VisioAnnotationExporter(System.Globalization.CultureInfo culture)
    {
        this.culture = culture;
        resources = new LocalizedResources();
    }

    /// <summary>
    /// Strips annotation shapes and always saves as VSDX, whatever format the input had.
    /// </summary>
    public Stream ExportDiagram(Stream stream)
    {
        global::Aspose.Diagram.Diagram diagram;
        try
        {
            // Rewinding lets a stream the caller has already read or written be parsed from its
            // start.
            stream.Seek(0, SeekOrigin.Begin);
            diagram = new global::Aspose.Diagram.Diagram(stream);
        }
        catch (System.Exception ex)
        {
            global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Cannot open diagram file.");
            throw new global::GalnoRas.Annotation.Exception.CorruptedOrDamagedFileException(resources.FormatText("CANNOT.OPEN.DIAGRAM", culture), ex);
        }
        return SaveWithoutAnnotations(diagram);
    }

    private Stream SaveWithoutAnnotations(global::Aspose.Diagram.Diagram diagram)
    {
        RemoveAnnotationShapes(diagram);
        Stream result = new MemoryStream();
        diagram.Save(result, global::Aspose.Diagram.SaveFileFormat.VSDX);
        return result;
    }

    /// <summary>
    /// Matching shapes are collected first and removed afterwards, so removal does not shift
    /// indexes during the scan. Matching is by master NameU only, so any page shape based on a
    /// master named "Rectangle", "Simple Arrow" and so on is removed, including ones not created
    /// here.
    /// </summary>
    private void RemoveAnnotationShapes(global::Aspose.Diagram.Diagram diagram)
    {
        List<global::Aspose.Diagram.Shape> shapesToRemove = new List<global::Aspose.Diagram.Shape>();
        foreach (global::Aspose.Diagram.Page page in diagram.Pages)
        {
            int count = page.Shapes.Count;
            for (int index = 0; index < count; index++)
            {
                if (page.Shapes[index].Master != null && masterNames.ContainsValue(page.Shapes[index].Master.NameU))
                {
                    shapesToRemove.Add(page.Shapes[index]);
                }
            }
            // Runs once per page, so each page removes only the shapes it collected.
            foreach (global::Aspose.Diagram.Shape shape in shapesToRemove)
            {
                page.Shapes.Remove(shape);
            }
            // Resets the list so the next page does not try to remove shapes that belong to this
            // page.
            shapesToRemove = new List<global::Aspose.Diagram.Shape>();
        }
    }

    public Stream AddAnnotations(Stream stream, List<global::GalnoRas.Annotation.Domain.AnnotationInfo> annotations)
    {
        return AddAnnotations(stream, annotations, new SourceInfo());
    }

    /// <summary>
    /// The output format follows sourceInfo.GetOwner() through GetSaveFormat. The single-argument
    /// overload passes a new SourceInfo, so its format is whatever that default yields.
    /// </summary>
    public Stream AddAnnotations(Stream stream, List<global::GalnoRas.Annotation.Domain.AnnotationInfo> annotations, SourceInfo sourceInfo)
    {
        global::Aspose.Diagram.LoadOptions loadOptions = new global::Aspose.Diagram.LoadOptions();
        global::Aspose.Diagram.Diagram diagram;
        try
        {
            stream.Seek(0, SeekOrigin.Begin);
            diagram = new global::Aspose.Diagram.Diagram(stream, loadOptions);
        }
        catch (System.Exception ex)
        {
            global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Cannot open diagram file.");
            throw new global::GalnoRas.Annotation.Exception.CorruptedOrDamagedFileException(resources.FormatText("CANNOT.OPEN.DIAGRAM", culture), ex);
        }
        return SaveWithAnnotations(diagram, annotations, sourceInfo.GetOwner());
    }

    /// <summary>
    /// Any failure while adding shapes or saving is logged and rethrown as AnnotatorException.
    /// Single-annotation failures do not reach this point, because AddAnnotationShapes catches them
    /// first.
    /// </summary>
    private Stream SaveWithAnnotations(global::Aspose.Diagram.Diagram diagram, IEnumerable<global::GalnoRas.Annotation.Domain.AnnotationInfo> annotations, DocumentFormat format)
    {
        try
        {
            AddAnnotationShapes(diagram, annotations);
            global::Aspose.Diagram.SaveFileFormat saveFormat = GetSaveFormat(format);
            Stream result = new MemoryStream();
            diagram.Save(result, saveFormat);
            return result;
        }
        catch (System.Exception ex)
        {
            global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Cannot add annotations to the diagram." + ex.Message);
            throw new global::GalnoRas.Annotation.Exception.AnnotatorException(resources.FormatText("CANNOT.ADD.ANNOTATIONS.TO.DIAGRAM", culture), ex);
        }
    }

    public global::GalnoRas.Annotation.Domain.AnnotationInfo[] ExtractAnnotations(Stream stream)
    {
        global::Aspose.Diagram.Diagram diagram;
        try
        {
            stream.Seek(0, SeekOrigin.Begin);
            diagram = new global::Aspose.Diagram.Diagram(stream);
        }
        catch (System.Exception ex)
        {
            global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Cannot open diagram file.");
            throw new global::GalnoRas.Annotation.Exception.CorruptedOrDamagedFileException(resources.FormatText("CANNOT.OPEN.DIAGRAM", culture), ex);
        }
        AnnotationExtractor extractor = new AnnotationExtractor(culture);
        return extractor.ExtractAnnotations(diagram);
    }

    /// <summary>
    /// Dispatches on annotation type. Each annotation has its own try block, so one bad annotation
    /// does not stop the rest from being added.
    /// </summary>
    private void AddAnnotationShapes(global::Aspose.Diagram.Diagram diagram, IEnumerable<global::GalnoRas.Annotation.Domain.AnnotationInfo> annotations)
    {
        foreach (global::GalnoRas.Annotation.Domain.AnnotationInfo annotation in annotations)
        {
            try
            {
                switch (annotation.Type)
                {
                    case global::GalnoRas.Annotation.Domain.AnnotationType.Arrow:
                        AddArrow(diagram, annotation);
                        break;
                    case global::GalnoRas.Annotation.Domain.AnnotationType.Area:
                        AddArea(diagram, annotation);
                        break;
                    case global::GalnoRas.Annotation.Domain.AnnotationType.TextField:
                        AddTextField(diagram, annotation);
                        break;
                    case global::GalnoRas.Annotation.Domain.AnnotationType.ResourcesRedaction:
                        AddRedaction(diagram, annotation);
                        break;
                    case global::GalnoRas.Annotation.Domain.AnnotationType.Polyline:
                        AddPolyline(diagram, annotation);
                        break;
                    case global::GalnoRas.Annotation.Domain.AnnotationType.Distance:
                        AddDistance(diagram, annotation);
                        break;
                    case global::GalnoRas.Annotation.Domain.AnnotationType.Point:
                        AddPoint(diagram, annotation);
                        break;
                    default:
                        global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Unsupported type of annotation");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // A failed annotation is logged with its type and message and then skipped; the
                // caller gets no other signal.
                global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Cannot add annotation to the diagram. Type: " + annotation.Type + " " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Reuses the box placement, then fills the shape and draws its outline in solid black with a
    /// thin line.
    /// </summary>
    private void AddRedaction(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
        global::Aspose.Diagram.Shape shape = AddBoxShape(diagram, annotation);
        shape.Type = global::Aspose.Diagram.TypeValue.Shape;
        shape.Fill.FillForegnd.Value = "#000000";
        shape.Line.LineColor.Value = "#000000";
        shape.Line.LineWeight.Value = 0.01;
    }

    private void AddArea(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
        global::Aspose.Diagram.Shape shape = AddBoxShape(diagram, annotation);
        shape.Type = global::Aspose.Diagram.TypeValue.Shape;
        shape.Line.LineColor.Value = "#ff0000";
        shape.Line.LineWeight.Value = 0.01;
        // Line transparency is 1 minus opacity. For example, Opacity 0.25 gives 0.75, and a
        // missing opacity gives 0, which is opaque.
        shape.Line.LineColorTrans.Value = annotation.Opacity.HasValue ? (1 - annotation.Opacity.Value) : 0.0;
    }

    /// <summary>
    /// Shared by redaction and area annotations: it makes sure the master is present, converts the
    /// box to a centre position, adds the shape and returns it.
    /// </summary>
    private global::Aspose.Diagram.Shape AddBoxShape(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
        // A null PageNumber falls back to index 0. The value is used directly as an index into
        // diagram.Pages.
        int pageIndex = annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0;
        global::Aspose.Diagram.Page page = diagram.Pages[pageIndex];
        string masterName = masterNames[annotation.Type];
        global::Aspose.Diagram.MasterCollection masters = diagram.Masters;
        // The master is imported only when the diagram lacks it, so repeated annotations of one
        // type reuse a single copy.
        if (masters.GetMasterByName(masterName) == null)
        {
            LoadMaster(diagram, masterName);
        }
        // The page height must be read before placement, because ToDiagramRectangle measures Y
        // from the bottom of the page.
        global::GalnoRas.Annotation.Domain.Rectangle box = ToDiagramRectangle(annotation.Box, page.PageSheet.PageProps.PageHeight.Value);
        long shapeId = diagram.AddShape((double)box.X, (double)box.Y, (double)box.Width, (double)box.Height, masterName, pageIndex);
        return page.Shapes.GetShape(shapeId);
    }

    private void AddPoint(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
    }

    /// <summary>
    /// Returns the cosine of the angle between the box's bottom edge and its diagonal, using
    /// absolute width and height: |w| / sqrt(w² + h²). For w = 3 and h = 4 this gives 3/5 = 0.6.
    /// </summary>
    private double GetAngleCosine(global::GalnoRas.Annotation.Domain.Rectangle box)
    {
        double diagonalLength, sideLength;
        global::GalnoRas.Annotation.Domain.Point farCorner = new global::GalnoRas.Annotation.Domain.Point(box.X + System.Math.Abs(box.Width), box.Y + System.Math.Abs(box.Height));
        global::GalnoRas.Annotation.Domain.Point origin = new global::GalnoRas.Annotation.Domain.Point(box.X, box.Y);
        global::GalnoRas.Annotation.Domain.Point sideCorner = new global::GalnoRas.Annotation.Domain.Point(box.X + System.Math.Abs(box.Width), box.Y);
        global::GalnoRas.Annotation.Domain.Point diagonal = new global::GalnoRas.Annotation.Domain.Point(farCorner.X - origin.X, farCorner.Y - origin.Y);
        global::GalnoRas.Annotation.Domain.Point side = new global::GalnoRas.Annotation.Domain.Point(sideCorner.X - origin.X, sideCorner.Y - origin.Y);
        diagonalLength = System.Math.Sqrt(diagonal.X * diagonal.X + diagonal.Y * diagonal.Y);
        sideLength = System.Math.Sqrt(side.X * side.X + side.Y * side.Y);
        return (diagonal.X * side.X + diagonal.Y * side.Y) / (sideLength * diagonalLength);
    }

    private void AddDistance(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
    }

    /// <summary>
    /// Mirrors y within a page whose height H is scaled by 96, after first shifting y by that
    /// scaled height times page.ID. With H = 11 and ID 0 this gives 1056 − y; with ID 1, y is first
    /// reduced by 1056.
    /// </summary>
    private static double FlipY(global::Aspose.Diagram.Page page, double y)
    {
        double pageHeight = page.PageSheet.PageProps.PageHeight.Value * 96.0;
        return page.PageSheet.PageProps.PageHeight.Value * 96.0 - (y - pageHeight * page.ID);
    }

    /// <summary>
    /// Draws a straight arrow from the first two points of SvgPath. The shape is rotated by an
    /// angle chosen by direction, stretched to the distance between the points, moved to the box
    /// centre and then locked.
    /// </summary>
    private void AddArrow(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
        int pageIndex = annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0;
        global::Aspose.Diagram.Page page = diagram.Pages[pageIndex];
        string masterName = masterNames[annotation.Type];
        global::Aspose.Diagram.MasterCollection masters = diagram.Masters;
        if (masters.GetMasterByName(masterName) == null)
        {
            LoadMaster(diagram, masterName);
        }
        global::GalnoRas.Annotation.Domain.Rectangle box = ToInches(annotation.Box);
        List<global::GalnoRas.Annotation.Domain.Point> svgPoints = AnnotationShapeUtils.ParsePointString(annotation.SvgPath);
        List<global::GalnoRas.Annotation.Domain.Point> points = new List<global::GalnoRas.Annotation.Domain.Point>();
        foreach (global::GalnoRas.Annotation.Domain.Point point in svgPoints)
        {
            // Only Y is flipped; X is kept as parsed.
            points.Add(new global::GalnoRas.Annotation.Domain.Point(point.X, FlipY(page, point.Y)));
        }
        global::Aspose.Diagram.Shape shape = new global::Aspose.Diagram.Shape();
        long shapeId = diagram.AddShape(shape, masterName, pageIndex);
        diagram.Pages[pageIndex].Shapes.GetShape(shapeId).SetAngle(0);
        shape = diagram.Pages[pageIndex].Shapes.GetShape(shapeId);
        double angle = 0;
        // Only the first two parsed points are used, and SvgPath must yield at least two,
        // otherwise indexing throws.
        global::GalnoRas.Annotation.Domain.Point start = points[0];
        global::GalnoRas.Annotation.Domain.Point end = points[1];
        // Equal Y gives angle 0. For the other cases, the cosine from the box picks a base angle
        // with Acos (in radians), and fixed offsets are added according to which way X and Y
        // change from start to end.
        if (start.Y.Equals(end.Y))
        {
            angle = 0;
        }
        else if (start.Y < end.Y)
        {
            // Example: a 3×4 box gives cosine 0.6, Acos ≈ 0.9273, so when start is left of end the
            // angle is 0.9273.
            double cosine = GetAngleCosine(box);
            if (start.X < end.X)
            {
                angle = System.Math.Acos(cosine);
            }
            else if (start.X > end.X)
            {
                angle = 1.570795 + System.Math.Acos(cosine);
            }
            else
            {
                angle = 1.570795;
            }
        }
        else if (start.Y > end.Y)
        {
            double cosine = GetAngleCosine(box);
            if (start.X < end.X)
            {
                angle = System.Math.Acos(cosine) + 4.712384999999999;
            }
            else if (start.X > end.X)
            {
                angle = 3.14159 + System.Math.Acos(cosine);
            }
            else
            {
                angle = 4.712384999999999;
            }
        }
        shape.SetAngle(angle);
        // Euclidean distance between the two points. For example, (0,0) to (30,40) gives 50, so
        // the width becomes 50/96 ≈ 0.5208.
        double length = System.Math.Sqrt((start.X - end.X) * (start.X - end.X) + (start.Y - end.Y) * (start.Y - end.Y));
        diagram.Pages[pageIndex].Shapes.GetShape(shapeId).SetWidth(length / 96.0);
        // Rows 4 and 6 of the arrow master's first geometry receive the new length; this relies on
        // the row layout of the loaded arrow master.
        shape.Geoms[0].CoordinateCol.LineToCol[4].X.Value = length / 96.0;
        shape.Geoms[0].CoordinateCol.LineToCol[6].X.Value = length / 96.0;
        // Position comes from the raw annotation box, not the scaled box used for the angle.
        box = ToDiagramRectangle(annotation.Box, page.PageSheet.PageProps.PageHeight.Value);
        diagram.Pages[pageIndex].Shapes.GetShape(shapeId).Move((double)box.X, (double)box.Y);
        shape.Line.LineColorTrans.Value = annotation.Opacity.HasValue ? (1 - annotation.Opacity.Value) : 0.0;
        // Locking rotation, movement, width and text editing keeps the arrow as placed when the
        // diagram is opened in an editor.
        shape.Protection.LockRotate.Value = global::Aspose.Diagram.BOOL.True;
        shape.Protection.LockMoveX.Value = global::Aspose.Diagram.BOOL.True;
        shape.Protection.LockMoveY.Value = global::Aspose.Diagram.BOOL.True;
        shape.Protection.LockTextEdit.Value = global::Aspose.Diagram.BOOL.True;
        shape.Protection.LockWidth.Value = global::Aspose.Diagram.BOOL.True;
    }

    /// <summary>
    /// Divides each box field by 96. For example, a width of 288 becomes 3.0. AddArrow uses the
    /// result only to compute the cosine.
    /// </summary>
    private global::GalnoRas.Annotation.Domain.Rectangle ToInches(global::GalnoRas.Annotation.Domain.Rectangle box)
    {
        float width = box.Width / 96.0f;
        float height = box.Height / 96.0f;
        float left = box.X / 96.0f;
        float top = box.Y / 96.0f;
        if (System.Math.Abs(left - 0.01) < 0)
        {
            left = 0.0137f;
        }
        if (System.Math.Abs(top - 0.01) < 0)
        {
            top = 0.0137f;
        }
        return new global::GalnoRas.Annotation.Domain.Rectangle(left, top, width, height);
    }

    /// <summary>
    /// Builds a rectangle at the box centre and adds FieldText as its text. It uses the diagram's
    /// fourth style sheet (index 3) for the text and sets a thin square-cornered outline.
    /// </summary>
    private void AddTextField(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
        int pageIndex = annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0;
        global::Aspose.Diagram.Page page = diagram.Pages[pageIndex];
        string masterName = masterNames[annotation.Type];
        global::Aspose.Diagram.MasterCollection masters = diagram.Masters;
        if (masters.GetMasterByName(masterName) == null)
        {
            LoadMaster(diagram, masterName);
        }
        global::GalnoRas.Annotation.Domain.Rectangle box = ToDiagramRectangle(annotation.Box, page.PageSheet.PageProps.PageHeight.Value);
        long shapeId = diagram.AddShape((double)box.X, (double)box.Y, (double)box.Width, (double)box.Height, masterName, pageIndex);
        global::Aspose.Diagram.Shape shape = page.Shapes.GetShape(shapeId);
        shape.Type = global::Aspose.Diagram.TypeValue.Shape;
        shape.Text.Value.Add(new global::Aspose.Diagram.Txt(annotation.FieldText));
        shape.TextStyle = diagram.StyleSheets[3];
        shape.Line.LineColor.Value = "0";
        shape.Line.LineWeight.Value = 0.03;
        shape.Line.Rounding.Value = 0.0;
        shape.Line.LineColorTrans.Value = annotation.Opacity.HasValue ? (1 - annotation.Opacity.Value) : 0.0;
    }

    /// <summary>
    /// Builds a free-form line: every existing geometry row of the master's shape is marked
    /// deleted, then a fresh path is written from the annotation's points.
    /// </summary>
    private void AddPolyline(global::Aspose.Diagram.Diagram diagram, global::GalnoRas.Annotation.Domain.AnnotationInfo annotation)
    {
        int pageIndex = annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0;
        global::Aspose.Diagram.Page page = diagram.Pages[pageIndex];
        global::GalnoRas.Annotation.Domain.Rectangle box = ToDiagramRectangle(annotation.Box, page.PageSheet.PageProps.PageHeight.Value);
        List<global::GalnoRas.Annotation.Domain.Point> svgPoints = AnnotationShapeUtils.ParsePointString(annotation.SvgPath);
        List<global::GalnoRas.Annotation.Domain.Point> points = new List<global::GalnoRas.Annotation.Domain.Point>();
        foreach (global::GalnoRas.Annotation.Domain.Point point in svgPoints)
        {
            // Each point is scaled by the same factor as the box and then shifted by
            // ToDiagramPoint relative to half the box size and the page height.
            points.Add(ToDiagramPoint(point.X * 0.0137f, point.Y * 0.0137f, (double)box.Width, (double)box.Height, page.PageSheet.PageProps.PageHeight.Value));
        }
        global::Aspose.Diagram.MasterCollection masters = diagram.Masters;
        string masterName = masterNames[annotation.Type];
        if (masters.GetMasterByName(masterName) == null)
        {
            LoadMaster(diagram, masterName);
        }
        global::Aspose.Diagram.Master master = diagram.Masters.GetMasterByName(masterNames[annotation.Type]);
        master.PatternFlags = 1;
        long shapeId = diagram.AddShape((double)box.X, (double)box.Y, (double)box.Width, (double)box.Height, masterName, pageIndex);
        global::Aspose.Diagram.Shape shape = page.Shapes.GetShape(shapeId);
        // Setting Del on every MoveTo, LineTo and NURBSTo row removes the master's own outline, so
        // only the rows added below are drawn.
        foreach (global::Aspose.Diagram.Geom geom in shape.Geoms)
        {
            foreach (global::Aspose.Diagram.LineTo lineTo in geom.CoordinateCol.LineToCol)
            {
                lineTo.Del = global::Aspose.Diagram.BOOL.True;
            }
            foreach (global::Aspose.Diagram.MoveTo moveTo in geom.CoordinateCol.MoveToCol)
            {
                moveTo.Del = global::Aspose.Diagram.BOOL.True;
            }
            foreach (global::Aspose.Diagram.NURBSTo nurbsTo in geom.CoordinateCol.NURBSToCol)
            {
                nurbsTo.Del = global::Aspose.Diagram.BOOL.True;
            }
        }
        // The path starts at the first point. The loop below also adds a LineTo to that first
        // point, so the first segment has zero length.
        global::Aspose.Diagram.MoveTo startPoint = new global::Aspose.Diagram.MoveTo();
        startPoint.X.Value = points[0].X;
        startPoint.Y.Value = points[0].Y;
        shape.Geoms[0].CoordinateCol.Add(startPoint);
        foreach (global::GalnoRas.Annotation.Domain.Point point in points)
        {
            global::Aspose.Diagram.LineTo line = new global::Aspose.Diagram.LineTo();
            line.X.Value = point.X;
            line.Y.Value = point.Y;
            shape.Geoms[0].CoordinateCol.Add(line);
        }
        shape.Line.LineColorTrans.Value = annotation.Opacity.HasValue ? (1 - annotation.Opacity.Value) : 0.0;
        shape.XForm.Angle.Value = 0;
    }

    /// <summary>
    /// Maps the source format to a save format, defaulting to VSDX for any format not listed. Vss
    /// saves as VSSX and Vsd saves as VSDX. The map is rebuilt on every call.
    /// </summary>
    private global::Aspose.Diagram.SaveFileFormat GetSaveFormat(DocumentFormat format)
    {
        global::Aspose.Diagram.SaveFileFormat saveFormat = global::Aspose.Diagram.SaveFileFormat.VSDX;
        Dictionary<DocumentFormat, global::Aspose.Diagram.SaveFileFormat> formats = new Dictionary<DocumentFormat, global::Aspose.Diagram.SaveFileFormat>();
        formats.Add(DocumentFormat.Vssx, global::Aspose.Diagram.SaveFileFormat.VSSX);
        formats.Add(DocumentFormat.Vss, global::Aspose.Diagram.SaveFileFormat.VSSX);
        formats.Add(DocumentFormat.Vssm, global::Aspose.Diagram.SaveFileFormat.VSSM);
        formats.Add(DocumentFormat.Vdx, global::Aspose.Diagram.SaveFileFormat.VDX);
        formats.Add(DocumentFormat.Vsd, global::Aspose.Diagram.SaveFileFormat.VSDX);
        formats.Add(DocumentFormat.Vsdm, global::Aspose.Diagram.SaveFileFormat.VSDM);
        formats.Add(DocumentFormat.Vstm, global::Aspose.Diagram.SaveFileFormat.VSTM);
        formats.Add(DocumentFormat.Vsx, global::Aspose.Diagram.SaveFileFormat.VSX);
        formats.Add(DocumentFormat.Vtx, global::Aspose.Diagram.SaveFileFormat.VTX);
        if (formats.ContainsKey(format))
        {
            saveFormat = formats[format];
            return saveFormat;
        }
        return saveFormat;
    }

    /// <summary>
    /// Scales the box by 0.0137, then returns its centre with Y measured up from the bottom.
    /// Example: X = 100, W = 50 gives 1.37 + 0.3425 + 0.0274 = 1.7399. Y = 200, H = 40 on page
    /// height 11 gives 11 − 2.74 − 0.274 − 0.0274 = 7.9586.
    /// </summary>
    private global::GalnoRas.Annotation.Domain.Rectangle ToDiagramRectangle(global::GalnoRas.Annotation.Domain.Rectangle box, double pageHeight)
    {
        float width = box.Width * 0.0137f;
        float height = box.Height * 0.0137f;
        float left = box.X * 0.0137f;
        float top = box.Y * 0.0137f;
        left = left + width / 2 + 0.0274f;
        top = System.Convert.ToSingle(pageHeight) - top - height / 2 - 0.0274f;
        return new global::GalnoRas.Annotation.Domain.Rectangle(left, top, width, height);
    }

    /// <summary>
    /// Maps a master name to an embedded .vss resource in this assembly and adds it to the diagram
    /// under that name. An unknown name is logged and nothing is added.
    /// </summary>
    private void LoadMaster(global::Aspose.Diagram.Diagram diagram, string masterName)
    {
        string resourceName;
        switch (masterName)
        {
            case "Rectangle":
                resourceName = "GalnoRas.Annotation.Diagram.Diagram.Masters.Rectangle.vss";
                break;
            case "Simple Arrow":
                resourceName = "GalnoRas.Annotation.Diagram.Diagram.Masters.Arrow.vss";
                break;
            case "Multi-Line":
                resourceName = "GalnoRas.Annotation.Diagram.Diagram.Masters.Polyline.vss";
                break;
            case "Simple Double Arrow":
                resourceName = "GalnoRas.Annotation.Diagram.Diagram.Masters.SimpleDoubleArrow.vss";
                break;
            default:
                global::GalnoRas.Annotation.Common.Logger.AnnotationLogger.Error("Unsupported master");
                return;
        }
        Assembly assembly = Assembly.GetExecutingAssembly();
        // GetManifestResourceStream returns null if the resource name is not embedded in the
        // assembly.
        Stream masterStream = assembly.GetManifestResourceStream(resourceName);
        diagram.AddMaster(masterStream, masterName);
    }

    /// <summary>
    /// Shifts a scaled point by half the box size plus fixed offsets, and flips Y against the page
    /// height, in the same way ToDiagramRectangle does.
    /// </summary>
    private global::GalnoRas.Annotation.Domain.Point ToDiagramPoint(double x, double y, double width, double height, double pageHeight)
    {
        return new global::GalnoRas.Annotation.Domain.Point(x - width / 2 + 0.3014000002294779, pageHeight - y - height / 2 - 0.47950000036507845);
    }
}

/// <summary>
/// All state is static and shared process-wide; instances carry nothing.
/// </summary>
internal sealed class GlobalSettings
{
    private static int mode;
    private static bool enabled;
    private static bool verbose;
    private static int counter;

    /// <summary>
    /// Runs ResetDefaults once, so mode starts at 48, enabled at true and counter at 0. Verbose is
    /// never set there and starts as false.
    /// </summary>
    static GlobalSettings()
    {
        ResetDefaults();
    }

    public GlobalSettings()
    {
    }

    internal static void ResetDefaults()
    {
        mode = 48;
        enabled = true;
        counter = 0;
    }

    /// <summary>
    /// Returns 256 only when mode is 128 and enabled is false; every other combination, including
    /// the defaults, gives 4096.
    /// </summary>
    internal static int GetBufferSize()
    {
        if (mode == 128 && !enabled)
        {
            return 256;
        }
        return 4096;
    }

    internal static int GetCounter()
    {
        return counter;
    }

    internal static void ResetCounter(int value)
    {
        counter = 0;
    }

    internal static int GetMode()
    {
        return mode;
    }

    internal static void SetMode(int value)
    {
        mode = value;
    }

    internal static bool IsEnabled()
    {
        return enabled;
    }

    internal static void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal static bool IsVerbose()
    {
        return verbose;
    }

    internal static void SetVerbose(bool value)
    {
        verbose = value;
    }
}

/// <summary>
/// Derives three key arrays from the ASCII bytes of the key and rows 0–2 of CipherTables.qd. The
/// char methods then combine those arrays with the table and the input text, one position at a
/// time.
/// </summary>
internal sealed class TableCipher : CipherBase
{
    internal TableCipher(string key) : base(key)
    {
        byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
        byte[] reversedBytes = System.Text.Encoding.ASCII.GetBytes(key);
        Array.Reverse(reversedBytes, 0, reversedBytes.Length);
        // The loop length comes from the base primary key, so the key needs at least that many
        // ASCII bytes.
        for (int index = 0; index < GetPrimaryKey().Length; index++)
        {
            // Row 0 is divided by the key byte using integer division, so every key byte in range
            // must be nonzero. Row 1 is XORed with the reversed key, and row 2 is ORed with the
            // key.
            GetPrimaryKey()[index] = (byte)(CipherTables.qd[0, index] / keyBytes[index]);
            GetSecondaryKey()[index] = (byte)(CipherTables.qd[1, index] ^ reversedBytes[index]);
            GetTertiaryKey()[index] = (byte)(CipherTables.qd[2, index] | keyBytes[index]);
        }
    }

    /// <summary>
    /// XORs the text character at index with the primary key byte at the same position; text must
    /// be at least index + 1 long.
    /// </summary>
    internal override char XorChar(string text, int index)
    {
        return (char)(GetPrimaryKey()[index] ^ text[index]);
    }

    internal override char OrChar(string text, int index)
    {
        return (char)(GetSecondaryKey()[index] | CipherTables.qd[1, index]);
    }

    /// <summary>
    /// Positions 0, 3, 6 and so on mask row 0 with 100; all other positions mask row 1 with 26.
    /// </summary>
    internal override char ModChar(string text, int index)
    {
        char result = '0';
        if (index % 3 == 0)
        {
            // & binds tighter than |, so the table value is masked first and then ORed into the
            // tertiary key byte.
            result = (char)(GetTertiaryKey()[index] | CipherTables.qd[0, index] & 100);
        }
        else
        {
            result = (char)(GetTertiaryKey()[index] | CipherTables.qd[1, index] & 26);
        }
        return result;
    }

    internal override CipherBase CreateCipher(string key)
    {
        return new TableCipher(key);
    }
}

/// <summary>
/// Annotations live in the file "GalnoRas.annotations.xml" under the given storage folder. Both
/// lookups hold the monitor on vc for their whole scan, and any failure is rethrown as
/// LocalStorageException.
/// </summary>
internal sealed class AnnotationFileRepository : RepositoryBase<global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation>, global::GalnoRas.Annotation.Handler.Input.IAnnotationDataHandler, global::GalnoRas.Annotation.Handler.Input.IRepository<global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation>
{
    public AnnotationFileRepository(string storagePath) : base(Path.Combine(storagePath, "GalnoRas.annotations.xml"))
    {
    }

    /// <summary>
    /// Returns the first annotation whose Guid equals the argument by exact, case-sensitive string
    /// comparison, or null if none matches.
    /// </summary>
    public global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation GetAnnotation(string guid)
    {
        object lockObject;
        // The lock is released in finally on every exit path: a match, no match or an exception.
        System.Threading.Monitor.Enter(lockObject = vc);
        try
        {
            foreach (global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation annotation in vf())
            {
                if (annotation.Guid == guid)
                {
                    return annotation;
                }
            }
            return null;
        }
        catch (System.Exception ex)
        {
            throw new global::GalnoRas.Annotation.Common.Exception.LocalStorageException("Failed to get annotation by GUID.", ex);
        }
        finally
        {
            System.Threading.Monitor.Exit(lockObject);
        }
    }

    /// <summary>
    /// Filters by document id and, when pageNumber is given, by page. A null pageNumber returns the
    /// document's annotations on all pages, and no match gives an empty array.
    /// </summary>
    public global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation[] GetDocumentAnnotations(long documentId, int? pageNumber)
    {
        object lockObject;
        System.Threading.Monitor.Enter(lockObject = vc);
        try
        {
            List<global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation> result = new List<global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation>();
            foreach (global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation annotation in vf())
            {
                if (annotation.DocumentId != documentId)
                {
                    continue;
                }
                // Skips an annotation whose page differs from the requested page; when no page is
                // requested this test is skipped and the document filter alone applies.
                if (pageNumber.HasValue && annotation.PageNumber != pageNumber)
                {
                    continue;
                }
                result.Add(annotation);
            }
            return result.ToArray();
        }
        catch (System.Exception ex)
        {
            throw new global::GalnoRas.Annotation.Common.Exception.LocalStorageException("Failed to get document annotations.", ex);
        }
        finally
        {
            System.Threading.Monitor.Exit(lockObject);
        }
    }
}

/// <summary>
/// Plain holder for a title and a content byte array, with no validation.
/// </summary>
internal sealed class DocumentPayload
{
    private string title;
    private byte[] content;

    public DocumentPayload()
    {
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal byte[] GetContent()
    {
        return content;
    }

    /// <summary>
    /// Stores the caller's array reference, so later changes to that array show through GetContent.
    /// </summary>
    internal void SetContent(byte[] value)
    {
        content = value;
    }
}

/// <summary>
/// Contract for resolving a path to a directory and checking access; subclasses supply both.
/// </summary>
internal abstract class PathResolver
{
    public abstract DirectoryInfo GetDirectory(string path);

    public abstract bool CanAccess(string path);

    protected PathResolver()
    {
    }
}

/// <summary>
/// Only "en-US" is listed, and both checks use exact, case-sensitive string equality, so "en-us" is
/// not supported.
/// </summary>
internal static class CultureSupport
{
    private static IEnumerable<string> supportedCultures = new List<string> { "en-US" };

    public static bool IsSupported(string cultureName)
    {
        foreach (string supported in supportedCultures)
        {
            if (supported == cultureName)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsCultureSupported(System.Globalization.CultureInfo culture)
    {
        // CultureInfo.ToString returns the culture name, such as "en-US", which is then compared
        // with the list.
        string cultureName = culture.ToString();
        foreach (string supported in supportedCultures)
        {
            if (supported == cultureName)
            {
                return true;
            }
        }
        return false;
    }
}
