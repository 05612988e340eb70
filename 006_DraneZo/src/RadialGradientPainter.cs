/*
 * Builds a radial gradient brush for an element from its cx, cy, r, fx and fy values.
 * RenderGradient returns null when there are no gradient stops, and a transparent pen when no
 * rendering session is given. Otherwise it works out the centre, the two radii and the focal point
 * against the element's bounds, following gradientUnits, and rounds them. It then combines the
 * backend's automatic transform with each gradientTransform item and asks the border's graphics
 * object for the gradient. Stop offsets are mirrored before the base class processes them. The
 * property accessors map each attribute name to the element getter that GetProperty reads through
 * the private properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

internal sealed class RadialGradientPainter : GradientPainterBase<ElementKind55>
{
    /// <summary>
    /// GradientUnits is compared with these two codes, and any other value makes RenderGradient
    /// return null.
    /// </summary>
    private const ushort ObjectBoundingBoxUnits = 2;

    private const ushort UserSpaceOnUseUnits = 1;

    /// <summary>
    /// A length with this unit type is read as a percentage of the matching bounding-box dimension.
    /// </summary>
    private const int PercentageUnitType = 2;

    public override ITypedObject RenderGradient(IRenderingSession matrix, IRenderContext3 context, float scale, CancellationToken cancellationToken)
    {
        if (this.GetGradientStops(context.GetBorder()).Length == 0)
        {
            return null;
        }
        if (matrix == null)
        {
            return context.GetBorder().CreatePen(Color.Transparent);
        }
        float num;
        float num2;
        float num3;
        float num4;
        float num5;
        float num6;
        IMatrix transform;
        // A dirty context is measured with GetBounds(true); otherwise its client bounds are used.
        RectangleF elementBBox = context.IsDirty() ? context.GetBounds(true) : context.GetClientBounds();
        // In this mode values are fractions of the box, offset by its origin. For a box with Left
        // 10 and Width 200, cx of 50% gives 0.5*200+10 = 110, and a plain 0.25 gives 0.25*200+10 =
        // 60.
        if (this.GradientUnits == ObjectBoundingBoxUnits)
        {
            if (this.cx.UnitType == PercentageUnitType)
            {
                num = this.cx.Value / 100f * elementBBox.Width + elementBBox.Left;
            }
            else
            {
                num = (float)LengthConverter4.FromLength(this.cx).ConvertTo(Unit.Pixel) * elementBBox.Width + elementBBox.Left;
            }
            if (this.cy.UnitType == PercentageUnitType)
            {
                num2 = this.cy.Value / 100f * elementBBox.Height + elementBBox.Top;
            }
            else
            {
                num2 = (float)LengthConverter4.FromLength(this.cy).ConvertTo(Unit.Pixel) * elementBBox.Height + elementBBox.Top;
            }
            // r is scaled separately by width and height, which gives an elliptical gradient: a
            // 200 by 100 box with r of 50% gives radii of 100 and 50.
            if (this.r.UnitType == PercentageUnitType)
            {
                num3 = this.r.Value / 100f * elementBBox.Width;
                num4 = this.r.Value / 100f * elementBBox.Height;
            }
            else
            {
                num3 = (float)LengthConverter4.FromLength(this.r).ConvertTo(Unit.Pixel) * elementBBox.Width;
                num4 = (float)LengthConverter4.FromLength(this.r).ConvertTo(Unit.Pixel) * elementBBox.Height;
            }
            if (this.fx.UnitType == PercentageUnitType)
            {
                num5 = this.fx.Value / 100f * elementBBox.Width + elementBBox.Left;
            }
            else
            {
                num5 = (float)LengthConverter4.FromLength(this.fx).ConvertTo(Unit.Pixel) * elementBBox.Width + elementBBox.Left;
            }
            if (this.fy.UnitType == PercentageUnitType)
            {
                num6 = this.fy.Value / 100f * elementBBox.Height + elementBBox.Top;
            }
            else
            {
                num6 = (float)LengthConverter4.FromLength(this.fy).ConvertTo(Unit.Pixel) * elementBBox.Height + elementBBox.Top;
            }
        }
        else
        {
            if (this.GradientUnits != UserSpaceOnUseUnits)
            {
                return null;
            }
            // In user space, percentages still scale by the box size but do not add Left or Top.
            // Other lengths are plain pixels, and both radii come out equal.
            if (this.cx.UnitType == PercentageUnitType)
            {
                num = this.cx.Value / 100f * elementBBox.Width;
            }
            else
            {
                num = (float)LengthConverter4.FromLength(this.cx).ConvertTo(Unit.Pixel);
            }
            if (this.cy.UnitType == PercentageUnitType)
            {
                num2 = this.cy.Value / 100f * elementBBox.Height;
            }
            else
            {
                num2 = (float)LengthConverter4.FromLength(this.cy).ConvertTo(Unit.Pixel);
            }
            if (this.r.UnitType == PercentageUnitType)
            {
                num3 = this.r.Value / 100f * elementBBox.Width;
                num4 = this.r.Value / 100f * elementBBox.Height;
            }
            else
            {
                num3 = (float)LengthConverter4.FromLength(this.r).ConvertTo(Unit.Pixel);
                num4 = (float)LengthConverter4.FromLength(this.r).ConvertTo(Unit.Pixel);
            }
            if (this.fx.UnitType == PercentageUnitType)
            {
                num5 = this.fx.Value / 100f * elementBBox.Width;
            }
            else
            {
                num5 = (float)LengthConverter4.FromLength(this.fx).ConvertTo(Unit.Pixel);
            }
            if (this.fy.UnitType == PercentageUnitType)
            {
                num6 = this.fy.Value / 100f * elementBBox.Height;
            }
            else
            {
                num6 = (float)LengthConverter4.FromLength(this.fy).ConvertTo(Unit.Pixel);
            }
        }
        // All six values are rounded before the radius test and before the ellipse rectangle is
        // built.
        num = NumberRounder.Round(num);
        num2 = NumberRounder.Round(num2);
        num3 = NumberRounder.Round(num3);
        num4 = NumberRounder.Round(num4);
        num5 = NumberRounder.Round(num5);
        num6 = NumberRounder.Round(num6);
        // A radius that rounds to zero or below on either axis produces no brush.
        if (num3 > 0f && num4 > 0f)
        {
            transform = ((IGraphicsBackend)context.GetBorder()).GetAutomaticTransform();
            // Each gradientTransform item is multiplied onto the automatic transform in list
            // order, and only the translation parts E and F are rounded afterwards.
            foreach (TransformItem item in this.gradientTransform)
            {
                transform.Multiply(AffineMatrix2.Converter.ToMatrix(item.Matrix));
            }
            transform.SetE(NumberRounder.Round(transform.GetE()));
            transform.SetF(NumberRounder.Round(transform.GetF()));
            // The rectangle is the ellipse centred on the centre point: centre (110, 60) with
            // radii 100 and 50 gives (10, 10, 200, 100). The focal point is passed separately.
            return context.GetBorder().CreateRadialGradient(new PointF(num5, num6), transform, this.GetGradientStops(context.GetBorder()), NumberRounder.Round(elementBBox), scale, new RectangleF(num - num3, num2 - num4, num3 * 2f, num4 * 2f));
        }
        return null;
    }

    protected override void PreprocessGradientStops(IGraphicsBackend graphics, List<GradientStop> stops)
    {
        for (int i = 0; i < stops.Count; i++)
        {
            // Each offset o becomes |o - 1|, and the list is then reversed so the offsets still
            // ascend. Stops at 0, 0.2 and 1 become 1, 0.8 and 0, then after reversal 0, 0.8 and 1.
            stops[i].SetOffset(Math.Abs(stops[i].GetOffset() - 1f));
        }
        stops.Reverse();
        base.PreprocessGradientStops(graphics, stops);
    }

    public override ShadingType2 ElementKind
    {
        get
        {
            return ShadingType2.RadialGradient;
        }
    }

    /// <summary>
    /// These keys are the names the private properties below pass to GetProperty.
    /// </summary>
    protected override Dictionary<string, Func<ElementKind55, ICloneableValue>> GetPropertyAccessors()
    {
        return new Dictionary<string, Func<ElementKind55, ICloneableValue>>
        {
            {
                "cx",
                (ElementKind55 g) => g.Cx
            },
            {
                "cy",
                (ElementKind55 g) => g.Cy
            },
            {
                "r",
                (ElementKind55 g) => g.R
            },
            {
                "fx",
                (ElementKind55 g) => g.Fx
            },
            {
                "fy",
                (ElementKind55 g) => g.Fy
            },
            {
                "fr",
                (ElementKind55 g) => g.Fr
            },
            {
                "gradientTransform",
                (ElementKind55 g) => g.GradientTransform
            },
            {
                "gradientUnits",
                (ElementKind55 g) => g.GradientUnits
            },
            {
                "spreadMethod",
                (ElementKind55 g) => g.SpreadMethod
            }
        };
    }

    private AnimatedLength cx
    {
        get
        {
            return base.GetProperty<LengthValue4>("cx").AnimVal;
        }
    }

    private AnimatedLength cy
    {
        get
        {
            return base.GetProperty<LengthValue4>("cy").AnimVal;
        }
    }

    private AnimatedLength r
    {
        get
        {
            return base.GetProperty<LengthValue4>("r").AnimVal;
        }
    }

    private AnimatedLength fx
    {
        get
        {
            // "cx" is passed as a second property name alongside "fx"; fy is paired with "cy" the
            // same way.
            return base.GetProperty<LengthValue4>("fx", "cx").AnimVal;
        }
    }

    private AnimatedLength fy
    {
        get
        {
            return base.GetProperty<LengthValue4>("fy", "cy").AnimVal;
        }
    }

    private AnimatedLength fr
    {
        get
        {
            return base.GetProperty<LengthValue4>("fr").AnimVal;
        }
    }

    private SvgTransformList gradientTransform
    {
        get
        {
            return base.GetProperty<AnimatedLength4>("gradientTransform").AnimVal;
        }
    }

    private ushort GradientUnits
    {
        get
        {
            // Returns the unit code checked against ObjectBoundingBoxUnits and UserSpaceOnUseUnits
            // in RenderGradient.
            return base.GetProperty<AdjustValue>("gradientUnits").AnimVal;
        }
    }

    private ushort SpreadMethod
    {
        get
        {
            return base.GetProperty<AdjustValue>("spreadMethod").AnimVal;
        }
    }
}
