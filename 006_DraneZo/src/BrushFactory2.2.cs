/*
 * Turns color values into brushes: solid brushes for RGB and gray colors, and hatch or tiled-image
 * brushes for pattern colors. The one-argument CreateBrush takes the pattern color from the
 * pattern's styled shape. Both shorter overloads then pass scale 1 to the four-argument
 * CreateBrush, which dispatches on color space. CreateFillBrush picks a brush by the pattern's
 * runtime type: angled hatch, cross-hatch, percentage shade, numbered hatch style, or bitmap data
 * that may first be wrapped into a 1-bit BMP in memory and have white keyed out. ToColor converts
 * color values to RGB and maps null to Empty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class BrushFactory2{

    private static int counter = 0;

    /// <summary>
    /// Returns null for a null color. Only a Pattern color space takes its pattern color from the
    /// pattern; any other space passes black (0,0,0), which the solid-color branches ignore.
    /// </summary>
    internal static BrushBase3 CreateBrush(ColorValue color) {
        if (color == null) {
            return null;
        }
        ColorValue patternColor = new ColorValue(0, 0, 0);
        if (color.GetColorSpace().Equals((object) BuilderKind.Pattern)) {
            patternColor = ((StyledShape) color.GetPattern()).GetMatrix();
        }
        return BrushFactory2.CreateBrush(color, patternColor, 1f, 1f);
    }
    /// <summary>
    /// The caller supplies the pattern color directly, and scale is fixed at 1 on both axes.
    /// </summary>
    internal static BrushBase3 CreateBrush(ColorValue color, ColorValue patternColor){
        return BrushFactory2.CreateBrush(color, patternColor, 1f, 1f);
    }
    /// <summary>
    /// DeviceRgb and CalibratedRgb give a solid brush of the RGB color. Gray gives a solid gray
    /// brush. Pattern goes to CreateFillBrush, with the color's enabled flag used as the
    /// transparent switch. Any other color space yields null.
    /// </summary>
    internal static BrushBase3 CreateBrush(ColorValue color, ColorValue patternColor, float scaleX, float scaleY) {
        if (color == null) {
            return null;
        }
        if (color.GetColorSpace().Equals((object) BuilderKind.DeviceRgb) || color.GetColorSpace().Equals((object) BuilderKind.CalibratedRgb)) {
            return new ContextBinding(BrushFactory2.ToColor(color));
        }
        if (color.GetColorSpace().Equals((object) BuilderKind.Gray)) {
            // The gray level is read from the red component and repeated in all three channels;
            // for example, red 128 gives RGB (128,128,128).
            return new ContextBinding(ColorValue6.FromArgb((int) color.GetRed(), (int) color.GetRed(), (int) color.GetRed()));
        }
        if (color.GetColorSpace().Equals((object) BuilderKind.Pattern)) {
            return BrushFactory2.CreateFillBrush(color.GetPattern(), patternColor, scaleX, scaleY, color.GetEnabled());
        }
        return null;
    }

    /// <summary>
    /// Returns null for a null pattern, or for a pattern type that none of the branches matches.
    /// scaleX and scaleY only affect the tiled-image branch, while transparent mainly decides what
    /// background the hatch brushes get.
    /// </summary>
    public static BrushBase3 CreateFillBrush(PatternBase pattern, ColorValue patternColor, float scaleX, float scaleY, bool transparent) {
        BrushBase3 result = null;
        if (pattern == null) {
            return null;
        }
        // The pattern color becomes the foreground of every hatch brush; a null pattern color maps
        // to Empty through ToColor.
        ColorValue6 foreColor = BrushFactory2.ToColor(patternColor);
        if (pattern is HatchPattern) {
            HatchPattern hatch      = (HatchPattern) pattern;
            HatchStyle   hatchStyle = HatchStyle.Horizontal;
            float        angle      = hatch.GetAngle();

            // Angles of 180 or more are folded into [0,180), so 225 becomes 45. Negative angles
            // are not folded and fall into the below-90 case.
            if (angle >= 180f) {
                angle %= 180f;
            }
            // Only exactly 0 and 90 give horizontal and vertical lines. Any angle above 90 gives
            // ForwardDiagonal and any below gives BackwardDiagonal, so 45 and 135 become diagonals
            // of opposite direction.
            if (angle == 0f) {
                hatchStyle = HatchStyle.Horizontal;
            } else if (angle == 90f) {
                hatchStyle = HatchStyle.Vertical;
            } else if (angle > 90f) {
                hatchStyle = HatchStyle.ForwardDiagonal;
            } else if (angle < 90f) {
                hatchStyle = HatchStyle.BackwardDiagonal;
            }
            // The background passed is null when transparent is set and white otherwise.
            ColorValue6 backColor = ((!transparent) ? ColorValue6.White : null);
            HatchBrush3 hatchBrush = new HatchBrush3(hatchStyle, foreColor, backColor);
            result = hatchBrush;
        } else if (pattern is CoordinatePoint3D) {
            CoordinatePoint3D crossHatch  = (CoordinatePoint3D) pattern;
            HatchStyle        hatchStyle2 = HatchStyle.Cross;
            float             angle2      = crossHatch.GetAngle();

            // The same folding applies here. Afterwards only 0 and 90 keep the upright Cross; any
            // other angle, such as 45, or 200 (folded to 20), gives DiagonalCross.
            if (angle2 >= 180f) {
                angle2 %= 180f;
            }
            if (angle2 != 0f && angle2 != 90f) {
                hatchStyle2 = HatchStyle.DiagonalCross;
            }
            ColorValue6 backColor2 = ((!transparent) ? ColorValue6.White : null);
            HatchBrush3 crossBrush = new HatchBrush3(hatchStyle2, foreColor, backColor2);
            result = crossBrush;
        } else if (pattern is ImagePattern) {
            // IndexedBlock is tested before the general ImagePattern handling, and its slot index
            // is read as a fill percentage.
            if (pattern is IndexedBlock) {
                IndexedBlock shade = (IndexedBlock) pattern;
                int percent = shade.GetSlotIndex();
                // Below 1 gives solid white, whatever the transparent flag, and above 90 gives a
                // solid foreground brush. Only 1 through 90 reach the hatch table.
                if (percent < 1) {
                    return new ContextBinding(ColorValue6.White);
                }
                if (percent > 90) {
                    return new ContextBinding(foreColor);
                }
                HatchStyle hatchStyle3 = HatchStyle.Horizontal;
                // Each band maps to the next GDI+ percentage style at or above it. For example, 33
                // falls in 31–40 and gets Percent40, and 72 falls in 71–75 and gets Percent75.
                // Because 1..90 is fully covered, the Horizontal default is never kept.
                if (percent > 0 && percent < 6) {
                    hatchStyle3 = HatchStyle.Percent05;
                } else if (percent > 5 && percent < 11) {
                    hatchStyle3 = HatchStyle.Percent10;
                } else if (percent > 10 && percent < 21) {
                    hatchStyle3 = HatchStyle.Percent20;
                } else if (percent > 20 && percent < 26) {
                    hatchStyle3 = HatchStyle.Percent25;
                } else if (percent > 25 && percent < 31) {
                    hatchStyle3 = HatchStyle.Percent30;
                } else if (percent > 30 && percent < 41) {
                    hatchStyle3 = HatchStyle.Percent40;
                } else if (percent > 40 && percent < 51) {
                    hatchStyle3 = HatchStyle.Percent50;
                } else if (percent > 50 && percent < 61) {
                    hatchStyle3 = HatchStyle.Percent60;
                } else if (percent > 60 && percent < 71) {
                    hatchStyle3 = HatchStyle.Percent70;
                } else if (percent > 70 && percent < 76) {
                    hatchStyle3 = HatchStyle.Percent75;
                } else if (percent > 75 && percent < 81) {
                    hatchStyle3 = HatchStyle.Percent80;
                } else if (percent > 80 && percent < 91) {
                    hatchStyle3 = HatchStyle.Percent90;
                }
                // The background is white only when neither transparent nor the shade's enabled
                // flag is set; otherwise it is ColorValue6.Empty.
                ColorValue6 backColor3 = ((!transparent && !shade.GetEnabled()) ? ColorValue6.White : ColorValue6.Empty);
                HatchBrush3 shadeBrush = new HatchBrush3(hatchStyle3, foreColor, backColor3);
                result = shadeBrush;
            } else {
                ImagePattern imagePattern = (ImagePattern) pattern;
                if (imagePattern is PropertyBinder) {
                    PropertyBinder styled = (PropertyBinder) imagePattern;
                    // The stored index is shifted down by one. Stored 2 gives Vertical, 3
                    // BackwardDiagonal, 4 ForwardDiagonal, 5 Cross and 6 DiagonalCross; stored 1
                    // or any other value leaves Horizontal.
                    int  styleIndex = styled.GetStyleIndex() - 1;
                    HatchStyle hatchStyle4 = HatchStyle.Horizontal;
                    if (styleIndex == 1) {
                        hatchStyle4 = HatchStyle.Vertical;
                    } else if (styleIndex == 2) {
                        hatchStyle4 = HatchStyle.BackwardDiagonal;
                    } else if (styleIndex == 3) {
                        hatchStyle4 = HatchStyle.ForwardDiagonal;
                    } else if (styleIndex == 4) {
                        hatchStyle4 = HatchStyle.Cross;
                    } else if (styleIndex == 5) {
                        hatchStyle4 = HatchStyle.DiagonalCross;
                    }
                    // The background is opaque white unless transparent or the pattern's enabled
                    // flag is set, in which case it is white with zero alpha.
                    ColorValue6 backColor4 = ((!transparent && !imagePattern.GetEnabled()) ? ColorValue6.White : ColorValue6.FromArgb(0, 255, 255, 255));
                    result = new HatchBrush3(hatchStyle4, foreColor, backColor4);
                } else {
                    // A ScaledImagePattern's bytes are used as they are. Other image patterns hold
                    // bare 1-bit rows, which are wrapped into a BMP file below.
                    byte[] data = imagePattern.GetBytes();
                    if (!(pattern is ScaledImagePattern)) {
                        byte[] rows   = data;
                        int    width  = imagePattern.GetWidth();
                        int    height = imagePattern.GetHeight();
                        // Patterns narrower than 32 pixels are enlarged by the smallest factor
                        // from 2 up that makes the width a multiple of 32. For example, width 8
                        // gives factor 4, width 12 gives factor 8 (96) and width 16 gives factor
                        // 2. The byte width passed to Scale is (width+7)/8. Widths of 32 or more
                        // are not rescaled even when they are not multiples of 32.
                        if (imagePattern.GetWidth() < 32) {
                            int factor = 2;
                            for (; imagePattern.GetWidth() * factor % 32 != 0; factor++)
                            {
                            }
                        
                            rows = RowTransforms.Scale(rows, (imagePattern.GetWidth() + 7) / 8, imagePattern.GetHeight(), factor);
                            width *= factor;
                            height *= factor;
                        }
                        
                        // The encoder is set up as a 1-bit, single-plane image at the possibly
                        // scaled size, with palette entry 1 set to the pattern color. It is
                        // prepared before its file size is read to size the stream.
                        BmpDecoder encoder = new BmpDecoder();
                        encoder.SetWidth(width);
                        encoder.SetHeight(height);
                        ColorTableBase palette = new MonochromePalette();
                        palette.SetMonochrome(true);
                        palette.Entries()[1] = patternColor;
                        encoder.SetPalette(palette);
                        encoder.SetBitCount(1);
                        encoder.SetPlaneCount(1);
                        encoder.SetMode(2);
                        encoder.Prepare();
                        using (MemoryStream memoryStream = new MemoryStream(encoder.GetFileSize()))
                        {
                            DecodeContext writer = new DecodeContext((Stream) memoryStream);
                            encoder.WriteHeader(writer);
                            // The raw row bytes follow the header directly, and the whole stream
                            // becomes the new data buffer.
                            writer.WriteBytes(rows, 0, rows.Length);
                            writer.Flush();
                            data = ((MemoryStream) writer.BaseStream).ToArray();
                        }
                    }
                    ImageAsset asset;
                    // When transparent or the pattern is enabled, the image is redrawn onto a new
                    // bitmap with pure white color-keyed out, so white pixels turn transparent,
                    // and the result is stored as PNG. Otherwise the bytes are kept unchanged.
                    if (transparent || imagePattern.GetEnabled()) {
                        using (System.Drawing.Image source = System.Drawing.Image.FromStream(new MemoryStream(data)))
                        {
                            Bitmap
                                bitmap  = new Bitmap(source.Width, source.Height);
                            using (Graphics graphics = Graphics.FromImage(bitmap))
                            {
                                ImageAttributes imageAttributes = new ImageAttributes();
                                imageAttributes.SetColorKey(Color.White, Color.White);
                                // The three points are the upper-left, upper-right and lower-left
                                // corners, so the image is drawn at its own size with no skew or
                                // flip.
                                PointF[] destPoints = new PointF[3]
                                {
                                    new PointF(0f, 0f), 
                                    new PointF((float)bitmap.Width, 0f), 
                                    new PointF(0f, (float)bitmap.Height)
                                };
                                graphics.DrawImage(source, destPoints, new RectangleF(0f, 0f, (float)bitmap.Width, (float)bitmap.Height), GraphicsUnit.Pixel, imageAttributes);
                                imageAttributes.Dispose();
                            }

                            asset = new ImageAsset(bitmap);
                            asset.SetFormat(ImageFormat.Png);
                        }

                    } else {
                        asset = new ImageAsset(data);
                    }

                    // Tiles shrink by 1/(divisor·scale), with divisor 4 for bitmap patterns and 2
                    // for ScaledImagePattern. At scale 1 that gives 0.25 or 0.5; at scale 2 it
                    // gives 0.125 or 0.25.
                    float divisor = 4f;
                    if (imagePattern is ScaledImagePattern) {
                        divisor = 2f;
                    }
                    float tileScaleX = 1f / (divisor * scaleX);
                    float tileScaleY = 1f / (divisor * scaleY);
                    float stepX = imagePattern.GetStepX();
                    float stepY = imagePattern.GetStepY();
                    // For scaled patterns the step is multiplied by 2 and the tile scale. At scale
                    // 1 a step of 10 stays 10 (10·2·0.5); at scale 2 it becomes 5. Other patterns
                    // keep their raw step.
                    if (imagePattern is ScaledImagePattern) {
                        stepX = imagePattern.GetStepX() * 2f * tileScaleX;
                        stepY = imagePattern.GetStepY() * 2f * tileScaleY;
                    }
                    // The translation comes from the pattern offset, and the pattern angle is then
                    // applied as a rotation. The bounds cover one step on each axis starting at
                    // the origin.
                    TransformMatrix2 matrix = new TransformMatrix2(tileScaleX, 0f, 0f, tileScaleY, imagePattern.GetOffsetX(), imagePattern.GetOffsetY());
                    matrix.Rotate(imagePattern.GetAngle());
                    asset.SetTransform(matrix);
                    asset.SetBounds(new RectangleF(0f, 0f, stepX, stepY));
                    result = asset;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Alpha is not taken from the color, so the result is always built from RGB alone. Each
    /// component is cast to int, and null maps to Empty.
    /// </summary>
    public static ColorValue6 ToColor(ColorValue color) {
        if (color == null) {
            return ColorValue6.Empty;
        }
        color.GetEnabled();
        ColorValue6 result = ColorValue6.FromArgb((int) color.GetRed(), (int) color.GetGreen(), (int) color.GetBlue());
        return result;
    }
}
