/*
 * Paints a radial glow into a square bitmap and returns it as a tiled texture brush placed over a
 * target rectangle. CreateBrush takes six geometry values from coords and stop positions and
 * colour values from the colour source. It paints an optional backdrop square, then one ellipse
 * per stop, then an optional outer ellipse. FillRegion turns one slice of colour values into a
 * solid fill for each shape.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

internal sealed class GlowBrushFactory : BrushFactoryBase {
    private float[] coords;
    private float[] sourceColorValues;
    private ColorSource colorSource;
    private bool[] locations;
    /// <summary>
    /// coords needs at least six values: 0 and 1 place the outer ellipse and 2 is its radius, while
    /// 3 and 4 place the stop ellipses. Both groups are shifted by half of value 5. locations[0]
    /// enables the outer ellipse and locations[1] the backdrop.
    /// </summary>
    internal GlowBrushFactory(float[] coords, ColorSource colorProperties, float[] sourceColorValues, bool[] locations)
    {
        this.coords = coords;
        colorSource = colorProperties;
        this.sourceColorValues = sourceColorValues;
        this.locations = locations;
    }

    /// <summary>
    /// The float argument is ignored and 0f is passed on instead.
    /// </summary>
    public override TextureBrush CreateBrush(RectangleF rect, bool someBoolean, BrushContext context, float value)
    {
        return CreateBrush(rect, someBoolean, 0f, context);
    }

    public override TextureBrush CreateBrush(RectangleF rect, bool someBoolean, float value, BrushContext context)
    {
        // The caller's flag is overwritten with true and is flipped only by the check further
        // down; false makes FillRegion swap red and blue.
        someBoolean = true;

        float sz;
        float inner2, outer8, outer9;

        float cx1 = coords[0];
        float cy1 = coords[1];
        outer8 = coords[2];
        float fx1 = coords[3];
        float fy1 = coords[4];
        outer9 = coords[5];

        // With neither radius positive nothing is drawn and null is returned, so callers must
        // handle a missing brush.
        bool inner33 = outer8 <= 0 && outer9 <= 0;

        if (inner33) return null;

        fcky();
        colorSource.__nb99338ff261345bb244cf367(fcke);
        float[] vvs = colorSource.__na23e19f78b3b5809f00ef81c();
        float[] vvt = colorSource.__nb863c260ecc33cc709ddfbe8();

        // Every stop must own the same number of colour values, so the colour array length must be
        // an exact multiple of the stop count, or an exception is thrown.
        if ((vvt.Length % vvs.Length) != 0) throw new Exception(StringTable.bjbg(391226778));

        vvt = fcla(vvt, context);

        sz = Math.Max(rect.Width, rect.Height);
        float sz1 = 1;

        float dz = 32f;

        // Small targets are upscaled to a 32-pixel bitmap. A 10×20 rect gives sz 20, sz1 1.6 and
        // size 32, while a 50×40 rect keeps sz1 at 1 and size 50.
        if (sz < dz)
        {
            sz1 = dz / sz;
        }

        int size = (int)Math.Round(sz * sz1);


        using Bitmap bmp = new Bitmap(size, size, PixelFormat.Format24bppRgb);
        using Matrix matrix = new Matrix(sz, 0, 0, sz, 0, 0);


        // Shapes are laid out in units of inner2 (equal to sz1) and the matrix multiplies by sz,
        // so a coordinate of 1 reaches sz*sz1 pixels, the full bitmap side.
        inner2 = sz1;
        using var gGrp = Graphics.FromImage(bmp);

        gGrp.Transform = matrix;

        if (fckd) gGrp.SmoothingMode = SmoothingMode.AntiAlias;

        if (!this.fckz() && fcjx.Equals(StringTable.bjbg(391588440))) someBoolean = !someBoolean;

        // The backdrop fills the whole bitmap with the last stop's colour slice, which starts at
        // (vvs.Length - 1) * fckg.
        if (outer9 > 0 && locations[1])
        {
            RectangleF r = new RectangleF(0, 0, inner2, inner2);

            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(r);

            FillRegion(gGrp, vvt, (vvs.Length - 1) * fckg, gp, someBoolean);

        }

        // Stops are painted from last to first, so each ellipse covers the earlier ones. With
        // inner2 1 and vvs[t] 0.5 the circle is 0.5 wide, centred on (fx1 + outer9/2, fy1 +
        // outer9/2).
        for (int t = vvs.Length - 1; t > -1; t--)
        {
            float radiusFF = inner2 * vvs[t] / 2;

            float xPos = inner2 * (fx1 + outer9 / 2f) - radiusFF;
            float yPos = inner2 * (fy1 + outer9 / 2f) - radiusFF;
            float dim1 = radiusFF * 2;
            float dim2 = radiusFF * 2;
            RectangleF eR = new RectangleF(xPos, yPos, dim1, dim2);

            using GraphicsPath path = new GraphicsPath();
            path.AddEllipse(eR);

            FillRegion(gGrp, vvt, t * fckg, path, someBoolean);
        }

        // Painted last, over everything else, using the first colour slice and radius outer8.
        if (outer8 > 0 && locations[0])
        {
            float pos1 = inner2 * (cx1 + outer9 / 2f - outer8);
            float pos2 = inner2 * (cy1 + outer9 / 2f - outer8);
            float size1 = inner2 * 2f * outer8;
            float size2 = inner2 * 2f * outer8;
            RectangleF gR = new RectangleF(pos1, pos2, size1, size2);
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(gR);
            path.CloseFigure();

            FillRegion(gGrp, vvt, 0, path, someBoolean);
        }

        TextureBrush texBrush = new TextureBrush(bmp, WrapMode.Tile);
        // Undoes the upscaling by 1/sz1, flips the y axis and moves the tile origin to the rect's
        // top-left corner.
        texBrush.Transform = new Matrix(1 / sz1, 0, 0, -1 / sz1, rect.X, rect.Y);

        return texBrush;
    }

    private void FillRegion(Graphics g, float[] values, int startIndex, GraphicsPath path, bool b)
    {
        // Clearing first leaves zeros after the fckg copied values. Converted components are
        // scaled from 0–1 to 0–255, so values outside that range make FromArgb throw.
        Array.Clear(fckh, 0, fckh.Length);
        Array.Copy(values, startIndex, fckh, 0, fckg);

        float[] gc = VectorMath.ehkf(fckh, fcjy);
        Color c = System.Drawing.Color.FromArgb((int)(gc[0] * 255), (int)(gc[1] * 255), (int)(gc[2] * 255));

        if (!b)
        {
            c = Color.FromArgb((int)(gc[2] * 255), (int)(gc[1] * 255), (int)(gc[0] * 255));
        }

        using SolidBrush brush = new SolidBrush(c);
        g.FillPath(brush, path);
    }
}
