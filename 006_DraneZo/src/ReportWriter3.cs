/*
 * Builds one string from an array of SizedItem objects by joining fragments from StringDecoder2
 * with numbers and content read from each item's element tree. A first pass writes each item's
 * index and its GetWidth and GetHeight values. A second pass walks each item's children and hands
 * every StyledElement3 to Export_Form. Export_Form recurses through nested elements, sending
 * paths, text, images and further StyledElement3 children to their exporters, with indentation one
 * level deeper each time. Paths are drawn into a bitmap and embedded as base64 PNG. Images are
 * embedded as base64 and are cropped first when they carry non-zero options.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class ReportWriter3
{
    /// <summary>
    /// Margin added on each side of a shape's bounds by CorrectWidth, used only when the path's
    /// __n667b7d698a93aeaba841b06a() returns null.
    /// </summary>
    private static float Offset = 1.0f;

    /// <summary>
    /// The result grows by repeated string concatenation. An empty array still yields the fragments
    /// written outside the loops.
    /// </summary>
    public static string RenderDocument(SizedItem[] eosArray)
    {
        string res = StringDecoder2.GetString(1580691197);
        res += StringDecoder2.GetString(1580691091);
        res += StringDecoder2.GetString(1580689745);

        for (int i = 0; i < eosArray.Length; i++)
        {

            res += StringDecoder2.GetString(1580689783) + i.ToString() + StringDecoder2.GetString(1580700880);

            SizedItem textState = eosArray[i];
            // Both values are written with the default float ToString, so the current culture
            // decides the decimal separator.
            float fontSize = textState.GetWidth();
            float horzScaling = textState.GetHeight();

            res += StringDecoder2.GetString(1580689697) + fontSize.ToString() + StringDecoder2.GetString(1580689869);
            res += StringDecoder2.GetString(1580689863) + horzScaling.ToString() + StringDecoder2.GetString(1580689869);

            res += StringDecoder2.GetString(1580689874);
            res += StringDecoder2.GetString(1580689893);
            res += StringDecoder2.GetString(1580689832);
        }
        res += StringDecoder2.GetString(1580689477);

        for (int i = 0; i < eosArray.Length; i++)
        {
            SizedItem state = eosArray[i];

            res += StringDecoder2.GetString(1580689514) + i.ToString() + StringDecoder2.GetString(1580689435);
            res += StringDecoder2.GetString(1580689453);

            // Passed as the indentation level. Top-level forms get Get_TAB(0), an empty string,
            // and their children start one tab unit in.
            int state_index = 0;

            for (int j = 0; j < state.GetChildCount(); j++)
            {
                // At this level only StyledElement3 children are exported. Children of any other
                // type are passed over here.
                if (state[j] is StyledElement3)
                {
                    StyledElement3 form_xobj = (StyledElement3)state[j];
                    res += Export_Form(state, form_xobj, state_index);
                }
            }

            res += StringDecoder2.GetString(1580689600);
            res += StringDecoder2.GetString(1580689618);
        }
        res += StringDecoder2.GetString(1580689655);

        return res;
    }

    /// <summary>
    /// Each child is tested against all four types with separate ifs rather than else-if. A child
    /// matching more than one type would be written once per match. Nested StyledElement3 children
    /// recurse at level + 1, so the depth is bounded only by the tree.
    /// </summary>
    private static string Export_Form(SizedItem state, StyledElement3 xform, int level)
    {
        StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1580706464) + Get_TAB(level) + StringDecoder2.GetString(1580689542));
        sb.Append('>');

        for (int i = 0; i < xform.GetChildCount(); i++)
        {
            if (xform[i] is GraphicsPath2) 
            {
                sb.Append(Export_Path(state, (GraphicsPath2)xform[i], level + 1));
            }

            if (xform[i] is TextBlock2)
            {
                sb.Append(Export_Text(state, (TextBlock2)xform[i], level + 1));
            }

            if (xform[i] is StyledElement3)
            {
                sb.Append(Export_Form(state, (StyledElement3)xform[i], level + 1));
            }

            if (xform[i] is EditableImage)
            {
                sb.Append(Export_Img(state, (EditableImage)xform[i], level + 1));
            }
        }

        sb.Append(StringDecoder2.GetString(1580706464) + Get_TAB(level) + StringDecoder2.GetString(1580689576));

        return sb.ToString();
    }

    private static string Export_Path(SizedItem state, GraphicsPath2 xpath, int level)
    {
        StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1580706464) + Get_TAB(level) + StringDecoder2.GetString(1580690252));

        RectangleF rect = new RectangleF();
        // rect starts as (0,0,0,0), so without this flag every box would reach back to the origin.
        // With shapes only at (20,30), X would otherwise stay 0.
        bool hasRect = false;

        for (int i = 0; i < xpath.GetChildCount(); i++)
        {
            if (xpath[i] is ClosedPath)
            {
                ClosedPath path = xpath[i] as ClosedPath;

                for (int j = 0; j < path.GetChildCount(); j++)
                {
                    // Shapes of any other type keep Empty and are skipped by the check below.
                    RectangleF newRect = RectangleF.Empty;

                    if (path[j] is PathShape3)
                    {
                        newRect = Get_Bounds(path[j] as PathShape3, xpath);
                    }
                    else if (path[j] is PointPath)
                    {
                        newRect = Get_Bounds(path[j] as PointPath, xpath);
                    }

                    // An unset box takes the first shape's origin, and later shapes only move it
                    // to a smaller coordinate.
                    if (newRect != RectangleF.Empty)
                    {
                        // The far edges are taken from the previous box before X and Y move, so
                        // moving the origin left keeps the old far edge. For box (10,0,10,10)
                        // followed by (0,0,5,5): right = max(20,5) = 20, X becomes 0, and the
                        // width becomes 20.
                        float right = hasRect ? Math.Max(rect.Right, newRect.Right) : newRect.Right;
                        float bottom = hasRect ? Math.Max(rect.Bottom, newRect.Bottom) : newRect.Bottom;

                        if (!hasRect)
                            rect.X = newRect.X;

                        if (!hasRect)
                            rect.Y = newRect.Y;

                        hasRect = true;

                        if (rect.X > newRect.X)
                        {
                            rect.X = newRect.X;
                        }

                        if (rect.Y > newRect.Y)
                        {
                            rect.Y = newRect.Y;
                        }

                        // Width and height cover the union of all shapes. Shapes at (0,0) 10x10 and
                        // (50,0) 10x10 give a 60-wide box.
                        if (rect.Width < right - rect.X)
                        {
                            rect.Width = right - rect.X;
                        }
                        if (rect.Height < bottom - rect.Y)
                        {
                            rect.Height = bottom - rect.Y;
                        }
                    }
                }
            }
        }
        
        sb.Append(StringDecoder2.GetString(1580690301) + rect.X.ToString() + StringDecoder2.GetString(1580690291) + rect.Y.ToString() + StringDecoder2.GetString(1580700880));
        sb.Append(StringDecoder2.GetString(1580690177));
        
        string imgB64 = string.Empty;
        Bitmap bitBitmap = null;

        // The 2x2 bitmap serves only to get a Graphics whose DpiX and DpiY convert the box to
        // pixels.
        using (var bmp = new Bitmap(2, 2))
        using (Graphics gGraphics = Graphics.FromImage(bmp))
        {
            // The box is in units of 1/72 inch. At 96 DPI, a width of 144 gives 144 / 72 * 96 =
            // 192 pixels.
            float path_width = rect.Width / 72f * gGraphics.DpiX;
            float path_height = rect.Height / 72f * gGraphics.DpiY;



            // The translation by the negative box origin maps the box's top-left corner to bitmap
            // pixel (0,0) before rendering. The matrix is set on xpath itself.
            xpath.SetMatrix(new TransformMatrix4(1.0f, 0.0f, 0.0f, 1.0f, -rect.X, -rect.Y));
            ElementRenderer4 path_renderer = new ElementRenderer4(null);
            // The size is truncated to int, and Bitmap rejects a zero or negative size. A box
            // under one pixel wide is therefore given one pixel.
            bitBitmap = new Bitmap(Math.Max(1, (int)(path_width)), Math.Max(1, (int)(path_height)));
            Graphics grBmp = Graphics.FromImage(bitBitmap);
            // A new Bitmap starts fully transparent. Filling it white first makes areas the path
            // leaves unpainted come out white in the PNG.
            grBmp.FillRectangle(Brushes.White, 0, 0, bitBitmap.Width, bitBitmap.Height);
            path_renderer.eqon(xpath, grBmp, null);
            grBmp.Dispose();
            

            var path_memoryStream = new MemoryStream();
            bitBitmap.Save(path_memoryStream, ImageFormat.Png);
            imgB64 = Convert.ToBase64String(path_memoryStream.ToArray());

            sb.Append(StringDecoder2.GetString(1580697593));

        }
        sb.Append(StringDecoder2.GetString(1580690217));
        sb.Append(imgB64 + StringDecoder2.GetString(1580700880));
        // The pixel size of the rendered bitmap is written, not the box size in points. The bitmap
        // is disposed only after its size has been read here.
        sb.Append(StringDecoder2.GetString(1580690238) + bitBitmap.Width.ToString() + StringDecoder2.GetString(1580690383) + bitBitmap.Height.ToString() + StringDecoder2.GetString(1580700880));
        bitBitmap.Dispose();
        
        sb.Append(StringDecoder2.GetString(1580690398));
        
        return sb.ToString();
    }
    /// <summary>
    /// Takes the minimum and maximum over all points. A single point gives a zero-size box before
    /// the margin is added. An empty point list makes minVal index an empty array and throw.
    /// </summary>
    private static RectangleF Get_Bounds(PointPath path, GraphicsPath2 xpath)
    {
        RectangleF rect = new RectangleF();

        float[] xOrds = new float[path.GetPoints().Count];
        float[] yOrds = new float[xOrds.Length];

        for (int i = 0; i < path.GetPoints().Count; i++)
        {
            xOrds[i] = path.GetPoints()[i].X;
            yOrds[i] = path.GetPoints()[i].Y;
        }

        rect.X = minVal(xOrds);
        rect.Y = minVal(yOrds);

        rect.Width = maxVal(xOrds) - rect.X;
        rect.Height = maxVal(yOrds) - rect.Y;

        CorrectWidth(ref rect, xpath);

        return rect;
    }
    /// <summary>
    /// A cubic Bezier curve lies inside the convex hull of its four points, so the min and max over
    /// start, both control points and end give a box that contains the curve.
    /// </summary>
    private static RectangleF Get_Bounds(PathShape3 path, GraphicsPath2 xpath)
    {
        RectangleF rect = new RectangleF();

        float[] xOrds = new float[4];
        xOrds[0] = path.GetGeometry().GetStartPoint().X;
        xOrds[1] = path.GetGeometry().GetControlPoint1().X;
        xOrds[2] = path.GetGeometry().GetControlPoint2().X;
        xOrds[3] = path.GetGeometry().GetEndPoint().X;
        rect.X = minVal(xOrds);


        float[] yOrds = new float[4];
        yOrds[0] = path.GetGeometry().GetStartPoint().Y;
        yOrds[1] = path.GetGeometry().GetControlPoint1().Y;
        yOrds[2] = path.GetGeometry().GetControlPoint2().Y;
        yOrds[3] = path.GetGeometry().GetEndPoint().Y;


        rect.Y = minVal(yOrds);

        float[] xOrds2 = new float[4];
        xOrds2[0] = path.GetGeometry().GetStartPoint().X;
        xOrds2[1] = path.GetGeometry().GetControlPoint1().X;
        xOrds2[2] = path.GetGeometry().GetControlPoint2().X;
        xOrds2[3] = path.GetGeometry().GetEndPoint().X;


        rect.Width = maxVal(xOrds2) - rect.X;

        float[] yOrds2 = new float[4];
        yOrds2[0] = path.GetGeometry().GetStartPoint().Y;
        yOrds2[1] = path.GetGeometry().GetControlPoint1().Y;
        yOrds2[2] = path.GetGeometry().GetControlPoint2().Y;
        yOrds2[3] = path.GetGeometry().GetEndPoint().Y;



        rect.Height = maxVal(yOrds2) - rect.Y;


        CorrectWidth(ref rect, xpath);

        return rect;
    }

    /// <summary>
    /// Needs at least one element, because arr[0] seeds the maximum.
    /// </summary>
    private static float maxVal(float[] arr)
    {
        float max = arr[0];
        for (int i = 1; i < arr.Length; i++)
        {
            if (arr[i] > max)
                max = arr[i];
        }
        return max;
    }
    /// <summary>
    /// Grows the box by the same amount on every side, so width and height grow by twice that
    /// amount. With Offset 1, box (10,10,4,4) becomes (9,9,6,6). When __n667b7d698a93aeaba841b06a()
    /// is non-null, its eypn() value is used in place of Offset.
    /// </summary>
    private static void CorrectWidth(ref RectangleF rect, GraphicsPath2 xpath)
    {
        if (xpath.__n667b7d698a93aeaba841b06a() != null)
        {
            rect.X -= xpath.__n667b7d698a93aeaba841b06a().eypn();
            rect.Y -= xpath.__n667b7d698a93aeaba841b06a().eypn();
            rect.Width += xpath.__n667b7d698a93aeaba841b06a().eypn() * 2;
            rect.Height += xpath.__n667b7d698a93aeaba841b06a().eypn() * 2;
        }
        else
        {
            rect.X -= Offset;
            rect.Y -= Offset;
            rect.Width += Offset * 2;
            rect.Height += Offset * 2;
        }
    }
    /// <summary>
    /// Needs at least one element, because arr[0] seeds the minimum.
    /// </summary>
    private static float minVal(float[] arr)
    {
        float min = arr[0];
        for (int i = 1; i < arr.Length; i++)
        {
            if (arr[i] < min)
                min = arr[i];
        }
        return min;
    }

    /// <summary>
    /// The bytes are decoded into a Bitmap only to get pixel bounds for cropping. The position
    /// comes from GetLocation, and the written size comes from GetSize, not from the pixel data.
    /// </summary>
    private static string Export_Img(SizedItem state, EditableImage ximg, int level)
    {
        Bitmap bmp = (Bitmap)Image.FromStream(new MemoryStream(ximg.GetBytes()));

        StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1580706464) + Get_TAB(level) + StringDecoder2.GetString(1580690252));

        sb.Append(StringDecoder2.GetString(1580690301) + ximg.GetLocation().X.ToString() + StringDecoder2.GetString(1580690291) + ximg.GetLocation().Y.ToString() + StringDecoder2.GetString(1580700880));
        sb.Append(StringDecoder2.GetString(1580690177));

        string imgB64 = string.Empty;

        // Null options and zero options both mean no crop. The stored bytes are then embedded
        // unchanged in their own format, while the cropped branch always re-encodes as PNG.
        if (ximg.GetImageOptions() != null && !ximg.GetImageOptions().IsZero())
        {
            GraphicsUnit pageUnit = GraphicsUnit.Pixel;
            // For a Bitmap with pixel units, GetBounds gives (0, 0, width, height). The options
            // then map that full-image rectangle to the crop rectangle.
            RectangleF imageBounds = bmp.GetBounds(ref pageUnit);
            imageBounds = ximg.GetImageOptions().ApplyToRectangleF(imageBounds);

            Bitmap cropBitmap = CropBitmap(bmp, imageBounds);

            var memoryStream = new MemoryStream();
            cropBitmap.Save(memoryStream, ImageFormat.Png);
            cropBitmap.Dispose();
            imgB64 = Convert.ToBase64String(memoryStream.ToArray());
        }
        else
        {
            imgB64 = Convert.ToBase64String(ximg.GetBytes());
        }
        bmp.Dispose();

        sb.Append(StringDecoder2.GetString(1580697593));
        sb.Append(StringDecoder2.GetString(1580690217));
        sb.Append(imgB64 + StringDecoder2.GetString(1580700880));
        sb.Append(StringDecoder2.GetString(1580690238) + ximg.GetSize().Width.ToString() + StringDecoder2.GetString(1580690383) + ximg.GetSize().Height.ToString() + StringDecoder2.GetString(1580700880));
        
        sb.Append(StringDecoder2.GetString(1580690398));
        
        return sb.ToString();
    }

    /// <summary>
    /// X and Y are appended with default formatting. Each of the two boolean font checks adds one
    /// optional fragment. Before the text is appended, every occurrence of one decoded substring in
    /// it is replaced by another.
    /// </summary>
    private static string Export_Text(SizedItem state, TextBlock2 xt, int level)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(StringDecoder2.GetString(1580706464) + Get_TAB(level) + StringDecoder2.GetString(1580690385));

        sb.Append(StringDecoder2.GetString(1580690301) + xt.GetLocation().X + StringDecoder2.GetString(1580700880));
        sb.Append(StringDecoder2.GetString(1580690317) + xt.GetLocation().Y + StringDecoder2.GetString(1580700880));
        sb.Append(StringDecoder2.GetString(1580690304));

        sb.Append(StringDecoder2.GetString(1580690321) + GetColor(xt.GetTransform()) + StringDecoder2.GetString(1580697006));
        // The outline colour is written when any channel is non-zero. Only a colour with all
        // three channels at zero takes the else branch.
        if (xt.GetOutline().GetRed() != 0 || xt.GetOutline().GetGreen() != 0 || xt.GetOutline().GetBlue() != 0)
            sb.Append(StringDecoder2.GetString(1580690341) + GetColor(xt.GetOutline()) + StringDecoder2.GetString(1580697006));
        else
            sb.Append(StringDecoder2.GetString(1580690363));

        sb.Append(StringDecoder2.GetString(1580689988) + xt.GetFont().foah() + StringDecoder2.GetString(1580697006));
        sb.Append(StringDecoder2.GetString(1580690007) + xt.GetFont().foag() + StringDecoder2.GetString(1580697006));
 
        if (xt.GetFont().foad())
            sb.Append(StringDecoder2.GetString(1580690016));

        if (xt.GetFont().foac())
            sb.Append(StringDecoder2.GetString(1580689931));
        
        sb.Append('"');

        sb.Append(StringDecoder2.GetString(1580689874));
        sb.Append(xt.GetText().Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167)));

        sb.Append(StringDecoder2.GetString(1580706464) + Get_TAB(level) + StringDecoder2.GetString(1580689939));

        return sb.ToString();
    }

    /// <summary>
    /// Writes a decoded prefix followed by red, green and blue, in that order, each passed through
    /// ValueConverter5.FormatIntWide.
    /// </summary>
    private static string GetColor(ColorValue9 rgb)
    {
        return StringDecoder2.GetString(1580711850) + ValueConverter5.FormatIntWide(rgb.GetRed()) + ValueConverter5.FormatIntWide(rgb.GetGreen()) + ValueConverter5.FormatIntWide(rgb.GetBlue());
    }

    /// <summary>
    /// Returns level copies of one decoded fragment. A level of zero or below gives an empty
    /// string.
    /// </summary>
    private static string Get_TAB(int level)
    {
        string tab = string.Empty;

        for (int i = 0; i < level; i++)
        {
            tab += StringDecoder2.GetString(1580726710);
        }

        return tab;
    }

    /// <summary>
    /// The crop size is rounded with Convert.ToInt32, which rounds halves to even, and a zero size
    /// makes the Bitmap constructor throw. Drawing the source at (-X, -Y) moves the crop origin to
    /// (0,0) and clips everything outside it, so crop (10,20,50,40) gives a 50x40 bitmap with
    /// source pixel (10,20) at its corner. The caller owns and disposes the result.
    /// </summary>
    internal static Bitmap CropBitmap(Bitmap source, RectangleF c)
    {
        Bitmap bmp = new Bitmap(Convert.ToInt32(c.Width), Convert.ToInt32(c.Height));

        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.DrawImage(source, -c.X, -c.Y);
        }
        return bmp;
    }
}
