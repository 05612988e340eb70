/*
 * Describes a linear gradient by two points, two colors, a spread method and a gamma flag, and
 * rasterizes it into a tiled image for a rectangle or a path. CloneScaled copies these settings
 * into a BoundsProvider and multiplies the evpm value by a factor. RenderToImage projects the end
 * points onto the gradient direction and paints a strip one pixel high with a GDI+
 * LinearGradientBrush. It returns the strip as a PNG ImageAsset whose rotation maps the strip back
 * onto the gradient angle. Pad extends the strip with the end colors to cover the rectangle, while
 * other spread methods paint one period to be tiled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Aspose.Foundation.Drawing;

/**
	<summary>
	Represents a <see cref="FillResult">FillResult</see> that paints a gradient using a linear gradient line.
	</summary>
	<seealso cref="FillResult">FillResult</seealso>
*/
internal sealed class LinearGradientPaint : FillResult
{
    /**
		<summary>
		Initialize new instance of <see cref="LinearGradientPaint">LinearGradientPaint</see>.
		</summary>
	*/
    internal LinearGradientPaint(PointF startPoint, PointF endPoint, ColorValue6 startColor, ColorValue6 endColor)
            : base(BrushType.LinearGradient)
    {
        // Goes through the setters so the null checks on the colors apply; the spread method
        // starts as Pad and gamma correction starts off.
        SetStartPoint(startPoint);
        SetEndPoint(endPoint);
        SetStartColor(startColor);
        SetEndColor(endColor);
        SetSpreadMethod(GradientSpreadMethod.Pad);
        SetGammaCorrection(false);
    }

    /**
		<summary>
		Gets the point which defines the starting point of linear gradient.
		</summary>
	*/
    internal PointF GetStartPoint()
    {
        return m_startPoint;
    }

    /**
		<summary>
		Sets the point which defines the starting point of linear gradient.
		</summary>
	*/
    internal void SetStartPoint(PointF val)
    {
        m_startPoint = val;
    }

    /**
		<summary>
		Gets the point which defines the ending point of linear gradient.
		</summary>
	*/
    internal PointF GetEndPoint()
    {
        return m_endPoint;
    }

    /**
		<summary>
		Sets the point which defines the ending point of linear gradient.
		</summary>
	*/
    internal void SetEndPoint(PointF val)
    {
        m_endPoint = val;
    }

    /**
		<summary>
		Gets the starting color for this brush.
		</summary>
	*/
    internal ColorValue6 GetStartColor()
    {
        return m_startColor;
    }

    /**
		<summary>
		Sets the starting color for this brush.
		</summary>
	*/
    internal void SetStartColor(ColorValue6 val)
    {
        // Both color setters throw on null, so once the constructor finishes neither color field
        // is null.
        if (val == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-844221352));
        m_startColor = val;
    }

    /**
		<summary>
		Gets the ending color for this brush.
		</summary>
	*/
    internal ColorValue6 GetEndColor()
    {
        return m_endColor;
    }

    /**
		<summary>
		Sets the ending color for this brush.
		</summary>
	*/
    internal void SetEndColor(ColorValue6 val)
    {
        if (val == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-844221331));
        m_endColor = val;
    }

    /**
		<summary>
		Gets a <see cref="GradientSpreadMethod">GradientSpreadMethod</see> that indicates the spread method of this linear gradient brush.
		</summary>
	*/
    internal GradientSpreadMethod GetSpreadMethod()
    {
        return m_spreadMethod;
    }

    /**
		<summary>
		Sets a <see cref="GradientSpreadMethod">GradientSpreadMethod</see> that indicates the spread method of 
		this linear gradient brush.
		</summary>
	*/
    internal void SetSpreadMethod(GradientSpreadMethod val)
    {
        m_spreadMethod = val;
    }

    /**
		<summary>
		Gets a flag which determines the need of use gamma correction.
		</summary>
	*/
    internal bool GetGammaCorrection()
    {
        return m_gammaCorrection;
    }

    /**
		<summary>
		Sets a flag which determines the need of use gamma correction.
		</summary>
	*/
    internal void SetGammaCorrection(bool val)
    {
        m_gammaCorrection = val;
    }

    /// <summary>
    /// Builds a BoundsProvider from new copies of the two points and the current two color fields,
    /// then passes five more values from this object to aB through paired calls. It multiplies the
    /// evpm value by opacityFactor, so 0.8 with a factor of 0.5 gives 0.4.
    /// </summary>
    internal BoundsProvider CloneScaled(float opacityFactor)
    {
        PointF ptStart = this.GetStartPoint();
        PointF ptEnd = this.GetEndPoint();
        PointF aP1 = new PointF(ptStart.X, ptStart.Y);
        PointF aP2 = new PointF(ptEnd.X, ptEnd.Y);
        BoundsProvider aB = new BoundsProvider(aP1, aP2, m_startColor, m_endColor);
        aB.ccze(this.cczd());
        aB.cczg(this.cczf());
        aB.cczi(this.cczh());
        aB.asns(this.asnr());
        aB.asnu(this.asnt());
        aB.evpn(this.evpm() * opacityFactor);
        return aB;
    }

    internal ImageAsset RenderToImage(PathSource aPath)
    {
        // Takes the bounds of the path's goru result from a new BoundsCalculator4 and renders for
        // that rectangle.
        BoundsCalculator4 aCalculator = new BoundsCalculator4();
        return RenderToImage(aCalculator.gpga(aPath.goru()));
    }

    internal ImageAsset RenderToImage(RectangleF aRect)
    {
        // Copies the stops from cczd and multiplies each color's gpej component by evpm,
        // truncating to int; the other three components and the stop position are kept. A gpej of
        // 200 with evpm 0.5 becomes 100.
        FontSpec[] aColors = new FontSpec[cczd().Length];
        for (int i = 0; i < cczd().Length; i++)
        {
            ColorValue6 aColor = cczd()[i].GetStyle();
            aColors[i] = new FontSpec(ColorValue6.gpeh((int)(aColor.gpej() * evpm()), aColor.gpek(), aColor.gpel(), aColor.gpem()),
                                      cczd()[i].GetSize());
        }
        ImageAsset aImage = null;
        float aAngle;
        // A rectangle at the origin with the size of aRect; the Pad branch measures corner
        // distances against it.
        RectangleF aBounds = new RectangleF(0, 0, aRect.Width, aRect.Height);
        PointF startPoint = this.GetStartPoint();
        PointF endPoint = this.GetEndPoint();
        // When asnr returns a transform, both end points are mapped through its cexy first, so the
        // gradient follows that transform.
        if (asnr() != null)
        {
            startPoint = asnr().cexy(this.GetStartPoint());
            endPoint = asnr().cexy(this.GetEndPoint());
        }
        // Shifts both points so that aRect's top-left corner becomes the bitmap origin.
        startPoint = new PointF(startPoint.X - aRect.X, startPoint.Y - aRect.Y);
        endPoint = new PointF(endPoint.X - aRect.X, endPoint.Y - aRect.Y);
        // Atan keeps the angle between -π/2 and π/2, so a line pointing left gets the same angle
        // as one pointing right and the direction shows only in the projected coordinates; a
        // vertical line gives ±π/2.
        aAngle = (float)System.Math.Atan((endPoint.Y - startPoint.Y) / (endPoint.X - startPoint.X));
        // Rotates both points by -aAngle so the gradient runs along x: aStartX and aEndX are
        // positions along the line and aStartY is the offset across it. Start (0,0) and end
        // (10,10) give aAngle π/4, aStartX 0 and aEndX about 14.14.
        float aStartX = (float)(startPoint.X * System.Math.Cos(aAngle) +
                               startPoint.Y * System.Math.Sin(aAngle));
        float aStartY = (float)(-startPoint.X * System.Math.Sin(aAngle) +
                               startPoint.Y * System.Math.Cos(aAngle));
        float aEndX = (float)(endPoint.X * System.Math.Cos(aAngle) +
                             endPoint.Y * System.Math.Sin(aAngle));
        // Repeat and Reflect need only one period, painted as a strip |aEndX - aStartX| wide and
        // one pixel high that the tiling wrap mode repeats.
        if (GetSpreadMethod() != GradientSpreadMethod.Pad)
        {
            aBounds = RectangleF.FromLTRB(0, 0, aEndX - aStartX, 1);
            RasterCanvas aBmp = new RasterCanvas((int)System.Math.Ceiling(System.Math.Abs(aBounds.Width)), (int)System.Math.Ceiling(aBounds.Height));
            using (var g1 = new GraphicsScope(aBmp))
            {
                System.Drawing.Brush aB1, aB2;
                // The Red and Blue arguments are replaced once InterpolationColors is assigned;
                // the brush runs from -1 to width - 1 along the strip.
                using (var aRealBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new PointF(-1, 0), new PointF(aBounds.Width - 1, 1), System.Drawing.Color.Red, System.Drawing.Color.Blue))
                {
                    // GDI+ reads the stop positions as fractions of the brush length and expects
                    // them to begin at 0 and end at 1.
                    var aColorBlend = new System.Drawing.Drawing2D.ColorBlend(aColors.Length);

                    for (int i = 0; i < aColors.Length; i++)
                    {
                        aColorBlend.Colors[i] = aColors[i].GetStyle().gpef();
                        aColorBlend.Positions[i] = aColors[i].GetSize();
                    }
                    aRealBrush.InterpolationColors = aColorBlend;
                    aRealBrush.GammaCorrection = GetGammaCorrection();

                    // Paints the first and last stop colors into the single columns just left and
                    // just right of the strip, before the gradient fill.
                    aB1 = new System.Drawing.SolidBrush(aRealBrush.InterpolationColors.Colors[0]);
                    aB2 = new System.Drawing.SolidBrush(aRealBrush.InterpolationColors.Colors[aRealBrush.InterpolationColors.Colors.Length - 1]);
                    g1.GetGraphics().FillRectangle(aB1, -1, 0, 1, aBounds.Height); g1.GetGraphics().FillRectangle(aB2, System.Math.Abs(aBounds.Width), 0, 1, aBounds.Height);
                    aB1.Dispose(); aB2.Dispose();
                    g1.GetGraphics().FillRectangle(aRealBrush, 0, 0, System.Math.Abs(aBounds.Width), aBounds.Height);
                    aImage = new ImageAsset(aBmp.fvpl());
                    aImage.elst(ImageFormat.Png);
                    // Rotating by aAngle turns the strip from the x axis back onto the gradient
                    // direction. ceyb then receives the smaller projected end plus aRect.Left, and
                    // aStartY plus aRect.Top.
                    aImage.asns(new TransformMatrix2((float)System.Math.Cos(aAngle), (float)System.Math.Sin(aAngle), -(float)System.Math.Sin(aAngle), (float)System.Math.Cos(aAngle), 0, 0));
                    aImage.asnr().ceyb(System.Math.Min(aStartX, aEndX) + aRect.Left, aStartY + aRect.Top);
                    aImage.evpn(this.evpm());
                    // Tile repeats the period, and Reflect switches to TileFlipX so that every
                    // other copy is mirrored.
                    aImage.asnu(System.Drawing.Drawing2D.WrapMode.Tile);
                    if (GetSpreadMethod() == GradientSpreadMethod.Reflect) aImage.asnu(System.Drawing.Drawing2D.WrapMode.TileFlipX);
                }
            }

        }
        else
        {
            // aPerp is perpendicular to the gradient vector. The lines A1x+B1y+C1=0 and
            // A2x+B2y+C2=0 run along it through the start and end points, so both cross the
            // gradient at right angles.
            PointF aPerp = new PointF(-(startPoint.Y - endPoint.Y), startPoint.X - endPoint.X);
            float A1 = aPerp.Y;
            float B1 = -aPerp.X;
            float C1 = aPerp.X * startPoint.Y - aPerp.Y * startPoint.X;
            float A2 = aPerp.Y;
            float B2 = -aPerp.X;
            float C2 = aPerp.X * endPoint.Y - aPerp.Y * endPoint.X;
            // sign1 is the side of the end line on which the start lies. Corners with sign1 on the
            // start line lie beyond the start, and corners with sign2 on the end line lie beyond
            // the end.
            int sign1 = System.Math.Sign(A2 * startPoint.X + B2 * startPoint.Y + C2),
                   sign2 = -sign1;
            PointF[] aPts = GetCorners(aBounds);
            float aLeftMax = 0, aRightMax = 0;
            // Collects the largest distance of any bounds corner beyond the start and beyond the
            // end; these are the stretches to pad with the end colors.
            foreach (PointF aPt in aPts)
            {
                if (System.Math.Sign(A1 * aPt.X + B1 * aPt.Y + C1) * sign1 > 0)
                    aLeftMax = (float)System.Math.Max(aLeftMax, (System.Math.Abs(A1 * aPt.X + B1 * aPt.Y + C1) / System.Math.Sqrt(A1 * A1 + B1 * B1)));
                if (System.Math.Sign(A2 * aPt.X + B2 * aPt.Y + C2) * sign2 > 0)
                    aRightMax = (float)System.Math.Max(aRightMax, (System.Math.Abs(A2 * aPt.X + B2 * aPt.Y + C2) / System.Math.Sqrt(A2 * A2 + B2 * B2)));
            }
            // When no corner lies beyond the start, the extension becomes negative: minus the
            // smallest distance from the start line to a corner on the other side. The end side is
            // handled the same way below.
            if (aLeftMax.Equals(0.0f))
            {
                aLeftMax = float.MinValue;
                foreach (PointF aPt in aPts)
                {
                    if (System.Math.Sign(A1 * aPt.X + B1 * aPt.Y + C1) * sign1 <= 0)
                        aLeftMax = (float)System.Math.Max(aLeftMax, -System.Math.Abs(A1 * aPt.X + B1 * aPt.Y + C1) / System.Math.Sqrt(A1 * A1 + B1 * B1));
                }
            }
            if (aRightMax.Equals(0.0f))
            {
                aRightMax = float.MinValue;
                foreach (PointF aPt in aPts)
                {
                    if (System.Math.Sign(A2 * aPt.X + B2 * aPt.Y + C2) * sign2 <= 0)
                        aRightMax = (float)System.Math.Max(aRightMax, -System.Math.Abs(A2 * aPt.X + B2 * aPt.Y + C2) / System.Math.Sqrt(A2 * A2 + B2 * B2));
                }
            }
            // The strip length is the projected gradient length plus both extensions. A gradient
            // from (0,25) to (100,25) over a 100 by 50 rectangle gives 0 + 100 + 0 = 100.
            aBounds = RectangleF.FromLTRB(0, 0, aLeftMax + System.Math.Abs(aStartX - aEndX) + aRightMax, 1);
            var k = 1f;
            // A negative angle makes k negative, which mirrors the projected coordinates; the
            // bitmap width uses |k|.
            if (aAngle < 0f)
            {
                k = -1f;
            }
            // A strip narrower than the number of stops gets ten times the resolution, so 3 stops
            // on a width of 2 give a 20-pixel bitmap.
            if (aBounds.Width < aColors.Length)
                k *= 10f;

            aBounds = RectangleF.FromLTRB(0, 0, aBounds.Width * System.Math.Abs(k), 1);

            RasterCanvas aBmp = new RasterCanvas((int)System.Math.Ceiling(aBounds.Width), (int)System.Math.Ceiling(aBounds.Height));
            using (var g = new GraphicsScope(aBmp))
            {
                using (var aRealBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new PointF(System.Math.Min(aStartX * k, aEndX * k), 0), new PointF(System.Math.Max(aStartX * k, aEndX * k), aBounds.Height), System.Drawing.Color.Red, System.Drawing.Color.Blue))
                {
                    // When k is negative or aStartX exceeds aEndX, the stops are reversed and each
                    // position p becomes 1 - p. Stops at 0 and 0.3 then become stops at 0.7 and 1,
                    // in reverse order.
                    if (k < 0 || aStartX > aEndX)
                    {
                        var aColorList = new List<FontSpec>();
                        for (int i = aColors.Length - 1; i >= 0; i--)
                        {
                            aColorList.Add(new FontSpec(aColors[i].GetStyle(), 1 - aColors[i].GetSize()));
                        }

                        aColors = aColorList.ToArray();
                    }
                    var aColorBlend = new System.Drawing.Drawing2D.ColorBlend(aColors.Length);
                    for (int i = 0; i < aColors.Length; i++)
                    {
                        aColorBlend.Colors[i] = aColors[i].GetStyle().gpef();
                        aColorBlend.Positions[i] = aColors[i].GetSize();
                    }
                    aRealBrush.InterpolationColors = aColorBlend;
                    aRealBrush.GammaCorrection = GetGammaCorrection();

                    // The gradient covers only the span between the two scaled end points.
                    g.GetGraphics().FillRectangle(aRealBrush, System.Math.Min(aStartX * k, aEndX * k), 0,
                                System.Math.Max(aStartX * k, aEndX * k) - System.Math.Min(aStartX * k, aEndX * k), aBounds.Height);

                    System.Drawing.Brush aB;
                    // The area left of that span gets the first blend color and the area right of
                    // it gets the last, which gives Pad its constant ends.
                    aB = new System.Drawing.SolidBrush(aColorBlend.Colors[0]); g.GetGraphics().FillRectangle(aB, 0.0f, 0, System.Math.Min(aStartX * k, aEndX * k), aBounds.Height); aB.Dispose();
                    aB = new System.Drawing.SolidBrush(aColorBlend.Colors[aColorBlend.Colors.Length - 1]); g.GetGraphics().FillRectangle(aB, System.Math.Max(aStartX * k, aEndX * k), 0, aBounds.Width - System.Math.Max(aStartX * k, aEndX * k), aBounds.Height); aB.Dispose();
                    aImage = new ImageAsset(aBmp.fvpl());
                    aImage.elst(ImageFormat.Png);
                    // Rotates by aAngle and translates by aRect's corner, with x shifted by 0.5/k.
                    aImage.asns(new TransformMatrix2((float)System.Math.Cos(aAngle), (float)System.Math.Sin(aAngle), -(float)System.Math.Sin(aAngle), (float)System.Math.Cos(aAngle), aRect.X - 0.5f / k, aRect.Y));
                    // ceya prepends an x factor of 1/k*(Width+1.5/k)/Width and a y factor of 1,
                    // using aRect's width. With k 1 and width 100 this is 1.015, and with k 10 it
                    // is about 0.10015.
                    aImage.asnr().ceya(1f / k * (aRect.Width + 1.5f / k) / aRect.Width, 1, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    aImage.evpn(this.evpm());
                    aImage.asnu(System.Drawing.Drawing2D.WrapMode.Tile);
                }
            }
        }
        return aImage;
    }


    /// <summary>
    /// Returns the corners top-left, bottom-left, top-right, bottom-right; the Pad branch only uses
    /// them as a set.
    /// </summary>
    static PointF[] GetCorners(RectangleF rect)
    {
        return new PointF[] { new PointF(rect.Left, rect.Top), new PointF(rect.Left, rect.Bottom), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom) };
    }

    private PointF m_startPoint;
    private PointF m_endPoint;
    private GradientSpreadMethod m_spreadMethod;
    private bool m_gammaCorrection;
    private ColorValue6 m_startColor;
    private ColorValue6 m_endColor;
}
