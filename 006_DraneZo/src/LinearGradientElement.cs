/// <summary>
/// Builds a fill brush for a linear gradient from animated attributes: the two endpoints x1, y1,
/// x2, y2, a transform list, a units mode and a spread method. CreateBrush resolves the endpoints
/// according to the units mode and maps them through the combined transform. From the transformed
/// points it derives a bounding area and an angle in degrees, which it normalizes to cover the full
/// circle. A spread value of 1 selects a quadrant-specific gradient builder. Any other spread value
/// produces a backend linear-gradient brush with a wrap mode. The attribute names come from the
/// string table and are shared between GetAttributeGetters and the private Get* accessors.
/// </summary>
internal sealed class LinearGradientElement : Painter2<ElementKind45> {
    public override ITypedObject CreateBrush(IRenderingSession session, IRenderContext3 context, float opacity, System.Threading.CancellationToken cancellationToken) {
        // With no gradient stops there is nothing to paint, so no brush is returned.
        if (GetStops(context.GetBorder()).Length == 0) {
            return null;
        }
        if (session == null) {
            // Without a rendering session, a transparent pen is returned instead of a gradient.
            return context.GetBorder().CreatePen(System.Drawing.Color.Transparent);
        }
        float angle;
        IMatrix matrix;
        float x1, y1, x2, y2;
        System.Drawing.RectangleF area = System.Drawing.RectangleF.Empty;
        matrix = ((IGraphicsBackend)context.GetBorder()).CreateMatrix();
        // Transforms are multiplied into one matrix in list order, so reordering the list changes
        // the result.
        foreach (TransformItem item in GetTransforms()) {
            matrix.Multiply(AffineMatrix2.MatrixHelper.ToMatrix(item.Matrix));
        }
        IPageLayout brush;
        System.Drawing.PointF start = default(System.Drawing.PointF);
        System.Drawing.PointF end = default(System.Drawing.PointF);
        // A dirty context measures with GetBounds(true); otherwise the cached client bounds are
        // used.
        System.Drawing.RectangleF bounds = context.IsDirty() ? context.GetBounds(true) : context.GetClientBounds();
        if (GetGradientUnitsValue() == 2) {
            // In this units mode every coordinate is scaled by the box size, so a zero width or
            // height would collapse the gradient, and null is returned.
            if (bounds.Height == 0f || bounds.Width == 0f) {
                return null;
            }
            if (GetX1Length().UnitType == 2) {
                // UnitType 2 is treated as a percentage: 50 with a width of 200 gives 50 / 100 *
                // 200 = 100. Other units are converted to pixels and then multiplied by the width,
                // so they act as fractions of the box.
                x1 = GetX1Length().Value / 100f * bounds.Width;
            } else {
                x1 = (float)LengthConverter4.FromLength(GetX1Length()).ConvertTo(Unit.Pixel) * bounds.Width;
            }
            if (GetY1Length().UnitType == 2) {
                y1 = GetY1Length().Value / 100f * bounds.Height;
            } else {
                y1 = (float)LengthConverter4.FromLength(GetY1Length()).ConvertTo(Unit.Pixel) * bounds.Height;
            }
            if (GetX2Length().UnitType == 2) {
                x2 = GetX2Length().Value / 100f * bounds.Width;
            } else {
                x2 = (float)LengthConverter4.FromLength(GetX2Length()).ConvertTo(Unit.Pixel) * bounds.Width;
            }
            if (GetY2Length().UnitType == 2) {
                y2 = GetY2Length().Value / 100f * bounds.Height;
            } else {
                y2 = (float)LengthConverter4.FromLength(GetY2Length()).ConvertTo(Unit.Pixel) * bounds.Height;
            }
            start = matrix.TransformPoint(new System.Drawing.PointF(x1, y1));
            end = matrix.TransformPoint(new System.Drawing.PointF(x2, y2));
            // The area is the bounding box of the two transformed points: first the minimum
            // corner, then the maximum minus the minimum. For example, start (10,40) and end
            // (60,20) give X 10, Y 20, Width 50, Height 20.
            area.X = start.X > end.X ? end.X : start.X;
            area.Y = start.Y > end.Y ? end.Y : start.Y;
            area.Width = start.X > end.X ? start.X : end.X;
            area.Height = start.Y > end.Y ? start.Y : end.Y;
            area.Height -= area.Y;
            area.Width -= area.X;
            // Only this units mode shifts the area by the bounds origin. In the other mode the
            // area stays in the transformed coordinates.
            area.X += bounds.X;
            area.Y += bounds.Y;
            // Here the angle comes from atan(dx/dy). When dy is zero, the value is replaced by the
            // horizontal-case check below.
            angle = (float)(System.Math.Atan((double)((end.X - start.X) / (end.Y - start.Y))) * 180d / 3.141592653589793);
        } else if (GetGradientUnitsValue() == 1) {
            // In this units mode only UnitType 2 values scale with the box. Other lengths are used
            // as absolute pixels, and zero-sized bounds are not rejected.
            if (GetX1Length().UnitType == 2) {
                x1 = GetX1Length().Value / 100f * bounds.Width;
            } else {
                x1 = (float)LengthConverter4.FromLength(GetX1Length()).ConvertTo(Unit.Pixel);
            }
            if (GetY1Length().UnitType == 2) {
                y1 = GetY1Length().Value / 100f * bounds.Height;
            } else {
                y1 = (float)LengthConverter4.FromLength(GetY1Length()).ConvertTo(Unit.Pixel);
            }
            if (GetX2Length().UnitType == 2) {
                x2 = GetX2Length().Value / 100f * bounds.Width;
            } else {
                x2 = (float)LengthConverter4.FromLength(GetX2Length()).ConvertTo(Unit.Pixel);
            }
            if (GetY2Length().UnitType == 2) {
                y2 = GetY2Length().Value / 100f * bounds.Height;
            } else {
                y2 = (float)LengthConverter4.FromLength(GetY2Length()).ConvertTo(Unit.Pixel);
            }
            start = matrix.TransformPoint(new System.Drawing.PointF(x1, y1));
            end = matrix.TransformPoint(new System.Drawing.PointF(x2, y2));
            area.X = start.X > end.X ? end.X : start.X;
            area.Y = start.Y > end.Y ? end.Y : start.Y;
            area.Width = start.X > end.X ? start.X : end.X;
            area.Height = start.Y > end.Y ? start.Y : end.Y;
            area.Height -= area.Y;
            area.Width -= area.X;
            // Here the angle comes from atan(dy/dx), which lies in (-90, 90) before the quadrant
            // correction below.
            angle = (float)(System.Math.Atan((double)((end.Y - start.Y) / (end.X - start.X))) * 180d / 3.141592653589793);
        } else {
            // Any units value other than 1 or 2 yields no brush.
            return null;
        }
        if (start.X == end.X) {
            if (start.Y == end.Y) {
                // Coincident endpoints have no direction, so a solid pen with the first color stop
                // is returned.
                return context.GetBorder().CreatePen(GetColorStops(context.GetBorder(), opacity)[0].GetColor());
            }
            // Vertical and horizontal lines get exact angles: 90 or 270, and 0 or 180.
            angle = start.Y > end.Y ? 270 : 90;
        } else if (start.Y == end.Y) {
            angle = start.X > end.X ? 180 : 0;
        } else if (start.X > end.X) {
            angle += 180f;
        } else if (start.Y > end.Y) {
            angle += 360f;
        }
        if (GetSpreadMethodValue() == 1) {
            // The stops are copied into a new list, and the angle selects which quadrant builder
            // produces the result.
            return CreateQuadrantGradient(context.GetBorder(), new System.Collections.Generic.List<GradientStop>((System.Collections.Generic.IEnumerable<GradientStop>)GetColorStops(context.GetBorder(), opacity)), bounds, area, angle).Build();
        }
        // The area is rounded before the backend creates the brush. The spread method value is
        // then turned into the brush's wrap mode.
        brush = ((IGraphicsBackend)context.GetBorder()).CreateLinearGradientBrush(NumberRounder.Round(area), GetColorStops(context.GetBorder(), opacity));
        brush.SetAngle(angle);
        brush.SetWrapMode(GetWrapMode(GetSpreadMethodValue()));
        return brush;
    }
    private BoundedElement CreateQuadrantGradient(IGraphicsBackend backend, System.Collections.Generic.List<GradientStop> stops, System.Drawing.RectangleF bounds, System.Drawing.RectangleF area, float angle) {
        // Thresholds are inclusive upper bounds: exactly 90 goes to the first builder, 180 to the
        // second and 270 to the third, and 315 falls through to the last.
        if (angle <= 90f) {
            return new FirstQuadrantGradient(backend, stops, bounds, area, angle);
        }
        if (angle <= 180f) {
            return new TopGradient(backend, stops, bounds, area, angle);
        }
        if (angle <= 270f) {
            return new BottomGradient(backend, stops, bounds, area, angle);
        }
        return new SideGradient(backend, stops, bounds, area, angle);
    }
    public override ShadingType2 GetElementKind() {
        return ShadingType2.LinearGradient;
    }
    /// <summary>
    /// Each key must match the one the corresponding Get* accessor reads, or the animated lookup
    /// and the getter map diverge.
    /// </summary>
    protected override System.Collections.Generic.Dictionary<string, System.Func<ElementKind45, ICloneableValue>> GetAttributeGetters() {
        System.Collections.Generic.Dictionary<string, System.Func<ElementKind45, ICloneableValue>> getters = new System.Collections.Generic.Dictionary<string, System.Func<ElementKind45, ICloneableValue>>();
        getters.Add(StringTable5.Lookup(-844994187), element => element.X1);
        getters.Add(StringTable5.Lookup(-844994180), element => element.Y1);
        getters.Add(StringTable5.Lookup(-844750718), element => element.X2);
        getters.Add(StringTable5.Lookup(-844991386), element => element.Y2);
        getters.Add(StringTable5.Lookup(-844926531), element => element.GradientTransform);
        getters.Add(StringTable5.Lookup(-844926559), element => element.GradientUnits);
        getters.Add(StringTable5.Lookup(-844926379), element => element.SpreadMethod);
        return getters;
    }
    private AnimatedLength GetX1Length() {
        // Reads the animated value (AnimVal), so active animations affect the endpoints used by
        // CreateBrush.
        return this.GetAnimatedAttribute<LengthValue4>(StringTable5.Lookup(-844994187)).AnimVal;
    }
    private AnimatedLength GetY1Length() {
        return this.GetAnimatedAttribute<LengthValue4>(StringTable5.Lookup(-844994180)).AnimVal;
    }
    private AnimatedLength GetX2Length() {
        return this.GetAnimatedAttribute<LengthValue4>(StringTable5.Lookup(-844750718)).AnimVal;
    }
    private AnimatedLength GetY2Length() {
        return this.GetAnimatedAttribute<LengthValue4>(StringTable5.Lookup(-844991386)).AnimVal;
    }
    private SvgTransformList GetTransforms() {
        return this.GetAnimatedAttribute<AnimatedLength4>(StringTable5.Lookup(-844926531)).AnimVal;
    }
    private ushort GetGradientUnitsValue() {
        // CreateBrush handles only the values 1 and 2 and returns null for any other value.
        return this.GetAnimatedAttribute<AdjustValue>(StringTable5.Lookup(-844926559)).AnimVal;
    }
    private ushort GetSpreadMethodValue() {
        return this.GetAnimatedAttribute<AdjustValue>(StringTable5.Lookup(-844926379)).AnimVal;
    }
}
