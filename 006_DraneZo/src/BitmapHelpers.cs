internal static partial class BitmapHelpers
{
    /// <summary>
    /// Builds a new ServiceHost3 and sets its footer to a LineSegment2 made from the width and
    /// height of a, each converted to TagKind.Option14. It then sets the host's width from b and
    /// its height from c through Quantity3 casts.
    /// </summary>
    internal static ServiceHost3 CreateTransform(Bounds4 a, float b, float c)
    {
        ServiceHost3 d = new ServiceHost3();
        d.GetFooter().ffyr().aurv(new LineSegment2(Measurement.CreateHzmSixth(Measurement.CreateHzmSeventh(a.Width()).ConvertTo(TagKind.Option14)), Measurement.CreateHzmSixth(Measurement.CreateHzmSeventh(a.Height()).ConvertTo(TagKind.Option14))));
        d.SetWidth((Quantity3)b);
        d.SetHeight((Quantity3)c);
        return d;
    }
    /// <summary>
    /// The bounds start at 0,0. The third constructor argument comes from End() and the fourth from
    /// Start() of the same chain; each is converted to TagKind.Option15 and truncated to int.
    /// </summary>
    internal static Bounds4 CreateBounds(IResourceSession a)
    {
        int b = 0;
        int c = 0;
        int d = (int)a.Source().__n46a351f0634239d32d6e1171().GetFooter().ffyr().auru().End().ConvertTo(TagKind.Option15);
        int e = (int)a.Source().__n46a351f0634239d32d6e1171().GetFooter().ffyr().auru().Start().ConvertTo(TagKind.Option15);
        Bounds4 f = new Bounds4(b, c, d, e);
        return f;
    }
    /// <summary>
    /// Convenience overload that calls the full RenderImage with a local out flag and discards that
    /// flag.
    /// </summary>
    internal static PixelBuffer RenderImage(Bounds4 a, Canvas b, IResourceSession c, float d, float e, bool f, System.Drawing.Drawing2D.Matrix g, System.Threading.CancellationToken h)
    {
        Bounds4 j = a;
        Canvas k = b;
        IResourceSession l = c;
        bool i;
        return RenderImage(j, k, l, d, e, f, out i, g, h);
    }
    /// <summary>
    /// Caps width and height separately at 3000. For example, 4000×1200 becomes 3000×1200, and
    /// 2500×5000 becomes 2500×3000.
    /// </summary>
    internal static Bounds4 ClampSize(Bounds4 a)
    {
        Bounds4 b = a;
        if (b.Width() > 3000)
        {
            b.SetWidth(3000);
        }
        if (b.Height() > 3000)
        {
            b.SetHeight(3000);
        }
        return b;
    }
    /// <summary>
    /// Each DPI first defaults to its value capped at 96. The requested pair is kept only if a or b
    /// exceeds 96 and c, scaled by a/96 and b/96, covers at most 3,000,000 units. Example: a=b=192
    /// with c of 1000×1000 scales to 2000×2000 = 4,000,000, so the result is (96,96). With c of
    /// 800×800 it scales to 1600×1600 = 2,560,000, so the result is (192,192).
    /// </summary>
    internal static System.Tuple<int, int> ComputeDpiSize(int a, int b, Bounds4 c)
    {
        int d = System.Math.Min(a, 96);
        int e = System.Math.Min(b, 96);
        if (a > 96 || b > 96)
        {
            System.Drawing.Drawing2D.Matrix f = new System.Drawing.Drawing2D.Matrix(a / 96f, 0f, 0f, b / 96f, 0f, 0f);
            Bounds4 g = c.Transform(f);
            if (g.Width() * g.Height() <= 3000000)
            {
                d = a;
                e = b;
            }
        }
        return System.Tuple.Create<int, int>(d, e);
    }
    /// <summary>
    /// Draws the region b of c into a new 32bpp ARGB bitmap of a's size. DrawImage scales the
    /// region when a and b differ in size. The caller receives the new bitmap and the source bitmap
    /// is left unchanged.
    /// </summary>
    private static System.Drawing.Bitmap CropBitmap(Bounds4 a, Bounds4 b, System.Drawing.Bitmap c)
    {
        System.Drawing.Bitmap f = default;
        System.Drawing.Bitmap d = new System.Drawing.Bitmap(a.Width(), a.Height(), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        using (System.Drawing.Graphics e = System.Drawing.Graphics.FromImage(d))
        {
            e.DrawImage(c, new System.Drawing.Rectangle(0, 0, a.Width(), a.Height()), new System.Drawing.Rectangle(b.X(), b.Y(), b.Width(), b.Height()), System.Drawing.GraphicsUnit.Pixel);
            f = d;
        }
        return f;
    }
    internal static PixelBuffer RenderGradientBitmap(IGraphicsFactory a, Bounds4 b, System.Func<IPaint> c, float d, float e)
    {
        using (System.Drawing.Bitmap f = new System.Drawing.Bitmap(b.Width(), b.Height(), System.Drawing.Imaging.PixelFormat.Format32bppArgb))
        {
            f.SetResolution(d, e);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(f))
            {
                // With the page unit set to Point, brush and rectangle coordinates are read in
                // points and converted through the resolution set just above.
                g.PageUnit = System.Drawing.GraphicsUnit.Point;
                g.PageScale = 1f;
                using (System.Drawing.Brush h = DrawingConverter.ToBrush(c()))
                {
                    if (h is System.Drawing.Drawing2D.LinearGradientBrush i)
                    {
                        // Shifts a linear gradient by the top-left of its own rectangle so the
                        // gradient starts at the bitmap origin. Any existing transform is combined
                        // through Matrix.Multiply, whose default order prepends it.
                        System.Drawing.Drawing2D.Matrix j = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, -i.Rectangle.Left, -i.Rectangle.Top);
                        if (i.Transform != null)
                        {
                            j.Multiply(i.Transform);
                        }
                        i.Transform = j;
                    }
                    // Fills the whole bitmap. A non-gradient brush is used as it is.
                    g.FillRectangle(h, new System.Drawing.Rectangle(0, 0, b.Width(), b.Height()));
                }
                return new PixelBuffer(b, b, f, false);
            }
        }
    }
    /// <summary>
    /// Returns every pixel as one int in row-major order, width × height entries long. Any bitmap
    /// whose format is not Format32bppArgb throws an ArgumentException before locking.
    /// </summary>
    internal static int[] ReadPixels(System.Drawing.Bitmap a)
    {
        int[] g = default;
        if (a.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
        {
            throw new System.ArgumentException("Invalid pixel format, 32 bit per pixel alpha pre-multiplied BGRA format required.");
        }
        int b = default, c = default, f = default, h = default, i = default;
        System.Drawing.Rectangle j = new System.Drawing.Rectangle(0, 0, a.Width, a.Height);
        int[] e = new int[a.Width * a.Height];
        System.Drawing.Imaging.BitmapData d = a.LockBits(j, System.Drawing.Imaging.ImageLockMode.ReadOnly, a.PixelFormat);
        try
        {
            g = e;
            for (b = j.Top; b < j.Bottom; b++)
            {
                // l is where this row starts in the output array. h is the row's byte offset in
                // the locked data; using Stride skips any padding at the end of each row.
                int l = (b - j.Top) * j.Width;
                h = b * d.Stride;
                f = l;
                for (c = j.Left; c < j.Right; c++)
                {
                    // Each pixel takes 4 bytes, so c*4 is its byte offset inside the row.
                    i = System.Runtime.InteropServices.Marshal.ReadInt32(d.Scan0, c * 4 + h);
                    g[f++] = i;
                }
            }
        }
        finally
        {
            // The unlock sits in finally, so the bitmap is released even if a read throws.
            a.UnlockBits(d);
        }
        return e;
    }
}
