/*
 * Computes the drawing bounds of rotated shapes and of callout shapes, and builds the brushes used
 * to fill shapes and their shadows. The bounds methods start from the shape's position and size.
 * They apply its rotation, flips and line weight, and read the shape's adjust values, which are
 * scaled so that 100000 means the full width or height. When Geometry is null, they use built-in
 * defaults instead. Every GetFillBrush overload follows the same path: no fill, then fill format,
 * then solid colour, then an optional black-and-white pass through ConvertBrushToBlackWhite and
 * ConvertBrush. Shadow brushes reuse GetFillBrush and darken its colours with
 * GetColorByDepthAndLightness.
 */
using System;

using System.Collections;

using System.Drawing;

using System.Drawing.Drawing2D;

using Aspose.Cells.Drawing;

using Aspose.Cells.Internal.Rendering;

using Aspose.Cells.Internal.Porting;



namespace Aspose.Cells.Rendering

{

    internal partial struct UtilShape2007

    {

        /// <summary>
        /// Returns the area a rectangular callout covers, including its tail point. If the tail
        /// lies inside the shape box, the box is returned as is. Otherwise the box is grown toward
        /// the tail and then passed through GetRotationRectFromOriginRect with the shape's
        /// rotation.
        /// </summary>
        internal static RectangleF GetRectangularCalloutNew(ShapeShape2007 shape, bool isForPdf)

        {

            RectangleF r;

            // For PDF output with a rotation in the 45–135 range, width and height are swapped and
            // the box goes through GetRotationRectFromOriginRect with −90 before any tail
            // measuring, so the later steps work on the swapped box.
            if (isForPdf == true &&

                (shape.IsRotation45_135))

            {

                r = new RectangleF(shape.X, shape.Y, shape.Height, shape.Width);

                r = UtilShape2003.GetRotationRectFromOriginRect(r, -90,

                    r);

            }

            else

            {

                r = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);

            }



            float realHeight = 0;

            float realWidth = 0;



            float fIx;



            float fIy;



            // Adjust value 0 is read as the tail's horizontal offset from the centre and value 1
            // as its vertical offset, both in units of 1/100000 of the size. Geometry must hold at
            // least two adjust values.
            if (shape.Geometry != null)

            {

                realHeight = Convert.ToSingle(shape.Geometry.AdjustValues[0]);

                realWidth = Convert.ToSingle(shape.Geometry.AdjustValues[1]);

            }

            else

            {

                realHeight = -20473;

                realWidth = 61957;

            }

            // fIx and fIy give how far the tail reaches, measured from the box edge on the side
            // opposite the tail; the sign is dropped by Math.Abs. Example: width 100, height 50,
            // default values: fIx = 50 + 100·0.20473 = 70.47 and fIy = 25 + 50·0.61957 = 55.98.
            fIx = r.Width / 2 + r.Width * Math.Abs(realHeight / 100000);

            fIy = r.Height / 2 + r.Height * Math.Abs(realWidth / 100000);



            // When both reaches fit inside the box, the tail adds nothing and r is returned
            // without the rotation step.
            if (fIx <= r.Width && fIy <= r.Height)

            {

                return r;

            }

            else

            {

                float fDx = 0;

                float fDy = 0;

                float fLdx = 0;

                float fLdy = 0;

                // alpha is the angle, in degrees, between the vertical and the box diagonal. It is
                // used to split the full circle into sectors that face the top/bottom and
                // left/right edges. For 100×50, alpha = atan(2) ≈ 63.43°.
                float alpha = (float)(Math.Atan(r.Width / r.Height) * 180 / System.Math.PI);



                float beta = 0;

                PointF[] points = new PointF[7];

                // beta places the tail's direction in the quadrant given by the signs of the two
                // offsets. The arctangent of fIy/fIx is mirrored to 180−, 180+ or 360−. For the
                // example (negative x offset, positive y offset), beta = 180 − 38.46 = 141.54°.
                if (realHeight > 0 && realWidth > 0)

                {

                    beta = (float)(Math.Atan(fIy / fIx) * 180 / System.Math.PI);

                }

                else if (realHeight <= 0 && realWidth > 0)

                {

                    beta = 180 - (float)(Math.Atan(fIy / fIx) * 180 / System.Math.PI);

                }

                else if (realHeight < 0 && realWidth <= 0)

                {

                    beta = 180 + (float)(Math.Atan(fIy / fIx) * 180 / System.Math.PI);

                }

                else

                {

                    beta = 360 - (float)(Math.Atan(fIy / fIx) * 180 / System.Math.PI);

                }



                // The sectors are tested in order and share their boundary angles, so an angle on
                // a boundary takes the first matching branch. fDx/fDy is how much the box grows,
                // and fLdx/fLdy moves its left or top edge when the growth is on that side.
                // Example: 141.54 lies in 26.57–153.43, so fDy = 5.98, fDx = 0 and the result is
                // 100×55.98.
                if (beta >= (90 - alpha) && beta <= (90 + alpha))

                {

                    fDy = fIy - r.Height;



                    if (fIx > r.Width)

                    {

                        fDx = fIx - r.Width;

                    }

                    if (beta > 90 && beta <= 90 + alpha)

                    {

                        fLdx = -fDx;

                    }

                }

                else if (beta >= (90 + alpha) && beta <= (180 + 90 - alpha))

                {

                    fDx = fIx - r.Width;



                    fLdx = -fDx;



                    if (fIy > r.Height)

                    {

                        fDy = fIy - r.Height;

                    }



                    if (beta > 180 && beta <= 180 + 90 - alpha)

                    {

                        fLdy = -fDy;

                    }

                }

                else if (beta >= (180 + 90 - alpha) && beta <= (270 + alpha))

                {

                    fDy = fIy - r.Height;



                    fLdy = -fDy;



                    if (fIx > r.Width)

                    {

                        fDx = fIx - r.Width;

                    }



                    if ((beta >= 180 + 90 - alpha && beta <= 270))

                    {

                        fLdx = -fDx;

                    }

                }

                else if (beta >= (270 + alpha) && beta <= 360)

                {

                    fDx = fIx - r.Width;



                    if (fIy > r.Height)

                    {

                        fDy = fIy - r.Height;

                    }



                    fLdy = -fDy;



                }

                else if (beta >= 0 && beta <= (90 - alpha))

                {

                    fDx = fIx - r.Width;

                    if (fIy > r.Height)

                    {

                        fDy = fIy - r.Height;

                    }

                }

                // Growth on the left or top is made by moving the origin back by fDx/fDy and
                // widening by the same amount, so the opposite edge stays where it was.
                RectangleF rc = new RectangleF(r.X + fLdx, r.Y + fLdy, r.Width + fDx,

                    r.Height + fDy);



                // The grown rectangle is rotated using the ungrown r as the reference, so the
                // rotation is based on the shape's own box rather than on the enlarged one.
                rc = UtilShape2003.GetRotationRectFromOriginRect(r, shape.Rotation, rc);



                return rc;

            }



        }

        /// <summary>
        /// Returns the size of the box that encloses a layout rotated by the given number of
        /// degrees, keeping the layout's top-left corner. Width = |W·cosθ| + |H·sinθ| and height =
        /// |W·sinθ| + |H·cosθ|. Example: 100×40 at 30° gives 106.6×84.64, and at 90° gives 40×100.
        /// </summary>
        internal static RectangleF GetRotationRectanglePDF(int rotation, RectangleF layout)

        {

            RectangleF rect;

            rect = new RectangleF();

            float sinx = 0;

            float cosx = 0;

            float siny = 0;

            float cosy = 0;



            double xrad = ShapeMath.ToRadians(rotation);

            double yrad = ShapeMath.ToRadians(90 - rotation);

            sinx = (float)(layout.Width * Math.Sin(xrad));

            cosx = (float)(layout.Width * Math.Cos(xrad));

            // cos(90−θ) equals sinθ and sin(90−θ) equals cosθ, so siny is H·sinθ and cosy is
            // H·cosθ despite their names.
            siny = (float)(layout.Height * Math.Cos(yrad));

            cosy = (float)(layout.Height * Math.Sin(yrad));



            float nw = 0;

            float nh = 0;

            nw = System.Math.Abs(cosx) + System.Math.Abs(siny);

            nh = System.Math.Abs(sinx) + System.Math.Abs(cosy);



            rect = new RectangleF(layout.X, layout.Y, nw, nh);



            return rect;

        }

        /// <summary>
        /// Same rotated-box size as GetRotationRectanglePDF, taken from the shape. It also makes
        /// room for the line: the result is inflated by the full line weight on every side, so its
        /// width grows by twice the weight, and arrowheads add further space.
        /// </summary>
        internal static RectangleF GetRotationRectangle(ShapeShape2007 shape)

        {

            RectangleF rect;

            rect = new RectangleF();

            float sinx = 0;

            float cosx = 0;

            float siny = 0;

            float cosy = 0;



            double xrad = ShapeMath.ToRadians(shape.Rotation);

            double yrad = ShapeMath.ToRadians(90 - shape.Rotation);

            sinx = (float)(shape.Width * Math.Sin(xrad));

            cosx = (float)(shape.Width * Math.Cos(xrad));

            siny = (float)(shape.Height * Math.Cos(yrad));

            cosy = (float)(shape.Height * Math.Sin(yrad));



            float nw = 0;

            float nh = 0;

            nw = System.Math.Abs(cosx) + System.Math.Abs(siny);

            nh = System.Math.Abs(sinx) + System.Math.Abs(cosy);

            float startX = shape.X;

            float startY = shape.Y;

            // With an end arrowhead, the origin moves by 4·cosθ. The move is vertical for
            // rotations in the 45–135 range and horizontal otherwise; at 0° this is 4 units along
            // X.
            if (shape.Line.EndheadStyle != ShapeArrow.None)

            {

                if (shape.IsRotation45_135)

                {

                    startY += (float)(4 * Math.Cos((xrad)));



                }

                else

                    startX += (float)(4 * Math.Cos((xrad)));



            }



            rect = new RectangleF(startX, startY, nw, nh);



            rect.Inflate(shape.Line.Weight, shape.Line.Weight);

            // If either end has an arrowhead, 4 more units go to the smaller side of the box.
            if (shape.Line.BeginheadStyle != ShapeArrow.None || shape.Line.EndheadStyle != ShapeArrow.None)

            {

                if (rect.Width < rect.Height)

                {

                    rect.Width += 4;

                }

                else

                {

                    rect.Height += 4;

                }

            }

            return rect;

        }



        /// <summary>
        /// Rotated-box size only, placed at the shape's position, with no allowance for line weight
        /// or arrowheads.
        /// </summary>
        internal static RectangleF GetRotationRectangle4(ShapeShape2007 shape)

        {

            RectangleF rect;

            rect = new RectangleF();

            float sinx = 0;

            float cosx = 0;

            float siny = 0;

            float cosy = 0;



            double xrad = ShapeMath.ToRadians(shape.Rotation);

            double yrad = ShapeMath.ToRadians(90 - shape.Rotation);

            sinx = (float)(shape.Width * Math.Sin(xrad));

            cosx = (float)(shape.Width * Math.Cos(xrad));

            siny = (float)(shape.Height * Math.Cos(yrad));

            cosy = (float)(shape.Height * Math.Sin(yrad));



            float nw = 0;

            float nh = 0;

            nw = System.Math.Abs(cosx) + System.Math.Abs(siny);

            nh = System.Math.Abs(sinx) + System.Math.Abs(cosy);

            rect = new RectangleF(shape.X, shape.Y, nw, nh);



            return rect;

        }



        /// <summary>
        /// Tints the fill's own colour with the given depth and lightness.
        /// </summary>
        private static Color GetFillColor(ShapeFill fill, float depth, float lightness)

        {

            return UtilShape2007.GetColorByDepthAndLightness(fill.FillColor, depth, lightness);

        }



        /// <summary>
        /// Lightness is truncated to an integer and added to each colour channel. The sum is
        /// clamped to 0–255 and then scaled by depth; alpha is kept. Example: R = 200, lightness
        /// 10.7, depth 0.5 gives (200+10) × 0.5 = 105.
        /// </summary>
        internal static Color GetColorByDepthAndLightness(Color color, float depth, float lightness)

        {

            float alpha = color.A;

            float red = color.R + (int)lightness;

            // Depth is applied after the clamp, so channels stay inside 0–255 only while depth is
            // between 0 and 1.
            red = (float)(System.Math.Max(0f, System.Math.Min(red, 255f)) * depth);

            float green = color.G + (int)lightness;

            green = (float)(System.Math.Max(0f, System.Math.Min(green, 255f)) * depth);

            float blue = color.B + (int)lightness;

            blue = (float)(System.Math.Max(0f, System.Math.Min(blue, 255f)) * depth);

            return Color.FromArgb((int)alpha, (int)red, (int)green, (int)blue);

        }

        /// <summary>
        /// Tints every colour stop of a blend. The resulting blend has the same stop positions and
        /// stop count as the source.
        /// </summary>
        internal static ColorBlend GetColorBlendByDepthAndLightness(ColorBlend srcColorBlend, float depth, float lightness)

        {

            Color[] colors = srcColorBlend.Colors;

            for (int i = 0; i < colors.Length; i++)

            {

                colors[i] = GetColorByDepthAndLightness(colors[i], depth, lightness);

            }

            ColorBlend cb = new ColorBlend();

            // The tinted colours are written into the array read from srcColorBlend, and that
            // array and the source Positions array are both placed in the new blend rather than
            // copied.
            cb.Colors = colors;

            cb.Positions = srcColorBlend.Positions;

            return cb;

        }

        /// <summary>
        /// Fill brush with tinting: a solid colour is shaded by depth and lightness, while a
        /// fill-format brush is taken from FillFormat for rect without tinting.
        /// </summary>
        internal static Brush GetFillBrush(ShapeFill fill, RectangleF rect, float depth,

            float lightness)

        {

            if (fill.IsNoFill)

            {

                // No fill still returns a brush, filled with Color.Empty, so callers always get a
                // brush from this path.
                return new SolidBrush(Color.Empty);

            }

            else

            {

                Brush brush = null;

                if (fill.IsFillFormat)

                {

                    brush = fill.FillFormat.GetBrush(rect);

                }

                else

                {

                    brush =

                        new SolidBrush(UtilShape2007.GetFillColor(fill, depth, lightness));

                }

                // For black-and-white output the brush is converted. isShapeFill is passed as true
                // unless the fill is a text fill.
                if (fill.IsWhiteBlack)

                {

                    brush = UtilShape2007.ConvertBrushToBlackWhite(brush, !fill.IsTextFill);

                }

                return brush;

            }

        }



        /// <summary>
        /// Like the tinted overload, but a solid fill uses the fill colour unchanged.
        /// </summary>
        internal static Brush GetFillBrush(ShapeFill fill, RectangleF rect)

        {

            if (fill.IsNoFill)

            {

                return new SolidBrush(Color.Empty);

            }

            else

            {

                Brush brush = null;

                if (fill.IsFillFormat)

                {

                    brush = fill.FillFormat.GetBrush(rect);

                }

                else

                {

                    brush = new SolidBrush(fill.FillColor);

                }

                if (fill.IsWhiteBlack)

                {

                    brush = UtilShape2007.ConvertBrushToBlackWhite(brush, !fill.IsTextFill);

                }

                return brush;

            }

        }



        /// <summary>
        /// Path-based fill brush with colour reversal turned off.
        /// </summary>
        internal static Brush GetFillBrush(ShapeFill fill, GraphicsPath path)

        {

            return GetFillBrush(fill, path, false);

        }

        internal static Brush GetFillBrush(ShapeFill fill, GraphicsPath path, bool colorReverse)

        {

            if (fill.IsNoFill)

            {

                return new SolidBrush(Color.Empty);

            }

            else

            {

                Brush brush = null;

                if (fill.IsFillFormat)

                {

                    // Fill formats get the whole path, so gradients can follow its shape. The
                    // path, a null argument, colorReverse and 1 are passed to FillFormat.GetBrush.
                    brush = fill.FillFormat.GetBrush(path, null, colorReverse, 1);

                }

                else

                {

                    brush = new SolidBrush(fill.FillColor);

                }

                if (fill.IsWhiteBlack)

                {

                    brush = UtilShape2007.ConvertBrushToBlackWhite(brush, !fill.IsTextFill);

                }

                return brush;

            }

        }



        /// <summary>
        /// Shadow brush with fixed defaults: depth 0.8039216 and no lightness change. When the
        /// four-argument overload returns null, a solid grey (184, 192, 199) is used instead.
        /// </summary>
        internal static Brush GetShadowFillBrush(ShapeFill fill, GraphicsPath path)

        {

            float depth = 0.8039216f;

            float lightness = 0;

            Brush brush = GetShadowFillBrush(fill, path, depth, lightness);

            if (brush == null) brush = new SolidBrush(Color.FromArgb(0xff, 184, 192, 199));

            return brush;

        }

        /// <summary>
        /// Builds a shadow brush from the fill's colours, darkened by depth and changed by
        /// lightness. It returns null for a fill format that is not a gradient, and also for a
        /// gradient whose brush is not of the expected type.
        /// </summary>
        internal static Brush GetShadowFillBrush(ShapeFill fill, GraphicsPath path, float depth, float lightness)

        {

            Brush shadowFilBrush = null;

            if (fill.IsFillFormat)

            {

                if (fill.FillFormat.FillFormatType == ShapeFillFormatType.Gradient)

                {

                    // The gradient brush is built by the path overload without colour reversal;
                    // only its interpolation colours are tinted afterwards.
                    shadowFilBrush = UtilShape2007.GetFillBrush(fill, path);

                    if (fill.FillFormat.GradientFill.FillType == GradientFillType.Linear)

                    {

                        LinearGradientBrush lgShadow = shadowFilBrush as LinearGradientBrush;

                        if (lgShadow != null)

                        {

                            // The blend is read, tinted and assigned back, so the brush picks up
                            // the new colours.
                            lgShadow.InterpolationColors =

                                GetColorBlendByDepthAndLightness(lgShadow.InterpolationColors,

                                    depth, lightness);

                        }

                        shadowFilBrush = lgShadow;

                    }

                    else

                    {

                        // Any gradient type other than linear is treated as a path gradient. If
                        // the cast fails, null is returned.
                        GarmenixPathGradientBrush pgbShadow = shadowFilBrush as GarmenixPathGradientBrush;

                        if (pgbShadow != null)

                        {

                            pgbShadow.InterpolationColors =

                                GetColorBlendByDepthAndLightness(pgbShadow.InterpolationColors,

                                    depth, lightness);

                            shadowFilBrush = pgbShadow;

                        }

                        shadowFilBrush = pgbShadow;

                    }

                }

            }

            else

            {

                // For solid or no fill, the path's bounding box is used with the tinted rectangle
                // overload, so a no-fill shadow becomes a Color.Empty brush.
                RectangleF rectF = path.GetBounds();

                shadowFilBrush = GetFillBrush(fill, rectF, depth, lightness);

            }

            return shadowFilBrush;

        }

        /// <summary>
        /// Passes every colour of a brush through convert. Solid, linear-gradient and path-gradient
        /// brushes are changed in place and the same object is returned. Texture and hatch brushes
        /// are replaced by new brushes, null gives null, and any other brush type is returned
        /// unchanged.
        /// </summary>
        internal static Brush ConvertBrush(Brush brush, AbsColorConvert convert)

        {

            if (brush == null)

            {

                return null;

            } 

            else if (brush is SolidBrush)

            {

                SolidBrush sBrush = (SolidBrush)brush;

                sBrush.Color = convert.Convert(sBrush.Color);

            }

            else if (brush is LinearGradientBrush)

            {

                LinearGradientBrush lgBrush = (LinearGradientBrush)brush;

                // Both end colours are converted, and then the interpolation blend too, if the
                // brush has one.
                lgBrush.LinearColors = convert.Convert(lgBrush.LinearColors);

                ColorBlend cb = lgBrush.InterpolationColors;

                if (cb != null)

                {

                    cb.Colors = convert.Convert(cb.Colors);

                    // The converted blend is assigned back so the brush holds the new colours.
                    lgBrush.InterpolationColors = cb;

                }

            }

            else if (brush is PathGradientBrush)

            {

                PathGradientBrush pathGradientBrush = (PathGradientBrush)brush;

                pathGradientBrush.CenterColor = convert.Convert(pathGradientBrush.CenterColor);

                pathGradientBrush.SurroundColors = convert.Convert(pathGradientBrush.SurroundColors);

                ColorBlend cb = pathGradientBrush.InterpolationColors;

                if (cb != null)

                {

                    cb.Colors = convert.Convert(cb.Colors);

                    pathGradientBrush.InterpolationColors = cb;

                }

            }

            else if (brush is GarmenixPathGradientBrush)

            {

                GarmenixPathGradientBrush pathGradientBrush = (GarmenixPathGradientBrush)brush;

                pathGradientBrush.CenterColor = convert.Convert(pathGradientBrush.CenterColor);

                pathGradientBrush.SurroundColors = convert.Convert(pathGradientBrush.SurroundColors);

                ColorBlend cb = pathGradientBrush.InterpolationColors;

                if (cb != null)

                {

                    cb.Colors = convert.Convert(cb.Colors);

                    pathGradientBrush.InterpolationColors = cb;

                }

            }

            else if (brush is GarmenixTextureBrush)

            {

                GarmenixTextureBrush tbrush = (GarmenixTextureBrush)brush;



                // The texture image is copied into a new Bitmap, so the source image is left
                // untouched while pixels are rewritten.
                Bitmap map = new Bitmap(tbrush.Image);



                // Every pixel is converted one at a time with GetPixel and SetPixel, so the cost
                // grows with the image's area.
                for (int jj = 0; jj < map.Width; jj++)

                {

                    for (int ii = 0; ii < map.Height; ii++)

                    {

                        Color color = convert.Convert(map.GetPixel(jj, ii));

                        map.SetPixel(jj, ii, color);

                    }

                }

                // A new texture brush is built from the converted bitmap, keeping the source
                // brush's Rectangle.
                return

                        new GarmenixTextureBrush(map, tbrush.Rectangle);

            }

            else if (brush is GarmenixHatchBrush)

            {

                GarmenixHatchBrush tbrush = (GarmenixHatchBrush)brush;

                // Hatch brushes are rebuilt with the same style and converted foreground and
                // background colours.
                brush = new GarmenixHatchBrush(tbrush.HatchStyle, convert.Convert(tbrush.ForegroundColor),

                     convert.Convert(tbrush.BackgroundColor));

            }



            return brush;

        }

        /// <summary>
        /// Applies a black-and-white colour converter, created from a default instance of this
        /// struct, to the brush through ConvertBrush.
        /// </summary>
        internal static Brush ConvertBrushToBlackWhite(Brush brush, bool isShapeFill)

        {

            return

                UtilShape2007.ConvertBrush(brush, default(UtilShape2007).CreateBlackWhiteConvert(isShapeFill));

        }

        /// <summary>
        /// Bounds of a one-segment line callout. The shape box is widened and heightened by how far
        /// the two leader points fall outside it on either side, then inflated by half the line
        /// weight. The box's origin is not moved toward points that lie left of or above it.
        /// </summary>
        internal static RectangleF GetLineCalloutWithBorder1(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            if (shape.Geometry != null)

            {

                // Adjust values are read as (y, x) pairs: index 0 and 2 are Y positions scaled by
                // height, 1 and 3 are X positions scaled by width. Geometry must hold at least
                // four values.
                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

            }

            else

            {

                // Defaults when Geometry is null. Example for 120×80: points (−10, 15) and (−46,
                // 90).
                adjval1 = 0.1875f * shape.Height;

                adjval2 = -0.08333f * shape.Width;

                adjval3 = 1.125f * shape.Height;

                adjval4 = -0.38333f * shape.Width;

            }

            float additinalX = 0;

            float x1X = adjval2;

            float x2X = adjval4;

            float minX = x1X > x2X ? x2X : x1X;

            float maxX = x1X < x2X ? x2X : x1X;

            // Points past the left edge and past the right edge each add to the width. In the
            // example, minX = −46 adds 46 and maxY = 90 adds 10, giving 166×90 before inflating.
            if (minX < 0)

            {

                additinalX += (-minX);

            }

            if (maxX > shape.Width)

            {

                additinalX += (maxX - shape.Width);

            }



            float additinalY = 0;

            float x1Y = adjval1;

            float x2Y = adjval3;

            float minY = x1Y > x2Y ? x2Y : x1Y;

            float maxY = x1Y < x2Y ? x2Y : x1Y;

            if (minY < 0)

            {

                additinalY += (-minY);

            }

            if (maxY > shape.Height)

            {

                additinalY += (maxY - shape.Height);

            }

            RectangleF r = new RectangleF(shape.X, shape.Y, shape.Width + additinalX, shape.Height + additinalY);

            r.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);

            return r;

        }

        /// <summary>
        /// Bounds of a one-segment line callout after applying the shape's flips and rotation. The
        /// result is returned as an ArrayList holding one RectangleF, and no line-weight margin is
        /// added.
        /// </summary>
        internal static ArrayList GetLineCalloutWithBorder1New(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            if (shape.Geometry != null)

            {

                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

            }

            else

            {

                adjval1 = 0.1875f * shape.Height;

                adjval2 = -0.08333f * shape.Width;

                adjval3 = 1.125f * shape.Height;

                adjval4 = -0.38333f * shape.Width;

            }

            float x1X = adjval2;

            float x1Y = adjval1;

            float x2X = adjval4;

            float x2Y = adjval3;



            // Points are built in shape-local coordinates with the origin at the top-left. The two
            // corners (0,0) and (W,H) stand for the box, followed by the two leader points.
            PointF startPoint = new PointF(0f, 0f);



            PointF centerPoint = new PointF(shape.Width / 2, shape.Height / 2);



            PointF[] points = new PointF[4];



            points[0] = startPoint;

            points[1] = new PointF(startPoint.X + (float)(shape.Width), startPoint.Y + (float)(shape.Height));

            points[2] = new PointF(x1X, x1Y);



            points[3] = new PointF(x2X, x2Y);



            // The flip matrix mirrors about the centre: with a horizontal flip, x becomes W − x,
            // and with a vertical flip, y becomes H − y.
            Matrix mtx = new Matrix(shape.IsHorizonalFlipped ? -1 : 1, 0, 0, shape.IsVerticalFlipped ? -1 : 1,

                shape.IsHorizonalFlipped ? centerPoint.X * 2 : 0,

                shape.IsVerticalFlipped ? centerPoint.Y * 2 : 0);

            // When exactly one axis is flipped, the mirror turns the sense of rotation around, so
            // the angle is negated to keep the visible rotation.
            mtx.RotateAt(shape.IsHorizonalFlipped ^ shape.IsVerticalFlipped ? -shape.Rotation : shape.Rotation, centerPoint);

            mtx.TransformPoints(points);



            GraphicsPath tmpPath = new GraphicsPath();

            tmpPath.AddPolygon(points);

            // The polygon's bounds give the smallest axis-aligned box around the transformed
            // corners and leader points.
            RectangleF r = tmpPath.GetBounds();

            tmpPath.Dispose();

            mtx.Dispose();





            // The local box is moved to the shape's position on the sheet; startPoint is (0,0), so
            // this adds shape.X and shape.Y.
            r.X += (shape.X - startPoint.X);

            r.Y += (shape.Y - startPoint.Y);

            ArrayList creArrangeList = new ArrayList();

            creArrangeList.Add(r);

            return creArrangeList;



        }

        /// <summary>
        /// Bounds of a two-segment line callout after flips and rotation, computed in sheet
        /// coordinates rather than local ones. It returns an ArrayList holding one RectangleF
        /// inflated by half the line weight.
        /// </summary>
        internal static ArrayList GetLineCalloutWithBorder2New(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            float adjval5 = 0;

            float adjval6 = 0;

            if (shape.Geometry != null)

            {

                // The three leader points are read from the (x, y) pairs at indices (5,4), (1,0)
                // and (3,2), with X scaled by width and Y by height. Geometry must hold at least
                // six values.
                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[5]) / 100000 * shape.Width;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[4]) / 100000 * shape.Height;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval5 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

                adjval6 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

            }

            else

            {

                adjval1 = -0.46667f * shape.Width;

                adjval2 = 1.125f * shape.Height;

                adjval3 = -0.08333f * shape.Width;

                adjval4 = 0.1875f * shape.Height;

                adjval5 = -0.16667f * shape.Width;

                adjval6 = 0.1875f * shape.Height;

            }

            float cX = shape.X + shape.Width / 2;

            float cY = shape.Y + shape.Height / 2;

            bool flipH = shape.IsHorizonalFlipped;

            bool flipV = shape.IsVerticalFlipped;

            // The flip and rotation are taken about the shape's centre on the sheet. With a
            // horizontal flip, x becomes 2·cX − x.
            Matrix m2 = new Matrix(flipH ? -1 : 1, 0, 0, flipV ? -1 : 1, flipH ? cX * 2 : 0, flipV ? cY * 2 : 0);

            m2.RotateAt(flipH ^ flipV ? -shape.Rotation : shape.Rotation, new PointF(

                                        UtilDrawing.ToPointNetNoChange(cX), UtilDrawing.ToPointNetNoChange(cY)));

            PointF[] pArray = new PointF[5];

            pArray[0] = new PointF(

                            shape.X + adjval1, shape.Y + adjval2);

            pArray[1] = new PointF(

                                    shape.X + adjval3, shape.Y + adjval4);

            pArray[2] = new PointF(

                            shape.X + adjval5, shape.Y + adjval6);

            pArray[3] = new PointF(shape.X, shape.Y);

            pArray[4] = new PointF(shape.X + shape.Width, shape.Y + shape.Height);

            m2.TransformPoints(pArray);



            GraphicsPath tmpPath = new GraphicsPath();

            // The points are joined as lines and the bounds are taken over all of them, including
            // the two box corners in pArray[3] and pArray[4].
            tmpPath.AddLines(pArray);

            RectangleF r = PalDrawingUtil.GetGraphicsPathBounds(tmpPath);

            tmpPath.Dispose();

            m2.Dispose();



            r.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);

            ArrayList creArrangeList = new ArrayList();

            creArrangeList.Add(r);

            return creArrangeList;

        }



        /// <summary>
        /// Two-segment version of GetLineCalloutWithBorder1: the box grows to reach three leader
        /// points, with no rotation or flip, and the origin stays at the shape's position.
        /// </summary>
        internal static RectangleF GetLineCalloutWithBorder2(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            float adjval5 = 0;

            float adjval6 = 0;

            if (shape.Geometry != null)

            {

                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[5]) / 100000 * shape.Width;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[4]) / 100000 * shape.Height;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval5 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

                adjval6 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

            }

            else

            {

                adjval1 = -0.46667f * shape.Width;

                adjval2 = 1.125f * shape.Height;

                adjval3 = -0.08333f * shape.Width;

                adjval4 = 0.1875f * shape.Height;

                adjval5 = -0.16667f * shape.Width;

                adjval6 = 0.1875f * shape.Height;

            }

            float additinalX = 0;

            float x1X = adjval1;

            float x2X = adjval3;

            float x3X = adjval5;

            // The nested conditionals take the smaller of x1X and x2X and then compare it with
            // x3X, which gives the minimum of all three. maxX does the same for the maximum.
            float minX = x3X > (x1X > x2X ? x2X : x1X) ? (x1X > x2X ? x2X : x1X) : x3X;

            float maxX = x3X < (x1X < x2X ? x2X : x1X) ? (x1X < x2X ? x2X : x1X) : x3X;

            if (minX < 0)

            {

                additinalX += (-minX);

            }

            if (maxX > shape.Width)

            {

                additinalX += (maxX - shape.Width);

            }



            float additinalY = 0;

            float x1Y = adjval2;

            float x2Y = adjval4;

            float x3Y = adjval6;

            float minY = x3Y > (x1Y > x2Y ? x2Y : x1Y) ? (x1Y > x2Y ? x2Y : x1Y) : x3Y;

            float maxY = x3Y < (x1Y < x2Y ? x2Y : x1Y) ? (x1Y < x2Y ? x2Y : x1Y) : x3Y;

            if (minY < 0)

            {

                additinalY += (-minY);

            }

            if (maxY > shape.Height)

            {

                additinalY += (maxY - shape.Height);

            }

            RectangleF r = new RectangleF(shape.X, shape.Y, shape.Width + additinalX, shape.Height + additinalY);

            r.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);

            return r;

        }



        /// <summary>
        /// Three-segment version: the box grows to reach four leader points, read as (x, y) pairs
        /// from indices (1,0), (3,2), (5,4) and (7,6). Geometry must hold at least eight values.
        /// </summary>
        internal static RectangleF GetLineCalloutWithBorder3(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            float adjval5 = 0;

            float adjval6 = 0;

            float adjval7 = 0;

            float adjval8 = 0;

            if (shape.Geometry != null)

            {

                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

                adjval5 = Convert.ToSingle(shape.Geometry.AdjustValues[5]) / 100000 * shape.Width;

                adjval6 = Convert.ToSingle(shape.Geometry.AdjustValues[4]) / 100000 * shape.Height;

                adjval7 = Convert.ToSingle(shape.Geometry.AdjustValues[7]) / 100000 * shape.Width;

                adjval8 = Convert.ToSingle(shape.Geometry.AdjustValues[6]) / 100000 * shape.Height;

            }

            else

            {

                adjval1 = -0.08333f * shape.Width;

                adjval2 = 0.1875f * shape.Height;

                adjval3 = -0.16667f * shape.Width;

                adjval4 = 0.1875f * shape.Height;

                adjval5 = -0.16667f * shape.Width;

                adjval6 = 1f * shape.Height;

                adjval7 = -0.08333f * shape.Width;

                adjval8 = 1.12963f * shape.Height;

            }

            float additinalX = 0;

            float x1X = adjval1;

            float x2X = adjval3;

            float x3X = adjval5;

            float x4X = adjval7;

            float minX = x3X > (x1X > x2X ? x2X : x1X) ? (x1X > x2X ? x2X : x1X) : x3X;

            // The fourth point is folded into the minimum and maximum of the first three.
            minX = x4X > minX ? minX : x4X;

            float maxX = x3X < (x1X < x2X ? x2X : x1X) ? (x1X < x2X ? x2X : x1X) : x3X;

            maxX = x4X < maxX ? maxX : x4X;

            if (minX < 0)

            {

                additinalX += (-minX);

            }

            if (maxX > shape.Width)

            {

                additinalX += (maxX - shape.Width);

            }



            float additinalY = 0;

            float x1Y = adjval2;

            float x2Y = adjval4;

            float x3Y = adjval6;

            float x4Y = adjval8;

            float minY = x3Y > (x1Y > x2Y ? x2Y : x1Y) ? (x1Y > x2Y ? x2Y : x1Y) : x3Y;

            minY = x4Y > minY ? minY : x4Y;

            float maxY = x3Y < (x1Y < x2Y ? x2Y : x1Y) ? (x1Y < x2Y ? x2Y : x1Y) : x3Y;

            maxY = x4Y < maxY ? maxY : x4Y;

            if (minY < 0)

            {

                additinalY += (-minY);

            }

            if (maxY > shape.Height)

            {

                additinalY += (maxY - shape.Height);

            }

            RectangleF r = new RectangleF(shape.X, shape.Y, shape.Width + additinalX, shape.Height + additinalY);

            r.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);

            return r;

        }



        /// <summary>
        /// Works like GetLineCalloutWithBorder3, except that the rectangle moves left or up to the
        /// furthest point when a point lies left of or above the shape.
        /// </summary>
        internal static RectangleF GetLineCalloutWithBorder3sp(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            float adjval5 = 0;

            float adjval6 = 0;

            float adjval7 = 0;

            float adjval8 = 0;

            // The rectangle starts at the shape's position with zero size. Its X and Y change only
            // when a point lies left of or above the box.
            RectangleF r = new RectangleF(shape.X, shape.Y, 0, 0);

            if (shape.Geometry != null)

            {

                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

                adjval5 = Convert.ToSingle(shape.Geometry.AdjustValues[5]) / 100000 * shape.Width;

                adjval6 = Convert.ToSingle(shape.Geometry.AdjustValues[4]) / 100000 * shape.Height;

                adjval7 = Convert.ToSingle(shape.Geometry.AdjustValues[7]) / 100000 * shape.Width;

                adjval8 = Convert.ToSingle(shape.Geometry.AdjustValues[6]) / 100000 * shape.Height;

            }

            else

            {

                adjval1 = -0.08333f * shape.Width;

                adjval2 = 0.1875f * shape.Height;

                adjval3 = -0.16667f * shape.Width;

                adjval4 = 0.1875f * shape.Height;

                adjval5 = -0.16667f * shape.Width;

                adjval6 = 1f * shape.Height;

                adjval7 = -0.08333f * shape.Width;

                adjval8 = 1.12963f * shape.Height;

            }

            float additinalX = 0;

            float x1X = adjval1;

            float x2X = adjval3;

            float x3X = adjval5;

            float x4X = adjval7;

            float minX = x3X > (x1X > x2X ? x2X : x1X) ? (x1X > x2X ? x2X : x1X) : x3X;

            minX = x4X > minX ? minX : x4X;

            float maxX = x3X < (x1X < x2X ? x2X : x1X) ? (x1X < x2X ? x2X : x1X) : x3X;

            maxX = x4X < maxX ? maxX : x4X;

            if (minX < 0)

            {

                additinalX += (-minX);

                // Moving X back by minX and adding −minX to the width keeps the right edge in
                // place. Example: minX = −20 with every point inside on the right gives X − 20 and
                // width W + 20.
                r.X = minX + shape.X;

            }

            if (maxX > shape.Width)

            {

                additinalX += (maxX - shape.Width);

            }

            // The width is set only after both horizontal checks, so growth on the left and on the
            // right both count.
            r.Width = shape.Width + additinalX;

            float additinalY = 0;

            float x1Y = adjval2;

            float x2Y = adjval4;

            float x3Y = adjval6;

            float x4Y = adjval8;

            float minY = x3Y > (x1Y > x2Y ? x2Y : x1Y) ? (x1Y > x2Y ? x2Y : x1Y) : x3Y;

            minY = x4Y > minY ? minY : x4Y;

            float maxY = x3Y < (x1Y < x2Y ? x2Y : x1Y) ? (x1Y < x2Y ? x2Y : x1Y) : x3Y;

            maxY = x4Y < maxY ? maxY : x4Y;

            if (minY < 0)

            {

                additinalY += (-minY);

                r.Y = minY + shape.Y;

            }

            if (maxY > shape.Height)

            {

                additinalY += (maxY - shape.Height);

            }

            r.Height = shape.Height + additinalY;

            r.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);

            return r;

        }



        /// <summary>
        /// Bounds of an accent border callout with one leader segment. It uses the same growth rule
        /// as GetLineCalloutWithBorder1, and the origin does not move.
        /// </summary>
        internal static RectangleF GetAccentBorderCallout1(ShapeShape2007 shape)

        {

            float adjval1 = 0;

            float adjval2 = 0;

            float adjval3 = 0;

            float adjval4 = 0;

            if (shape.Geometry != null)

            {

                // X values come from indices 1 and 3 scaled by width, and Y values from 0 and 2
                // scaled by height. The defaults match those of GetLineCalloutWithBorder1.
                adjval1 = Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000 * shape.Width;

                adjval2 = Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000 * shape.Width;

                adjval3 = Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000 * shape.Height;

                adjval4 = Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000 * shape.Height;

            }

            else

            {

                adjval1 = -0.08333f * shape.Width;

                adjval2 = -0.38333f * shape.Width;

                adjval3 = 0.1875f * shape.Height;

                adjval4 = 1.125f * shape.Height;

            }

            float additinalX = 0;

            float x1X = adjval1;

            float x2X = adjval2;

            float minX = x1X > x2X ? x2X : x1X;

            float maxX = x1X < x2X ? x2X : x1X;



            if (minX < 0)

            {

                additinalX += (-minX);

            }

            if (maxX > shape.Width)

            {

                additinalX += (maxX - shape.Width);

            }



            float additinalY = 0;

            float x1Y = adjval3;

            float x2Y = adjval4;

            float minY = x1Y > x2Y ? x2Y : x1Y;

            float maxY = x1Y < x2Y ? x2Y : x1Y;

            if (minY < 0)

            {

                additinalY += (-minY);

            }

            if (maxY > shape.Height)

            {

                additinalY += (maxY - shape.Height);

            }

            // The grown box is inflated by half the line weight on each side, so a 2-unit line
            // adds 1 unit all round.
            RectangleF r = new RectangleF(shape.X, shape.Y, shape.Width + additinalX, shape.Height + additinalY);

            r.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);

            return r;

        }

    }

}
