/*
 * Turns page models into one markup string built from fragments out of StringTable5.
 * RenderDocument first writes a header per page with its index and size, then a body per page from
 * its top-level groups. RenderGroup recurses through nested groups, adding one indent level per
 * depth and dispatching paths, text and images to their own renderers. Paths are rasterised: their
 * combined bounds, widened by line thickness, size a bitmap that is rendered, PNG-encoded and
 * embedded as Base64. Images are embedded either as their original bytes or as a cropped PNG.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class SvgBuilder
{
    /// <summary>
    /// Used by AddThickness when a path has no stroke object.
    /// </summary>
    private static float defaultThickness = 1f;

    // Build the markup for a set of pages
    public static string RenderDocument(ResizableBox[] canvasModels)
    {
        string text = StringTable5.Lookup(-844709044);
        text += StringTable5.Lookup(-844708994);
        text += StringTable5.Lookup(-844709072);
        // First pass: one header per page, carrying the page index and its width and height.
        for (int i = 0; i < canvasModels.Length; i++)
        {
            ResizableBox canvasModel = canvasModels[i];
            text = text + StringTable5.Lookup(-844708910) + i + StringTable5.Lookup(-844745277);
            float num = canvasModel.GetWidth();
            float num2 = canvasModel.GetHeight();
            text = text + StringTable5.Lookup(-844708992) + num + StringTable5.Lookup(-844708964);
            text = text + StringTable5.Lookup(-844708958) + num2 + StringTable5.Lookup(-844708964);
            text += StringTable5.Lookup(-844708931);
            text += StringTable5.Lookup(-844706748);
            text += StringTable5.Lookup(-844706809);
        }

        text += StringTable5.Lookup(-844706780);
        // Second pass uses the same indices, so page j's body matches the header written for page
        // j in the first pass.
        for (int j = 0; j < canvasModels.Length; j++)
        {
            ResizableBox obj = canvasModels[j];
            text = text + StringTable5.Lookup(-844706619) + j + StringTable5.Lookup(-844706570);
            text += StringTable5.Lookup(-844706564);
            int num3 = 0;
            // Only top-level children that are groups are rendered here; any other top-level child
            // produces no output.
            for (int k = 0; k < obj.__n64eb089132e564ee1e3fe61e(); k++)
            {
                if (obj[k] is GroupElement2 group)
                {
                    // Top-level groups are rendered at depth 0, so their nested content starts at
                    // indent level 1.
                    text += RenderGroup(obj, group, num3);
                }
            }

            text += StringTable5.Lookup(-844706641);
            text += StringTable5.Lookup(-844706627);
        }

        return text + StringTable5.Lookup(-844706478);
    }

    // Build the markup node for a group
    private static string RenderGroup(ResizableBox cm, GroupElement2 g, int d)
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844753847) + Indent(d) + StringTable5.Lookup(-844706463));
        _ = stringBuilder.Append('>');
        // Each child is tested against all four types; a child of none of them adds nothing, and
        // nested groups recurse with depth d + 1.
        for (int i = 0; i < g.__n64eb089132e564ee1e3fe61e(); i++)
        {
            if (g[i] is PathElement m)
            {
                _ = stringBuilder.Append(RenderPath(cm, m, d + 1));
            }

            if (g[i] is TextElement t)
            {
                _ = stringBuilder.Append(RenderText(cm, t, d + 1));
            }

            if (g[i] is GroupElement2 g2)
            {
                _ = stringBuilder.Append(RenderGroup(cm, g2, d + 1));
            }

            if (g[i] is ImageElement5 ng)
            {
                _ = stringBuilder.Append(RenderImage(cm, ng, d + 1));
            }
        }

        // The closing fragment uses the same indent as the opening, so the nesting lines up.
        _ = stringBuilder.Append(StringTable5.Lookup(-844753847) + Indent(d) + StringTable5.Lookup(-844706553));
        return stringBuilder.ToString();
    }

    // Build the markup node for a path, rendered as an embedded picture
    private static string RenderPath(ResizableBox cm, PathElement g, int d)
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844753847) + Indent(d) + StringTable5.Lookup(-844706533));
        // RectangleF.Empty marks "no bounds yet"; a piece whose own bounds equal Empty is skipped
        // and does not widen the union.
        RectangleF empty = RectangleF.Empty;
        for (int i = 0; i < g.__n64eb089132e564ee1e3fe61e(); i++)
        {
            if (g[i] is PathBuilder7 path)
            {
                for (int j = 0; j < path.__n64eb089132e564ee1e3fe61e(); j++)
                {
                    RectangleF empty4 = RectangleF.Empty;
                    if (path[j] is QuadShape clipGeometry)
                    {
                        empty4 = GetShapeBounds(clipGeometry, g);
                    }
                    else if (path[j] is BitmapElement rectangleGeometry)
                    {
                        empty4 = GetPointBounds(rectangleGeometry, g);
                    }

                    // Grows the running union to cover this piece. Example: union (0,0,10,10) plus
                    // piece (5,-2,10,4) gives right 15 and bottom 10, Y moves to -2, width becomes
                    // 15 - 0 = 15 and height 10 - (-2) = 12, so the union is (0,-2,15,12).
                    if (empty4 != RectangleF.Empty)
                    {
                        bool unset = empty == RectangleF.Empty;
                        // Right and bottom are taken before X and Y change, because moving the
                        // origin would otherwise shift the old right and bottom edges.
                        float right = unset ? empty4.Right : Math.Max(empty.Right, empty4.Right);
                        float bottom = unset ? empty4.Bottom : Math.Max(empty.Bottom, empty4.Bottom);
                        if (unset)
                        {
                            empty.X = empty4.X;
                        }

                        if (unset)
                        {
                            empty.Y = empty4.Y;
                        }

                        if (empty.X > empty4.X)
                        {
                            empty.X = empty4.X;
                        }

                        if (empty.Y > empty4.Y)
                        {
                            empty.Y = empty4.Y;
                        }

                        if (empty.Width < right - empty.X)
                        {
                            empty.Width = right - empty.X;
                        }

                        if (empty.Height < bottom - empty.Y)
                        {
                            empty.Height = bottom - empty.Y;
                        }
                    }
                }
            }
        }

        _ = stringBuilder.Append(StringTable5.Lookup(-844706356) + empty.X + StringTable5.Lookup(-844706338) + empty.Y + StringTable5.Lookup(-844745277));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706336));
        string text = string.Empty;
        using Bitmap probe = new Bitmap(2, 2);
        using Graphics val = Graphics.FromImage(probe);
        // Converts the bounds from 72-per-inch units to pixels; for example, a width of 144 at 96
        // DPI gives 192 pixels. The (int) casts below truncate.
        float num = empty.Width / 72f * val.DpiX;
        float num2 = empty.Height / 72f * val.DpiY;
        // Moves the path by (-X, -Y) so the union's top-left corner lands at the bitmap origin.
        // This changes the element passed in.
        g.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0f, 0f, 1f, 0f - empty.X, 0f - empty.Y));
        PageRenderer5 renderer = new PageRenderer5(null);
        using Bitmap val2 = new Bitmap((int)num, (int)num2);
        using Graphics val3 = Graphics.FromImage(val2);
        // A white fill comes first, so any area the path does not cover is white, not transparent.
        val3.FillRectangle(Brushes.White, 0f, 0f, val2.Width, val2.Height);
        renderer.Render(g, val3, null);
        using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        val2.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
        text = Convert.ToBase64String(memoryStream.ToArray());
        // The stated width and height are the bitmap's pixel size, not the original bounds.
        return stringBuilder.Append(StringTable5.Lookup(-844749156)).Append(StringTable5.Lookup(-844706312)).Append(text + StringTable5.Lookup(-844745277))
            .Append(StringTable5.Lookup(-844706423) + val2.Width + StringTable5.Lookup(-844706406) + val2.Height + StringTable5.Lookup(-844745277))
            .Append(StringTable5.Lookup(-844706391))
            .ToString();
    }

    // Get the bounds of a set of points
    private static RectangleF GetPointBounds(BitmapElement rg, PathElement gi)
    {
        RectangleF result = default;
        // The points list must not be empty, because Min and Max read element 0.
        float[] array = new float[rg.crsv().Count];
        float[] array2 = new float[array.Length];
        for (int i = 0; i < rg.crsv().Count; i++)
        {
            array[i] = rg.crsv()[i].X;
            array2[i] = rg.crsv()[i].Y;
        }

        result.X = Min(array);
        result.Y = Min(array2);
        // Width and height come from the extremes of the points, so the result is their
        // axis-aligned bounding box before thickness is added.
        result.Width = Max(array) - result.X;
        result.Height = Max(array2) - result.Y;
        AddThickness(ref result, gi);
        return result;
    }

    // Get the bounds of a curve
    private static RectangleF GetShapeBounds(QuadShape clipGeometry, PathElement gi)
    {
        // Uses the start, end and both control points. The box around the control points always
        // contains the curve, though it can be larger than the curve itself.
        float[] array = new float[4]
        {
            clipGeometry.GetShape().GetStart().X,
            clipGeometry.GetShape().GetControl1().X,
            clipGeometry.GetShape().GetControl2().X,
            clipGeometry.GetShape().GetEnd().X
        };
        RectangleF obj = new RectangleF
        {
            X = Min(array)
        };
        float[] array2 = new float[4]
        {
            clipGeometry.GetShape().GetStart().Y,
            clipGeometry.GetShape().GetControl1().Y,
            clipGeometry.GetShape().GetControl2().Y,
            clipGeometry.GetShape().GetEnd().Y
        };
        obj.Y = Min(array2);
        float[] array3 = new float[4]
        {
            clipGeometry.GetShape().GetStart().X,
            clipGeometry.GetShape().GetControl1().X,
            clipGeometry.GetShape().GetControl2().X,
            clipGeometry.GetShape().GetEnd().X
        };
        obj.Width = Max(array3) - obj.X;
        float[] array4 = new float[4]
        {
            clipGeometry.GetShape().GetStart().Y,
            clipGeometry.GetShape().GetControl1().Y,
            clipGeometry.GetShape().GetControl2().Y,
            clipGeometry.GetShape().GetEnd().Y
        };
        obj.Height = Max(array4) - obj.Y;
        AddThickness(ref obj, gi);
        return obj;
    }

    // Get the maximum value of the array
    private static float Max(float[] fArr)
    {
        // Assumes at least one element: an empty array throws IndexOutOfRangeException.
        float num = fArr[0];
        for (int i = 1; i < fArr.Length; i++)
        {
            if (fArr[i] > num)
            {
                num = fArr[i];
            }
        }

        return num;
    }

    // Widen the bounds by the line thickness
    private static void AddThickness(ref RectangleF bounds, PathElement g)
    {
        // Pushes every edge out by the thickness. With thickness 2, (10,10,20,5) becomes
        // (8,8,24,9), so strokes centred on the outline are not clipped.
        if (g.__n58e5c020d12bff3e0e512c0a() != null)
        {
            bounds.X -= g.__n58e5c020d12bff3e0e512c0a().ejpn();
            bounds.Y -= g.__n58e5c020d12bff3e0e512c0a().ejpn();
            bounds.Width += g.__n58e5c020d12bff3e0e512c0a().ejpn() * 2f;
            bounds.Height += g.__n58e5c020d12bff3e0e512c0a().ejpn() * 2f;
        }
        else
        {
            bounds.X -= defaultThickness;
            bounds.Y -= defaultThickness;
            bounds.Width += defaultThickness * 2f;
            bounds.Height += defaultThickness * 2f;
        }
    }

    // Get the minimum value of the array
    private static float Min(float[] fArr)
    {
        // Like Max, this needs a non-empty array.
        float num = fArr[0];
        for (int i = 1; i < fArr.Length; i++)
        {
            if (fArr[i] < num)
            {
                num = fArr[i];
            }
        }

        return num;
    }

    // Build the markup node for an image
    private static string RenderImage(ResizableBox cm, ImageElement5 d, int n)
    {
        using Bitmap val = (Bitmap)Image.FromStream(new MemoryStream(d.GetBytes()));
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844753847) + Indent(n) + StringTable5.Lookup(-844706533));
        // The declared size comes from the element, not from the decoded bitmap, so the embedded
        // picture is scaled to that size.
        float num = d.GetSize().Width;
        float num2 = d.GetSize().Height;
        _ = stringBuilder.Append(StringTable5.Lookup(-844706356) + d.GetLocation().X + StringTable5.Lookup(-844706338) + d.GetLocation().Y + StringTable5.Lookup(-844745277));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706336));
        string text = string.Empty;
        // Crops only when there are resources and ffsz() is false. The bitmap's pixel bounds are
        // mapped through ffsv to pick the region, which is then PNG-encoded.
        if (d.GetResources() != null && !d.GetResources().ffsz())
        {
            CompileContext obj = d.GetResources();
            GraphicsUnit val2 = GraphicsUnit.Pixel;
            RectangleF bounds = val.GetBounds(ref val2);
            bounds = obj.ffsv(bounds);
            using Bitmap val3 = CropBitmap(val, bounds);
            using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            val3.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            text = Convert.ToBase64String(memoryStream.ToArray());
        }
        else
        {
            // Without cropping, the original bytes are embedded unchanged, in whatever format they
            // already have.
            text = Convert.ToBase64String(d.GetBytes());
        }

        return stringBuilder.Append(StringTable5.Lookup(-844749156)).Append(StringTable5.Lookup(-844706312)).Append(text + StringTable5.Lookup(-844745277))
            .Append(StringTable5.Lookup(-844706423) + num + StringTable5.Lookup(-844706406) + num2 + StringTable5.Lookup(-844745277))
            .Append(StringTable5.Lookup(-844706391))
            .ToString();
    }

    // Build the markup node for a text element
    private static string RenderText(ResizableBox cm, TextElement ge, int n)
    {
        StringBuilder stringBuilder = new StringBuilder();
        _ = stringBuilder.Append(StringTable5.Lookup(-844753847) + Indent(n) + StringTable5.Lookup(-844706384));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706356) + ge.cifq().X + StringTable5.Lookup(-844745277));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706212) + ge.cifq().Y + StringTable5.Lookup(-844745277));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706193));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706192) + FormatColor(ge.cifi()) + StringTable5.Lookup(-844749501));
        // If all three components of this colour are zero, a fixed fragment is written instead of
        // a formatted colour.
        if (ge.cifl().gpek() != 0 || ge.cifl().gpel() != 0 || ge.cifl().gpem() != 0)
        {
            _ = stringBuilder.Append(StringTable5.Lookup(-844706300) + FormatColor(ge.cifl()) + StringTable5.Lookup(-844749501));
        }
        else
        {
            _ = stringBuilder.Append(StringTable5.Lookup(-844706282));
        }

        _ = stringBuilder.Append(StringTable5.Lookup(-844706269) + ge.cifh().biio() + StringTable5.Lookup(-844749501));
        _ = stringBuilder.Append(StringTable5.Lookup(-844706254) + ge.cifh().biin() + StringTable5.Lookup(-844749501));
        if (ge.cifh().biik())
        {
            _ = stringBuilder.Append(StringTable5.Lookup(-844706097));
        }

        if (ge.cifh().biij())
        {
            _ = stringBuilder.Append(StringTable5.Lookup(-844706074));
        }

        // Closes the quoted attribute value opened by the earlier fragments.
        _ = stringBuilder.Append('"');
        _ = stringBuilder.Append(StringTable5.Lookup(-844708931));
        // The content is written after one fixed substring has been replaced with another.
        _ = stringBuilder.Append(ge.__n3fa42495cfe84c89006a5741().Replace(StringTable5.Lookup(-844755696), StringTable5.Lookup(-844711639)));
        _ = stringBuilder.Append(StringTable5.Lookup(-844753847) + Indent(n) + StringTable5.Lookup(-844706050));
        return stringBuilder.ToString();
    }

    // Format a color value
    private static string FormatColor(ColorValue6 c)
    {
        // A fixed prefix followed by the three components in order, each formatted by
        // Conversions.FormatIntWithPatternK.
        return StringTable5.Lookup(-844751025) + Conversions.FormatIntWithPatternK(c.gpek()) + Conversions.FormatIntWithPatternK(c.gpel()) + Conversions.FormatIntWithPatternK(c.gpem());
    }

    // Build the indentation
    private static string Indent(int a)
    {
        // Repeats one fragment a times; zero or a negative count gives an empty string.
        string text = string.Empty;
        int num = 0;
        while (num < a)
        {
            text += StringTable5.Lookup(-844736347);
            num++;
        }

        return text;
    }

    internal static Bitmap CropBitmap(Bitmap b, RectangleF r)
    {
        // Convert.ToInt32 rounds half to even, so a width of 10.5 becomes 10 and 11.5 becomes 12.
        Bitmap val = new Bitmap(Convert.ToInt32(r.Width), Convert.ToInt32(r.Height));
        using (Graphics graphics = Graphics.FromImage(val))
        {
            // Drawing at (-X, -Y) puts the region's top-left at the origin, and the new bitmap's
            // size clips everything outside the region. The caller owns and must dispose the
            // returned bitmap.
            graphics.DrawImage(b, 0f - r.X, 0f - r.Y);
        }

        return val;
    }
}
