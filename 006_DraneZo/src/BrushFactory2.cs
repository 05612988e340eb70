/*
 * Turns a color value into a fill brush. RGB, CalRGB and gray kinds become solid fills, and the
 * pattern kind is routed to CreateBrushFromSource, which picks a brush by the pattern's runtime
 * type. Line and grid patterns turn their angle into a hatch style, and indexed patterns turn
 * their index into a hatch style or a solid fill. Data patterns are built into an image fill whose
 * matrix scales, positions and rotates the tile, and the ratio arguments shrink that tile. A null
 * color or pattern, or a kind or type that no branch matches, yields null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class BrushFactory2
{
    /// <summary>
    /// Single-argument entry point. For a pattern color the second color comes from the pattern's
    /// origin; every other kind uses black, and both ratios are 1.
    /// </summary>
    internal static ScaledSource CreateBrush(ColorValue8 color)
    {
        if (color == null)
        {
            return null;
        }
        ColorValue8 patternColor = new ColorValue8(0, 0, 0);
        if (color.GetKind() == PixelFormat3.Pattern)
        {
            // The shade is cast through object to LayoutBox5, so a pattern whose shade is not a
            // LayoutBox5 throws InvalidCastException here.
            patternColor = ((LayoutBox5)(object)color.GetShade()).GetOrigin();
        }
        return CreateBrush(color, patternColor, 1f, 1f);
    }

    /// <summary>
    /// Same as the four-argument overload with both ratios fixed at 1.
    /// </summary>
    internal static ScaledSource CreateBrush(ColorValue8 color, ColorValue8 patternColor)
    {
        return CreateBrush(color, patternColor, 1f, 1f);
    }

    internal static ScaledSource CreateBrush(ColorValue8 color, ColorValue8 patternColor, float ratioX, float ratioY)
    {
        if (color == null)
        {
            return null;
        }
        if (color.GetKind() == PixelFormat3.Rgb || color.GetKind() == PixelFormat3.CalRgb)
        {
            return new SolidFillBrush(GetColor(color));
        }
        if (color.GetKind() == PixelFormat3.Gray)
        {
            // Gray carries a single level, read through GetRed and copied into all three channels.
            // For example, red 128 gives RGB(128,128,128).
            return new SolidFillBrush(ColorValue9.FromRgb((int)color.GetRed(), (int)color.GetRed(), (int)color.GetRed()));
        }
        if (color.GetKind() == PixelFormat3.Pattern)
        {
            // Only the pattern kind uses patternColor and the ratios. The color's IsTransparent
            // flag is passed on as isShadingAvailable.
            return CreateBrushFromSource(color.GetShade(), patternColor, ratioX, ratioY, color.IsTransparent());
        }
        return null;
    }

    /// <summary>
    /// Returns a brush corresponding to the pattern.
    /// </summary>
    public static ScaledSource CreateBrushFromSource(ShapeBase4 pattern, ColorValue8 patternColor, float ratioX, float ratioY, bool isShadingAvailable)
    {
        // Default style, kept only when a later branch assigns no other style.
        HatchStyle hatchStyle = HatchStyle.Horizontal;
        if (pattern == null)
        {
            return null;
        }
        ScaledSource brush = null;
        // The pattern color, not the outer color, is the ink of every hatch and solid fill built
        // below, apart from the white cases.
        ColorValue9 color = GetColor(patternColor);
        if (pattern is ToleranceSettings)
        {
            ToleranceSettings lines = (ToleranceSettings)pattern;
            float angle = lines.GetStrokeWidth();
            // Values of 180 or more are folded into 0 to 180, so 225 becomes 45 and 180 becomes 0.
            // Negative values are not folded, so they fall into the below-90 branch.
            if (angle >= 180f)
            {
                angle %= 180f;
            }
            if (angle == 0f)
            {
                hatchStyle = HatchStyle.Horizontal;
            }
            else if (angle == 90f)
            {
                hatchStyle = HatchStyle.Vertical;
            }
            else if (angle > 90f)
            {
                // Above 90 gives ForwardDiagonal, so 135 is forward. Below 90 gives
                // BackwardDiagonal, so 45 is backward.
                hatchStyle = HatchStyle.ForwardDiagonal;
            }
            else if (angle < 90f)
            {
                hatchStyle = HatchStyle.BackwardDiagonal;
            }
            ColorValue9 foreColor = ColorValue9.White;
            // With shading available the second hatch color is null instead of white.
            if (isShadingAvailable)
            {
                foreColor = null;
            }
            brush = new HatchFill(hatchStyle, color, foreColor);
        }
        else if (pattern is DisplayOptions2)
        {
            DisplayOptions2 grid = (DisplayOptions2)pattern;
            hatchStyle = HatchStyle.Cross;
            float angle = grid.GetStrokeWidth();
            if (angle >= 180f)
            {
                angle %= 180f;
            }
            // After folding, only 0 and 90 keep the square Cross. Any other value, for example 30,
            // gives DiagonalCross.
            if (angle != 0f && angle != 90f)
            {
                hatchStyle = HatchStyle.DiagonalCross;
            }
            ColorValue9 foreColor2 = ColorValue9.White;
            if (isShadingAvailable)
            {
                foreColor2 = null;
            }
            brush = new HatchFill(hatchStyle, color, foreColor2);
        }
        else if (pattern is DataSegment)
        {
            if (pattern is IndexedByteSegment)
            {
                IndexedByteSegment car = (IndexedByteSegment)pattern;
                int num2 = car.GetIndex();
                // Indexes below 1 give plain white, and indexes above 90 give a solid fill in the
                // pattern color. Only 1 to 90 reach the hatch table.
                if (num2 < 1)
                {
                    return new SolidFillBrush(ColorValue9.White);
                }
                if (num2 > 90)
                {
                    return new SolidFillBrush(color);
                }
                // Each range picks the next density up. For example, 3 gives Percent05, 15 gives
                // Percent20, 33 gives Percent40 and 85 gives Percent90.
                hatchStyle = HatchStyle.Horizontal;
                if (num2 > 0 && num2 < 6)
                {
                    hatchStyle = HatchStyle.Percent05;
                }
                else if (num2 > 5 && num2 < 11)
                {
                    hatchStyle = HatchStyle.Percent10;
                }
                else if (num2 > 10 && num2 < 21)
                {
                    hatchStyle = HatchStyle.Percent20;
                }
                else if (num2 > 20 && num2 < 26)
                {
                    hatchStyle = HatchStyle.Percent25;
                }
                else if (num2 > 25 && num2 < 31)
                {
                    hatchStyle = HatchStyle.Percent30;
                }
                else if (num2 > 30 && num2 < 41)
                {
                    hatchStyle = HatchStyle.Percent40;
                }
                else if (num2 > 40 && num2 < 51)
                {
                    hatchStyle = HatchStyle.Percent50;
                }
                else if (num2 > 50 && num2 < 61)
                {
                    hatchStyle = HatchStyle.Percent60;
                }
                else if (num2 > 60 && num2 < 71)
                {
                    hatchStyle = HatchStyle.Percent70;
                }
                else if (num2 > 70 && num2 < 76)
                {
                    hatchStyle = HatchStyle.Percent75;
                }
                else if (num2 > 75 && num2 < 81)
                {
                    hatchStyle = HatchStyle.Percent80;
                }
                else if (num2 > 80 && num2 < 91)
                {
                    hatchStyle = HatchStyle.Percent90;
                }
                ColorValue9 foreColor3 = ColorValue9.White;
                // Shading or a dirty segment makes the second color Transparent instead of white.
                if (isShadingAvailable || car.GetDirty())
                {
                    foreColor3 = ColorValue9.Transparent;
                }
                brush = new HatchFill(hatchStyle, color, foreColor3);
            }
            else
            {
                DataSegment segment = (DataSegment)pattern;
                if (segment is IndexedSegment)
                {
                    // The index is shifted down by one, then mapped. Index 2 gives Vertical, 3
                    // BackwardDiagonal, 4 ForwardDiagonal, 5 Cross and 6 DiagonalCross. Any other
                    // index, including 1, stays Horizontal.
                    int num21 = ((IndexedSegment)segment).GetIndex() - 1;
                    hatchStyle = HatchStyle.Horizontal;
                    if (1 == num21)
                    {
                        hatchStyle = HatchStyle.Vertical;
                    }
                    else if (2 == num21)
                    {
                        hatchStyle = HatchStyle.BackwardDiagonal;
                    }
                    else if (3 == num21)
                    {
                        hatchStyle = HatchStyle.ForwardDiagonal;
                    }
                    else if (4 == num21)
                    {
                        hatchStyle = HatchStyle.Cross;
                    }
                    else if (5 == num21)
                    {
                        hatchStyle = HatchStyle.DiagonalCross;
                    }
                    ColorValue9 foreColor4 = ColorValue9.White;
                    if (isShadingAvailable || segment.GetDirty())
                    {
                        // This is white with alpha 0, so the second color is fully transparent.
                        foreColor4 = ColorValue9.FromArgb(0, 255, 255, 255);
                    }
                    brush = new HatchFill(hatchStyle, color, foreColor4);
                }
                else
                {
                    byte[] dataStream = segment.GetData();
                    // PointSet data is handed to the image fill unchanged. Every other data
                    // segment has its bits wrapped in a bitmap file header built here. For these,
                    // GetOffset is the width in pixels and GetLength is the height.
                    if (!(pattern is PointSet))
                    {
                        byte[] objects = dataStream;
                        int width = segment.GetOffset();
                        int height = segment.GetLength();
                        // A width under 32 is tiled by the smallest factor, 2 or more, that makes
                        // width times factor a multiple of 32. For example, width 12 gives factor
                        // 8 and width 96, since 24, 36, 48, 60, 72 and 84 are not multiples of 32.
                        // The height grows by the same factor.
                        if (segment.GetOffset() < 32)
                        {
                            int num3 = 2;
                            while (segment.GetOffset() * num3 % 32 != 0)
                            {
                                num3++;
                            }
                            // Row size is passed as whole bytes rounded up, so width 12 gives
                            // (12+7)/8 = 2 bytes per source row.
                            objects = BitPacking.TileBytes(objects, (segment.GetOffset() + 7) / 8, segment.GetLength(), num3);
                            width = width * num3;
                            height = height * num3;
                        }
                        BitmapFile bitmap = new BitmapFile();
                        bitmap.SetWidth(width);
                        bitmap.SetHeight(height);
                        ItemSequence4 palette = new ColorPalette4();
                        palette.SetBigEndian(true);
                        // Only palette entry 1 is set, to the pattern color, and the table is
                        // written big-endian.
                        palette.GetItems()[1] = patternColor;
                        bitmap.SetColorTable(palette);
                        bitmap.SetBytesPerRow(1);
                        bitmap.SetPlanes(1);
                        bitmap.SetReserved(2);
                        // Sizes must be computed before GetFileSize is read for the stream
                        // capacity and before WriteTo writes the header.
                        bitmap.ComputeSizes();
                        MemoryStream stream = new MemoryStream(bitmap.GetFileSize());
                        try
                        {
                            BinaryWriterWrapper writer = new BinaryWriterWrapper(stream);
                            bitmap.WriteTo(writer);
                            // The pixel rows follow the header directly. The finished file bytes
                            // replace dataStream.
                            writer.Write(objects, 0, objects.Length);
                            writer.Flush();
                            dataStream = ((MemoryStream)writer.BaseStream).ToArray();
                        }
                        finally
                        {
                            ((IDisposable)stream)?.Dispose();
                        }
                    }
                    ImageFill2 dataImageFill;
                    // When shading is available or the segment is dirty, the image is decoded and
                    // redrawn with a white-to-white color key. Every pure white pixel becomes
                    // transparent in the new bitmap, which is then stored as PNG.
                    if (isShadingAvailable || segment.GetDirty())
                    {
                        Image image = Image.FromStream(new MemoryStream(dataStream));
                        try
                        {
                            Bitmap image2 = new Bitmap(image.Width, image.Height);
                            Graphics graphics = Graphics.FromImage(image2);
                            try
                            {
                                using (ImageAttributes imageAttributes = new ImageAttributes())
                                {
                                imageAttributes.SetColorKey(Color.White, Color.White);
                                graphics.DrawImage(image, new PointF[3]
                                {
                                    new PointF(0f, 0f),
                                    new PointF((float)image2.Width, 0f),
                                    new PointF(0f, (float)image2.Height)
                                }, new RectangleF(0f, 0f, (float)image2.Width, (float)image2.Height), GraphicsUnit.Pixel, imageAttributes);
                                }
                            }
                            finally
                            {
                                ((IDisposable)graphics)?.Dispose();
                            }
                            dataImageFill = new ImageFill2(image2);
                            dataImageFill.SetImageFormat(ImageFormat.Png);
                        }
                        finally
                        {
                            ((IDisposable)image)?.Dispose();
                        }
                    }
                    else
                    {
                        dataImageFill = new ImageFill2(dataStream);
                    }
                    // The divisor is 4, or 2 for PointSet, times the ratio. With ratio 1 a data
                    // bitmap is drawn at 0.25 scale and a PointSet at 0.5. With ratioX 2 these
                    // become 0.125 and 0.25.
                    float num23 = 4f;
                    if (segment is PointSet)
                    {
                        num23 = 2f;
                    }
                    float num24 = 1f / (num23 * ratioX);
                    float num25 = 1f / (num23 * ratioY);
                    float num26 = segment.GetWidth();
                    float num27 = segment.GetHeight();
                    // PointSet bounds are width times 2 times the scale. With ratio 1 this gives
                    // width times 1, and with ratio 2 width times 0.5. Other data segments keep
                    // their raw width and height.
                    if (pattern is PointSet)
                    {
                        num26 = segment.GetWidth() * 2f * num24;
                        num27 = segment.GetHeight() * 2f * num25;
                    }
                    // The matrix scales by the computed factors and translates to the segment's
                    // position. The matrix is then rotated by the value from GetStrokeWidth before
                    // it is attached to the fill.
                    TransformMatrix4 matrix = new TransformMatrix4(num24, 0f, 0f, num25, segment.GetPositionX(), segment.GetPositionY());
                    matrix.Rotate(segment.GetStrokeWidth());
                    dataImageFill.SetTransform(matrix);
                    dataImageFill.SetBounds(new RectangleF(0f, 0f, num26, num27));
                    brush = dataImageFill;
                }
            }
        }
        // Null when the pattern is not one of the handled types.
        return brush;
    }

    /// <summary>
    /// Returns color of this colorspace.
    /// </summary>
    public static ColorValue9 GetColor(ColorValue8 color)
    {
        if (color == null)
        {
            // A null color gives Transparent instead of throwing.
            return ColorValue9.Transparent;
        }
        // Each component is truncated by the int cast, for example 200.9 becomes 200.
        return ColorValue9.FromRgb((int)color.GetRed(), (int)color.GetGreen(), (int)color.GetBlue());
    }
}
