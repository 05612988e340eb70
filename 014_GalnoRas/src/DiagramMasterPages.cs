/*
 * Builds Visio diagrams in which each master shape sits alone on a page sized to its drawn
 * outline. CreateMasterPages and CreateMasterPage start from an empty diagram, copy masters by
 * name from the source, and call AddMasterPage for each one. AddMasterPage drops an instance of
 * the master at the origin and calls FitPageToShape. FitPageToShape gathers the geometry of the
 * shape and its children, rotates the points by the shape angle, and sets the page size and the
 * shape pin from the resulting box.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

internal static class DiagramMasterPages
{
    /// <summary>
    /// Returns a diagram with one page per source master. A master whose fitted page has zero width
    /// or height keeps its copied master but loses its page.
    /// </summary>
    public static Diagram CreateMasterPages(Diagram sourceVisio)
    {
        var isolatedMastersVisio = DocumentLoader2.CreateDiagram();
        // Clearing first keeps any default page out of the result, so every page comes from
        // AddMasterPage.
        isolatedMastersVisio.Pages.Clear();

        for (var i = 0; i < sourceVisio.Masters.Count; i++)
        {
            var n = sourceVisio.Masters[i].Name;
            isolatedMastersVisio.AddMaster(sourceVisio, n);
            AddMasterPage(isolatedMastersVisio, n);
        }
        return isolatedMastersVisio;
    }

    /// <summary>
    /// currentPage is used as an index into Masters, not into Pages, and picks the single master to
    /// isolate.
    /// </summary>
    public static Diagram CreateMasterPage(Diagram documentVisio, int currentPage)
    {
        var n = documentVisio.Masters[currentPage].Name;
        var isolatedMastersVisio = DocumentLoader2.CreateDiagram();
        isolatedMastersVisio.Pages.Clear();
        isolatedMastersVisio.AddMaster(documentVisio, n);

        AddMasterPage(isolatedMastersVisio, n);

        return isolatedMastersVisio;
    }
    /// <summary>
    /// The master must already be in the diagram, because AddShape finds it by name and places it
    /// on the page index returned by Pages.Add.
    /// </summary>
    static void AddMasterPage(Diagram diagram, string masterName)
    {
        var pg1 = new Page();
        int i = diagram.Pages.Add(pg1);

        long id = diagram.AddShape(0, 0, masterName, i);
        FitPageToShape(pg1.Shapes.GetShape(id));

        // A zero-sized page means no usable outline was measured, so the page is dropped rather
        // than kept empty.
        if (pg1.PageSheet.PageProps.PageWidth.Value == 0 || pg1.PageSheet.PageProps.PageHeight.Value == 0)
        {
            diagram.Pages.Remove(pg1);
        }
    }

    /// <summary>
    /// Angles are in radians, as Math.Cos and Math.Sin expect. Example: with angle 0, a MoveTo at
    /// (0,0) and a LineTo at (4,2) give a 4 by 2 page and a pin at (2,1).
    /// </summary>
    static void FitPageToShape(Shape shape)
    {
        // Writes the XForm size back through SetWidth and SetHeight before the outline is
        // measured.
        shape.SetWidth(shape.XForm.Width.Value);
        shape.SetHeight(shape.XForm.Height.Value);

        var shapeMinX = double.MaxValue;
        var shapeMinY = double.MaxValue;
        var shapeMaxX = double.MinValue;
        var shapeMaxY = double.MinValue;

        var angle = shape.XForm.Angle.Value;
        bool receivedPoints = false;
        bool centerPin = false;

        var geoms = CollectGeoms(shape);

        for (int i = 0; i < geoms.Count; i++)
        {
            var geom = geoms[i];

            // The current point resets for each geometry. An ArcTo that opens a geometry therefore
            // has no start point and is ignored.
            double? currentX = null, currentY = null;

            for (int j = 0; j < geom.CoordinateCol.Count; j++)
            {
                var coord = geom.CoordinateCol[j];

                // MoveTo widens the box and sets the start point, but it does not count as a drawn
                // point for the pin choice below.
                if (coord is MoveTo moveTo)
                {
                    currentX = moveTo.X.Value;
                    currentY = moveTo.Y.Value;

                    var (rx, ry) = RotatePoint(moveTo.X.Value, moveTo.Y.Value, angle);
                    shapeMinX = Math.Min(shapeMinX, rx);
                    shapeMinY = Math.Min(shapeMinY, ry);
                    shapeMaxX = Math.Max(shapeMaxX, rx);
                    shapeMaxY = Math.Max(shapeMaxY, ry);
                }
                else if (coord is LineTo lineTo)
                {
                    currentX = lineTo.X.Value;
                    currentY = lineTo.Y.Value;

                    var (rx, ry) = RotatePoint(lineTo.X.Value, lineTo.Y.Value, angle);
                    shapeMinX = Math.Min(shapeMinX, rx);
                    shapeMinY = Math.Min(shapeMinY, ry);
                    shapeMaxX = Math.Max(shapeMaxX, rx);
                    shapeMaxY = Math.Max(shapeMaxY, ry);
                    receivedPoints = true;
                }
                else if (coord is ArcTo arcTo)
                {
                    // The arc is approximated by a square of half-side |A| around the rotated
                    // chord midpoint. Example: at angle 0, start (0,0) and ArcTo (2,0) with A=1
                    // give x from 0 to 2 and y from -1 to 1.
                    if (currentX.HasValue && currentY.HasValue)
                    {
                        double a = Math.Abs(arcTo.A.Value);
                        double x3 = arcTo.X.Value, y3 = arcTo.Y.Value;

                        var (centerX, centerY) = RotatePoint((currentX.Value + x3) / 2, (currentY.Value + y3) / 2, angle);

                        shapeMinX = Math.Min(shapeMinX, centerX - a);
                        shapeMaxX = Math.Max(shapeMaxX, centerX + a);
                        shapeMinY = Math.Min(shapeMinY, centerY - a);
                        shapeMaxY = Math.Max(shapeMaxY, centerY + a);

                        currentX = x3;
                        currentY = y3;
                        centerPin = true;
                    }
                }
                else if (coord is EllipticalArcTo ellipticalArcTo)
                {
                    // A and B are rotated and merged into the box like a point, alongside the arc
                    // end point. Neither sets receivedPoints or centerPin.
                    double a = ellipticalArcTo.A.Value;
                    double b = ellipticalArcTo.B.Value;
                    double x = ellipticalArcTo.X.Value;
                    double y = ellipticalArcTo.Y.Value;

                    var (ra, rb) = RotatePoint(a, b, angle);
                    var (rx, ry) = RotatePoint(x, y, angle);
                    shapeMinX = Math.Min(shapeMinX, Math.Min(rx, ra));
                    shapeMinY = Math.Min(shapeMinY, Math.Min(ry, rb));
                    shapeMaxX = Math.Max(shapeMaxX, Math.Max(rx, ra));
                    shapeMaxY = Math.Max(shapeMaxY, Math.Max(ry, rb));

                    currentX = x;
                    currentY = y;
                }
            }
        }

        // With no coordinates at all, width and height become zero here.
        var width = shapeMaxX >= shapeMinX ? shapeMaxX - shapeMinX : 0;
        var height = shapeMaxY >= shapeMinY ? shapeMaxY - shapeMinY : 0;

        var rotation = shape.XForm.Angle.Value;
        var cosAngle = Math.Cos(rotation);
        var sinAngle = Math.Sin(rotation);

        // The points were rotated above, so the box is already axis-aligned.
        var newWidth = width;
        var newHeight = height;

        // The page takes exactly the box size, with no margin.
        shape.Page.PageSheet.PageProps.PageWidth.Value = newWidth;
        shape.Page.PageSheet.PageProps.PageHeight.Value = newHeight;

        // When the outline came only from ArcTo segments, the local pin goes to the shape's origin
        // corner. Otherwise it is centred.
        if (centerPin && !receivedPoints)
        {
            shape.XForm.LocPinX.Value = 0;
            shape.XForm.LocPinY.Value = 0;
        }
        else
        {
            shape.XForm.PinPos = PinPosValue.CenterCenter;
        }
        // Setting the pin to half the page size places the shape relative to the page centre,
        // given the pin choice above.
        shape.XForm.PinX.Value = newWidth / 2;
        shape.XForm.PinY.Value = newHeight / 2;
    }
    /// <summary>
    /// Returns geometry in depth-first order: the shape's own sections come before those of each
    /// child in turn.
    /// </summary>
    static List<Geom> CollectGeoms(Shape shape)
    {
        var geoms = new List<Geom>();
        CollectGeoms(shape, geoms);
        return geoms;
    }
    static void CollectGeoms(Shape shape, List<Geom> geoms)
    {
        // Add geometries of the current shape
        if (shape.Geoms != null && shape.Geoms.Count > 0)
        {
            foreach (var geom in shape.Geoms)
            {
                geoms.Add(geom);
            }
        }

        // Recursively process child shapes
        if (shape.Shapes != null && shape.Shapes.Count > 0)
        {
            foreach (var childShape in shape.Shapes)
            {
                // Children are cast to Shape, so each entry of Shapes must be one.
                CollectGeoms((Shape)childShape, geoms);
            }
        }
    }
    /// <summary>
    /// Rotates a point about the origin, counter-clockwise for a positive angle. Example: (1,0) at
    /// π/2 gives about (0,1), with a tiny floating-point remainder left in x.
    /// </summary>
    internal static (double, double) RotatePoint(double x, double y, double angle)
    {
        // Calculate rotation
        var x1 = x * Math.Cos(angle) - y * Math.Sin(angle);
        var y1 = x * Math.Sin(angle) + y * Math.Cos(angle);

        return (x1, y1);
    }
}
