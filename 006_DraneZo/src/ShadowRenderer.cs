/*
 * Builds a blurred shadow bitmap for a box with rounded corners. First it draws an alpha mask of
 * the box, grown or shrunk by interior and padded by exterior. The mask fills the shape itself, or
 * everything outside it when isRound is set. Three box-blur passes soften the mask. Then each
 * pixel's blurred alpha is scaled by how many of 16 subsamples fall outside a copy of the box
 * moved by the offsets, or inside it when isRound is set. The result is written as B, G, R, A
 * bytes and handed to the extractor to make the bitmap.
 */
using System.Drawing;
using DrawingRectangle = System.Drawing.Rectangle;

internal static class ShadowRenderer
{
    public static IBitmapContext CreateShadowBitmap(
        Rectangle rect,
        BoundingBox img,
        int exterior,
        int interior,
        Color color,
        int offsetX,
        int offsetY,
        bool isRound,
        IGraphicsContext extractor
        )
    {
        Rectangle baseRect;



        // With isRound the base rectangle shrinks by interior on every side; otherwise it grows. A
        // 100x50 rectangle with interior 5 becomes 90x40 or 110x60.
        baseRect = isRound
            ? DrawingRectangle.Inflate(rect, -interior, -interior)
            : DrawingRectangle.Inflate(rect, interior, interior);

        // If the shrink leaves nothing, null is returned and no bitmap is made.
        if (isRound && (baseRect.Width <= 0 || baseRect.Height <= 0))
            return null;

        Rectangle exteriorRect;
        int width;
        int height;
        int[] pixels;
        int negInterior;
        BoundingBox ia2;
        BoundingBox ia;
        bool contains;
        int off;
        int x;
        int y;
        int width4;
        int x2;
        int y2;
        int[] pixelsEx;
        int[] matrix;
        byte[] imageData;
        int i;
        int alpha;
        int sampleCount;
        int sy;
        int sx;
        float ey;
        float iy2;
        double per;
        byte alpha2;
        int offsetEx4;
        bool in3;
        // The canvas is the base rectangle padded by exterior on each side, which leaves room for
        // the blur to spread.
        exteriorRect = DrawingRectangle.Inflate(baseRect, exterior, exterior);
        width = exteriorRect.Width;
        height = exteriorRect.Height;

        // A zero or negative canvas, for example from a negative exterior, also returns null.
        if (width <= 0 || height <= 0)
            return null;

        pixels = new int[width * height];
        // This sign makes the mask's box grow by interior normally and shrink with isRound,
        // matching baseRect.
        negInterior = isRound ? -interior : interior;
        // Shape of img moved into canvas coordinates. The GetBottom and GetTop values are shifted
        // by the canvas X and serve as the x bounds. The other pair is shifted by the canvas Y and
        // serves as the y bounds. The four corner radius pairs are copied unchanged.
        ia = new BoundingBox(
            img.__nb2e6b665abde0b73fbe2659e() - (CssValue)exteriorRect.Y - (CssValue)negInterior,
            img.GetTop() - (CssValue)exteriorRect.X + (CssValue)negInterior,
            img.GetRight() - (CssValue)exteriorRect.Y + (CssValue)negInterior,
            img.GetBottom() - (CssValue)exteriorRect.X - (CssValue)negInterior,
            img.__n1b3d2eed2b3bbfe1e21c9dda(),
            img.__nc4842c970b7b68ea70afaf53(),
            img.GetBottomLeft(),
            img.__n41b88a97985ef0a9922beec9()
            );
        // The same shape moved by offsetX and offsetY instead of by interior; it is used only for
        // the coverage test after blurring.
        ia2 = new BoundingBox(
            img.__nb2e6b665abde0b73fbe2659e() - (CssValue)(exteriorRect.Y + offsetY),
            img.GetTop() - (CssValue)(exteriorRect.X + offsetX),
            img.GetRight() - (CssValue)(exteriorRect.Y + offsetY),
            img.GetBottom() - (CssValue)(exteriorRect.X + offsetX),
            img.__n1b3d2eed2b3bbfe1e21c9dda(),
            img.__nc4842c970b7b68ea70afaf53(),
            img.GetBottomLeft(),
            img.__n41b88a97985ef0a9922beec9()
            );

        // Each pixel whose top-left point lies in the shape (or outside it, with isRound) gets
        // color.A; every other pixel stays zero.
        for (y = 0; y < height; y++)
        {
            off = y * width;

            for (x = 0; x < width; x++)
            {
                contains = IsInside(ia, (float)x, (float)y);

                if (isRound == false)
                {
                    if (contains)
                        pixels[off + x] = color.A;
                }
                else
                {
                    if (contains == false)
                        pixels[off + x] = color.A;
                }
            }
        }

        // BoxBlur leaves its result in its second array and overwrites its first. The three passes
        // therefore alternate arrays, and the last blur ends in pixelsEx.
        pixelsEx = new int[width * height];
        // Half of exterior is the radius given to GetBoxSizes.
        exterior /= 2;
        matrix = GetBoxSizes(exterior, 6);
        // Each pass turns a box width into a radius; width 5 gives radius 2.
        BoxBlur(pixels, pixelsEx, width, height, (matrix[0] - 1) / 2);
        BoxBlur(pixelsEx, pixels, width, height, (matrix[1] - 1) / 2);
        BoxBlur(pixels, pixelsEx, width, height, (matrix[2] - 1) / 2);

        width4 = width * 4;
        imageData = new byte[width4 * height];

        // Each blurred pixel is sampled on a 4x4 grid at the subpixel centres 0.125, 0.375, 0.625
        // and 0.875, against the moved shape.
        for (i = 0; i < pixelsEx.Length; i++)
        {
            alpha = pixelsEx[i];

            // Pixels the blur left at zero stay fully transparent.
            if (alpha <= 0)
                continue;

            // Turns the flat index back into a column and a row of the canvas.
            y2 = i / width;
            x2 = i - y2 * width;
            sampleCount = 0;

            for (sy = 0; sy < 4; sy++)
            {
                ey = y2 + (sy + .5f) / 4f;

                for (sx = 0; sx < 4; sx++)
                {
                    iy2 = x2 + (sx + .5f) / 4f;
                    // Without isRound a subsample counts when it lies outside the moved shape;
                    // with isRound it counts when it lies inside.
                    in3 = !IsInside(ia2, iy2, ey);

                    if (isRound)
                        in3 = !in3;

                    if (in3)
                        sampleCount++;
                }
            }

            // A pixel with no counted subsamples stays transparent.
            if (sampleCount == 0)
                continue;

            // Alpha is scaled by the counted share. 12 of 16 subsamples gives 0.75, so a blurred
            // alpha of 200 becomes 150. Math.Min keeps the value within 255 before the cast to
            // byte.
            per = sampleCount / 16d;
            alpha2 = (byte)System.Math.Min(alpha * per, 255);
            offsetEx4 = i * 4;
            // Bytes go in blue, green, red, alpha order, four per pixel.
            imageData[offsetEx4] = color.B;
            imageData[offsetEx4 + 1] = color.G;
            imageData[offsetEx4 + 2] = color.R;
            imageData[offsetEx4 + 3] = alpha2;
        }

        // The filled buffer goes, with the canvas width and height, to the extractor's
        // __n998853e2da836811c303e671 method, and its result is returned.
        return extractor.__n998853e2da836811c303e671(imageData, width, height);
    }

    /// <summary>
    /// Tests a point against a box with x bounds from GetBottom and GetTop and y bounds from
    /// __nb2e6b665abde0b73fbe2659e and GetRight. Each corner has one radius pair: GetFirst along x,
    /// GetSecond along y. Lower bounds are inclusive and upper bounds exclusive. A point in a
    /// corner's radius zone is tested against that corner's ellipse.
    /// </summary>
    private static bool IsInside(BoundingBox rr, float x, float y)
    {
        if ((CssValue)x < rr.GetBottom() ||
            (CssValue)x >= rr.GetTop() ||
            (CssValue)y < rr.__nb2e6b665abde0b73fbe2659e() ||
            (CssValue)y >= rr.GetRight()
        )
            return false;

        // Corner at the lowest x and y, using the __n1b3d2eed2b3bbfe1e21c9dda radii. The point is
        // made relative to the ellipse centre, which sits one radius in from each edge.
        if ((CssValue)x < rr.GetBottom() + rr.__n1b3d2eed2b3bbfe1e21c9dda().GetFirst() &&
            (CssValue)y < rr.__nb2e6b665abde0b73fbe2659e() + rr.__n1b3d2eed2b3bbfe1e21c9dda().GetSecond()
        )
            return IsInsideEllipse(
                x - (float)(rr.GetBottom() + rr.__n1b3d2eed2b3bbfe1e21c9dda().GetFirst()),
                y - (float)(rr.__nb2e6b665abde0b73fbe2659e() + rr.__n1b3d2eed2b3bbfe1e21c9dda().GetSecond()),
                rr.__n1b3d2eed2b3bbfe1e21c9dda().GetFirst(),
                rr.__n1b3d2eed2b3bbfe1e21c9dda().GetSecond()
            );

        // Corner at the highest x and lowest y.
        if ((CssValue)x >= rr.GetTop() - rr.__nc4842c970b7b68ea70afaf53().GetFirst() &&
            (CssValue)y < rr.__nb2e6b665abde0b73fbe2659e() + rr.__nc4842c970b7b68ea70afaf53().GetSecond()
        )
            return IsInsideEllipse(
                x - (float)(rr.GetTop() - rr.__nc4842c970b7b68ea70afaf53().GetFirst()),
                y - (float)(rr.__nb2e6b665abde0b73fbe2659e() + rr.__nc4842c970b7b68ea70afaf53().GetSecond()),
                rr.__nc4842c970b7b68ea70afaf53().GetFirst(),
                rr.__nc4842c970b7b68ea70afaf53().GetSecond()
            );

        // Corner at the lowest x and highest y, using GetBottomLeft.
        if ((CssValue)x < rr.GetBottom() + rr.GetBottomLeft().GetFirst() &&
            (CssValue)y >= rr.GetRight() - rr.GetBottomLeft().GetSecond()
        )
            return IsInsideEllipse(
                x - (float)(rr.GetBottom() + rr.GetBottomLeft().GetFirst()),
                y - (float)(rr.GetRight() - rr.GetBottomLeft().GetSecond()),
                rr.GetBottomLeft().GetFirst(),
                rr.GetBottomLeft().GetSecond()
            );

        // Corner at the highest x and y.
        if ((CssValue)x >= rr.GetTop() - rr.__n41b88a97985ef0a9922beec9().GetFirst() &&
            (CssValue)y >= rr.GetRight() - rr.__n41b88a97985ef0a9922beec9().GetSecond()
        )
            return IsInsideEllipse(
                x - (float)(rr.GetTop() - rr.__n41b88a97985ef0a9922beec9().GetFirst()),
                y - (float)(rr.GetRight() - rr.__n41b88a97985ef0a9922beec9().GetSecond()),
                rr.__n41b88a97985ef0a9922beec9().GetFirst(),
                rr.__n41b88a97985ef0a9922beec9().GetSecond()
            );

        // Outside every corner zone, the bounds test has already decided the point is inside.
        return true;
    }

    private static bool IsInsideEllipse(float x, float y, CssValue ex, CssValue er)
    {
        // Radii below 1 are raised to 1, so a zero radius cannot divide by zero. The point is
        // inside when its scaled distance from the centre is at most 1.
        double dx = x / System.Math.Max((double)(float)ex, 1d);
        double dy = y / System.Math.Max((double)(float)er, 1d);

        return dx * dx + dy * dy <= 1;
    }

    /// <summary>
    /// Returns box widths for repeated box blurs that together approximate a Gaussian of the given
    /// radius. The first countLower widths are lower and the rest are lower + 2, so all are odd.
    /// </summary>
    private static int[] GetBoxSizes(int radius, int boxes)
    {
        // This uses integer arithmetic. Radius 4 with 6 boxes gives 12*16/6 + 1 = 33, whose square
        // root is 5.74, so lower = 5.
        int lower = (int)System.Math.Floor(System.Math.Sqrt(12 * radius * radius / boxes + 1));
        // The widths must be odd so that each box centres on a pixel.
        if (lower % 2 == 0) lower--;
        int upper = lower + 2;
        // Continuing with radius 4: (192 - 150 - 120 - 18) / -24 = 4, so the widths are 5, 5, 5,
        // 5, 7, 7.
        int countLower = (int)System.Math.Round((12 * radius * radius - boxes * lower * lower - 4 * boxes * lower - 3 * boxes) / (double)(-4 * lower - 4));

        var list = new System.Collections.Generic.List<int>();
        for (int i = 0; i < boxes; i++)
            list.Add(i < countLower ? lower : upper);
        return list.ToArray();
    }

    /// <summary>
    /// Copies in into out, blurs rows from out into in, then blurs columns from in back into out.
    /// The caller's in array is scratch and ends up holding the row-only blur.
    /// </summary>
    private static void BoxBlur(int[] @in, int[] @out, int width, int height, int radius)
    {
        for (int i = 0; i < @in.Length; i++)
        {
            @out[i] = @in[i];
        }

        BoxBlurHorizontal(@out, @in, width, height, radius);
        BoxBlurVertical(@in, @out, width, height, radius);
    }

    /// <summary>
    /// Running-sum blur of each row over a window of 2*radius+1 pixels. Values past either end are
    /// taken as the row's first or last pixel. With radius 1, the row 0, 3, 6 becomes 1, 3, 5.
    /// </summary>
    private static void BoxBlurHorizontal(int[] @in, int[] @out, int width, int height, int radius)
    {
        double invarg = 1.0 / (radius + radius + 1);
        for (int i = 0; i < height; i++)
        {
            int fi = i * width;
            int li = fi;
            int ri = fi + radius;
            int fv = @in[fi];
            int lv = @in[fi + width - 1];
            // The starting sum stands for the window centred one pixel left of the row: radius+1
            // copies of the first pixel plus the first radius pixels.
            int val = (radius + 1) * fv;

            for (int j = 0; j < radius; j++) val += @in[fi + j];
            // Left edge: each step adds the pixel entering on the right and drops a clamped copy
            // of the first pixel.
            for (int j = 0; j <= radius; j++)
            {
                val += @in[ri++] - fv;
                @out[fi++] = (int)System.Math.Round(val * invarg);
            }
            // Middle: each step adds the entering pixel and drops the one leaving.
            for (int j = radius + 1; j < width - radius; j++)
            {
                val += @in[ri++] - @in[li++];
                @out[fi++] = (int)System.Math.Round(val * invarg);
            }
            // Right edge: the entering value is clamped to the last pixel.
            for (int j = width - radius; j < width; j++)
            {
                val += lv - @in[li++];
                @out[fi++] = (int)System.Math.Round(val * invarg);
            }
        }
    }

    /// <summary>
    /// The same running sum runs down each column, stepping by width; ri starts radius rows down
    /// and lv is the column's bottom pixel.
    /// </summary>
    private static void BoxBlurVertical(int[] @in, int[] @out, int width, int height, int radius)
    {
        double invarg = 1.0 / (radius + radius + 1);
        for (int i = 0; i < width; i++)
        {
            int fi = i;
            int li = fi;
            int ri = fi + radius * width;
            int fv = @in[fi];
            int lv = @in[fi + width * (height - 1)];
            int val = (radius + 1) * fv;

            for (int j = 0; j < radius; j++) val += @in[fi + j * width];
            for (int j = 0; j <= radius; j++)
            {
                val += @in[ri] - fv;
                @out[fi] = (int)System.Math.Round(val * invarg);
                ri += width;
                fi += width;
            }
            for (int j = radius + 1; j < height - radius; j++)
            {
                val += @in[ri] - @in[li];
                @out[fi] = (int)System.Math.Round(val * invarg);
                li += width;
                ri += width;
                fi += width;
            }
            for (int j = height - radius; j < height; j++)
            {
                val += lv - @in[li];
                @out[fi] = (int)System.Math.Round(val * invarg);
                li += width;
                fi += width;
            }
        }
    }
}
