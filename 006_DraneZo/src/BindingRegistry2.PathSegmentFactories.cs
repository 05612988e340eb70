/*
 * Registers bindings for SVG path segments inside the nested DelegateCache class. The function
 * binders give each segment factory a name decoded by StringDecoder2, an option key and typed
 * parameter rules. Each also gets a handler that forwards those arguments to a factory on
 * SvgPathElement. The node binders describe the PathSeg type and the absolute arc segment, along
 * with their properties and constants. Every delegate is built on first use and kept in a field,
 * so repeated binding passes hand the same instance to each builder.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{

    private sealed partial class DelegateCache
    {
        internal void BindSegmentSource(FunctionBinding.Builder2 builder)
        {
            // The null-coalescing assignment creates the Func only when SegmentSourceCache is
            // still null, then reuses it on every later call. No parameter rules are added,
            // because the handler takes only the element and the close-path segment it builds
            // carries no coordinates.
            builder.WithName(StringDecoder2.GetString(1580344429)).WithOption(PropertyKeys.PropertyKey84).WithHandler(SegmentSourceCache ?? (SegmentSourceCache = new Func<SvgPathElement, ClosePathSegment>(cvev.CreateSegmentSource)));
        }

        internal ClosePathSegment CreateSegmentSource(SvgPathElement element)
        {
            return element.CreateSvgPathSegClosePath();
        }

        /// <summary>
        /// Passes x and y unchanged to the element's absolute move-to factory; the values are not
        /// checked here.
        /// </summary>
        internal MoveToAbsSegment ResolveAnchorPoint(SvgPathElement element, float x, float y)
        {
            return element.CreateSvgPathSegMovetoAbs(x, y);
        }

        internal void BindQuadraticCurve(FunctionBinding.Builder2 builder)
        {
            // The two float rules use the x and y names that every other binding shares, and they
            // are listed in the same order as the handler's two float parameters. The handler,
            // CreateQuadraticCurve, yields a relative move-to segment.
            builder.WithName(StringDecoder2.GetString(1580344365)).WithOption(PropertyKeys.PropertyKey101).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).WithHandler(QuadraticCurveCache ?? (QuadraticCurveCache = new Func<SvgPathElement, float, float, RelativeMoveToSegment>(cvev.CreateQuadraticCurve)));
        }

        internal RelativeMoveToSegment CreateQuadraticCurve(SvgPathElement element, float x, float y)
        {
            return element.CreateSvgPathSegMovetoRel(x, y);
        }

        /// <summary>
        /// Builds a relative line-to segment, so x and y are offsets from the current point rather
        /// than positions.
        /// </summary>
        internal Angle CreateSmoothCurve(SvgPathElement element, float x, float y)
        {
            return element.CreateSvgPathSegLinetoRel(x, y);
        }

        internal void BindCubicCurve(FunctionBinding.Builder2 builder)
        {
            // The six float rules map in order onto the lambda's x, y, x1, y1, x2 and y2. For
            // example, arguments 10, 20, 0, 0, 5, 5 request an absolute cubic ending at (10, 20)
            // with control points (0, 0) and (5, 5).
            builder.WithName(StringDecoder2.GetString(1580344461)).WithOption(PropertyKeys.PropertyKey85).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455716), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455743), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580695955), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580453909), MessageSchema.FloatColumn, false).WithHandler(CubicCurveCache ?? (CubicCurveCache = new Func<SvgPathElement, float, float, float, float, float, float, PathSegCurvetoCubicAbs>((SvgPathElement element, float x, float y, float x1, float y1, float x2, float y2) => element.CreateSvgPathSegCurvetoCubicAbs(x, y, x1, y1, x2, y2))));
        }

        internal CurvetoCubicRelSegment CreateCubicCurve(SvgPathElement element, float x, float y, float x1, float y1, float x2, float y2)
        {
            // Relative form of the cubic, with the same argument order as the absolute lambda
            // above: end point first, then both control points.
            return element.CreateSvgPathSegCurvetoCubicRel(x, y, x1, y1, x2, y2);
        }

        internal void BindArcSegment(FunctionBinding.Builder2 builder)
        {
            // Four float rules feed an absolute quadratic curve: end point x and y, then control
            // point x1 and y1. The control-point rules reuse the name strings of the cubic
            // binding's third and fourth rules.
            builder.WithName(StringDecoder2.GetString(1580345153)).WithOption(PropertyKeys.PropertyKey89).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455716), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455743), MessageSchema.FloatColumn, false).WithHandler(ArcSegmentCache ?? (ArcSegmentCache = new Func<SvgPathElement, float, float, float, float, CurvetoQuadraticAbsSegment>(cvev.CreateArcSegment)));
        }

        internal CurvetoQuadraticAbsSegment CreateArcSegment(SvgPathElement element, float x, float y, float x1, float y1)
        {
            return element.CreateSvgPathSegCurvetoQuadraticAbs(x, y, x1, y1);
        }

        internal void BindEllipticArc(FunctionBinding.Builder2 builder)
        {
            // Declares the same four rules as BindArcSegment, but the inline handler builds a
            // relative quadratic, so all four values are offsets from the current point.
            builder.WithName(StringDecoder2.GetString(1580345211)).WithOption(PropertyKeys.egma).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455716), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455743), MessageSchema.FloatColumn, false).WithHandler(EllipticArcCache ?? (EllipticArcCache = new Func<SvgPathElement, float, float, float, float, QuadraticRelSegment>((SvgPathElement element, float x, float y, float x1, float y1) => element.CreateSvgPathSegCurvetoQuadraticRel(x, y, x1, y1))));
        }

        internal void BindArcFlags(FunctionBinding.Builder2 builder)
        {
            // Declares seven rules in handler order. First come x and y, then the two radii and
            // the angle, whose names match the arc properties in BindEllipseProperties. Last come
            // two gxty rules that land in the bool parameters largeArcFlag and sweepFlag.
            builder.WithName(StringDecoder2.GetString(1580345133)).WithOption(PropertyKeys.egls).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455890), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580345136), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580345291), MessageSchema.gxty, false).AddRule(StringDecoder2.GetString(1580345300), MessageSchema.gxty, false).WithHandler(ArcFlagsCache ?? (ArcFlagsCache = new Func<SvgPathElement, float, float, float, float, float, bool, bool, ArcAbsPathSegment>(cvev.CreateArcFlags)));
        }

        internal ArcAbsPathSegment CreateArcFlags(SvgPathElement element, float x, float y, float radiusX, float radiusY, float angle, bool largeArcFlag, bool sweepFlag)
        {
            // Arguments pass straight through in order. Swapping radiusX and radiusY here or in
            // the rule list would change the ellipse drawn without any error.
            return element.CreateSvgPathSegArcAbs(x, y, radiusX, radiusY, angle, largeArcFlag, sweepFlag);
        }

        internal void BindHorizontalLine(FunctionBinding.Builder2 builder)
        {
            // Needs only one float rule, x, since a horizontal line-to moves along x alone; the
            // handler builds the absolute form.
            builder.WithName(StringDecoder2.GetString(1580345227)).WithOption(PropertyKeys.egme).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).WithHandler(HorizontalLineCache ?? (HorizontalLineCache = new Func<SvgPathElement, float, SVGPathSegLinetoHorizontalAbs>(cvev.CreateHorizontalLine)));
        }

        internal SVGPathSegLinetoHorizontalAbs CreateHorizontalLine(SvgPathElement element, float x)
        {
            return element.CreateSvgPathSegLinetoHorizontalAbs(x);
        }

        internal void BindVerticalLine(FunctionBinding.Builder2 builder)
        {
            // Declares the single x rule. The handler stored in VerticalLineCache is
            // CreateHorizontalLineRel, which builds a relative horizontal line-to.
            builder.WithName(StringDecoder2.GetString(1580345277)).WithOption(PropertyKeys.PropertyKey95).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).WithHandler(VerticalLineCache ?? (VerticalLineCache = new Func<SvgPathElement, float, SvgPathSegLinetoHorizontalRel>(cvev.CreateHorizontalLineRel)));
        }

        internal SvgPathSegLinetoHorizontalRel CreateHorizontalLineRel(SvgPathElement element, float x)
        {
            return element.CreateSvgPathSegLinetoHorizontalRel(x);
        }

        internal void BindClosePath(FunctionBinding.Builder2 builder)
        {
            // Declares only the y rule. The inline handler builds an absolute vertical line-to, so
            // the x position stays that of the current point.
            builder.WithName(StringDecoder2.GetString(1580344919)).WithOption(PropertyKeys.PropertyKey97).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).WithHandler(ClosePathCache ?? (ClosePathCache = new Func<SvgPathElement, float, VerticalLinetoSegment>((SvgPathElement element, float y) => element.CreateSvgPathSegLinetoVerticalAbs(y))));
        }

        internal void BindSmoothMarker(FunctionBinding.Builder2 builder)
        {
            // Also declares a single y rule. CreateSmoothMarker builds a relative vertical line-to
            // that moves by y from the current point.
            builder.WithName(StringDecoder2.GetString(1580344847)).WithOption(PropertyKeys.PropertyKey98).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).WithHandler(SmoothMarkerCache ?? (SmoothMarkerCache = new Func<SvgPathElement, float, VerticalLineToRel>(cvev.CreateSmoothMarker)));
        }

        internal VerticalLineToRel CreateSmoothMarker(SvgPathElement element, float y)
        {
            return element.CreateSvgPathSegLinetoVerticalRel(y);
        }

        internal void BindReflectedCubic(FunctionBinding.Builder2 builder)
        {
            // The four float rules are the end point x and y and the second control point x2 and
            // y2, reusing the name strings of BindCubicCurve's last two rules. The first control
            // point is not passed, because a smooth cubic reflects it from the previous segment.
            builder.WithName(StringDecoder2.GetString(1580344871)).WithOption(PropertyKeys.PropertyKey87).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580695955), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580453909), MessageSchema.FloatColumn, false).WithHandler(ReflectedCubicCache ?? (ReflectedCubicCache = new Func<SvgPathElement, float, float, float, float, PathSegCubicSmoothAbs>(cvev.CreateReflectedCubic)));
        }

        internal PathSegCubicSmoothAbs CreateReflectedCubic(SvgPathElement element, float x, float y, float x2, float y2)
        {
            return element.CreateSvgPathSegCurvetoCubicSmoothAbs(x, y, x2, y2);
        }

        internal void BindReflectedQuad(FunctionBinding.Builder2 builder)
        {
            // Uses the same four rules as BindReflectedCubic, but the handler builds the relative
            // smooth cubic, so every value is an offset.
            builder.WithName(StringDecoder2.GetString(1580345051)).WithOption(PropertyKeys.egly).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580695955), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580453909), MessageSchema.FloatColumn, false).WithHandler(ReflectedQuadCache ?? (ReflectedQuadCache = new Func<SvgPathElement, float, float, float, float, CubicSmoothRelSegment>(cvev.CreateReflectedQuad)));
        }

        internal CubicSmoothRelSegment CreateReflectedQuad(SvgPathElement element, float x, float y, float x2, float y2)
        {
            return element.CreateSvgPathSegCurvetoCubicSmoothRel(x, y, x2, y2);
        }

        internal void BindMoveTo(FunctionBinding.Builder2 builder)
        {
            // The x and y rules feed CreateMoveTo, which builds an absolute smooth quadratic; its
            // control point is reflected from the previous segment rather than supplied.
            builder.WithName(StringDecoder2.GetString(1580344975)).WithOption(PropertyKeys.PropertyKey91).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false).WithHandler(MoveToCache ?? (MoveToCache = new Func<SvgPathElement, float, float, PathSegCurvetoQuadraticSmoothAbs>(cvev.CreateMoveTo)));
        }

        internal PathSegCurvetoQuadraticSmoothAbs CreateMoveTo(SvgPathElement element, float x, float y)
        {
            return element.CreateSvgPathSegCurvetoQuadraticSmoothAbs(x, y);
        }

        internal CurvetoQuadraticSmoothRelSegment CreateLineTo(SvgPathElement element, float x, float y)
        {
            // Relative counterpart of CreateMoveTo, in which x and y are offsets for a smooth
            // quadratic.
            return element.CreateSvgPathSegCurvetoQuadraticSmoothRel(x, y);
        }

        internal void BindSegmentTypes(NodeDefinition.Builder2 builder)
        {
            // Describes the PathSeg node type with two read-only properties (the type code and its
            // letter) and twenty named ushort constants. The constants are numbered 0 through 19
            // in the order listed, and each name comes from StringDecoder2 with its value given by
            // the explicit cast beside it.
            builder.SetType<PathSeg>(10).AddNrqItem(SegmentTypeBinding ?? (SegmentTypeBinding = new Action<PropertyDefinition.Builder2>(cvev.BindSegmentTypeGetter))).AddNrqItem(cwom ?? (cwom = new Action<PropertyDefinition.Builder2>(cvev.BindSegmentLetterGetter))).AddNamedValue(StringDecoder2.GetString(1580343663), MessageSchema.UshortColumn, (ushort)0).AddNamedValue(StringDecoder2.GetString(1580343669), MessageSchema.UshortColumn, (ushort)1).AddNamedValue(StringDecoder2.GetString(1580343581), MessageSchema.UshortColumn, (ushort)2).AddNamedValue(StringDecoder2.GetString(1580343588), MessageSchema.UshortColumn, (ushort)3).AddNamedValue(StringDecoder2.GetString(1580343759), MessageSchema.UshortColumn, (ushort)4).AddNamedValue(StringDecoder2.GetString(1580343766), MessageSchema.UshortColumn, (ushort)5).AddNamedValue(StringDecoder2.GetString(1580343801), MessageSchema.UshortColumn, (ushort)6).AddNamedValue(StringDecoder2.GetString(1580343705), MessageSchema.UshortColumn, (ushort)7).AddNamedValue(StringDecoder2.GetString(1580343737), MessageSchema.UshortColumn, (ushort)8).AddNamedValue(StringDecoder2.GetString(1580343381), MessageSchema.UshortColumn, (ushort)9).AddNamedValue(StringDecoder2.GetString(1580343409), MessageSchema.UshortColumn, (ushort)10).AddNamedValue(StringDecoder2.GetString(1580343327), MessageSchema.UshortColumn, (ushort)11).AddNamedValue(StringDecoder2.GetString(1580343333), MessageSchema.UshortColumn, (ushort)12).AddNamedValue(StringDecoder2.GetString(1580343489), MessageSchema.UshortColumn, (ushort)13).AddNamedValue(StringDecoder2.GetString(1580343549), MessageSchema.UshortColumn, (ushort)14).AddNamedValue(StringDecoder2.GetString(1580343455), MessageSchema.UshortColumn, (ushort)15).AddNamedValue(StringDecoder2.GetString(1580343481), MessageSchema.UshortColumn, (ushort)16).AddNamedValue(StringDecoder2.GetString(1580344150), MessageSchema.UshortColumn, (ushort)17).AddNamedValue(StringDecoder2.GetString(1580344079), MessageSchema.UshortColumn, (ushort)18).AddNamedValue(StringDecoder2.GetString(1580344096), MessageSchema.UshortColumn, (ushort)19);
        }

        internal void BindSegmentTypeGetter(PropertyDefinition.Builder2 builder)
        {
            // Only a getter is registered, so the property is read-only. It returns PathSegType in
            // the same ushort column kind as the constants above, so the values read can be
            // compared with them directly.
            builder.WithName(StringDecoder2.GetString(1580344277)).WithValueDatum(MessageSchema.UshortColumn).WithGetter(SegmentTypeCache ?? (SegmentTypeCache = new Func<PathSeg, ushort>(cvev.ReadSegmentType)));
        }

        internal ushort ReadSegmentType(PathSeg segment)
        {
            return segment.PathSegType;
        }

        internal void BindSegmentLetterGetter(PropertyDefinition.Builder2 builder)
        {
            // Read-only string property that exposes the segment's type as a letter, through
            // ReadSegmentLetter cached in cwol.
            builder.WithName(StringDecoder2.GetString(1580344295)).WithValueDatum(MessageSchema.StringColumn).WithGetter(cwol ?? (cwol = new Func<PathSeg, string>(cvev.ReadSegmentLetter)));
        }

        internal string ReadSegmentLetter(PathSeg segment)
        {
            return segment.PathSegTypeAsLetter;
        }

        internal void BindEllipseProperties(NodeDefinition.Builder2 builder)
        {
            // Describes ArcAbsPathSegment under parent key PropertyKey81 with seven property items
            // added in this order. They are X, Y, the two radii, the angle, the large-arc flag,
            // and last the item from BindSweepFlagAnimation. The first six each pair a getter with
            // a setter, so those fields are both readable and writable.
            builder.SetType<ArcAbsPathSegment>(10).WithParent(PropertyKeys.PropertyKey81).AddNrqItem(XBinding ?? (XBinding = new Action<PropertyDefinition.Builder2>(cvev.BindXCoordinate))).AddNrqItem(cwot ?? (cwot = new Action<PropertyDefinition.Builder2>(cvev.BindYCoordinate))).AddNrqItem(RadiusXBinding ?? (RadiusXBinding = new Action<PropertyDefinition.Builder2>(cvev.BindRadiusX2))).AddNrqItem(RadiusYBinding ?? (RadiusYBinding = new Action<PropertyDefinition.Builder2>(cvev.BindRadiusY2))).AddNrqItem(new Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 property) => {
                // The angle getter is an inline lambda cached in AngleGetterCache, while the
                // setter is the named WriteAngle; each is still built only once. The name string
                // matches the angle rule in BindArcFlags.
                property.WithName(StringDecoder2.GetString(1580596740)).WithValueDatum(MessageSchema.FloatColumn).WithAccessors(AngleGetterCache ?? (AngleGetterCache = new Func<ArcAbsPathSegment, float>((ArcAbsPathSegment segment) => segment.Angle)), cwpb ?? (cwpb = new Action<ArcAbsPathSegment, float>(cvev.WriteAngle)));
            })).AddNrqItem(ArcPostBinding ?? (ArcPostBinding = new Action<PropertyDefinition.Builder2>(cvev.BindLargeArcFlag))).AddNrqItem(ArcFinalBinding ?? (ArcFinalBinding = new Action<PropertyDefinition.Builder2>(cvev.BindSweepFlagAnimation)));
        }

        internal void BindXCoordinate(PropertyDefinition.Builder2 builder)
        {
            // Binds X under the same name string as the x rule of the function bindings, with a
            // cached getter and setter that forward to the segment's X field.
            builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(MessageSchema.FloatColumn).WithAccessors(XGetterCache ?? (XGetterCache = new Func<ArcAbsPathSegment, float>(cvev.ReadXCoordinate)), XSetterCache ?? (XSetterCache = new Action<ArcAbsPathSegment, float>(cvev.WriteXCoordinate)));
        }

        internal float ReadXCoordinate(ArcAbsPathSegment segment)
        {
            return segment.X;
        }

        internal void WriteXCoordinate(ArcAbsPathSegment segment, float value)
        {
            segment.X = value;
        }

        internal void BindYCoordinate(PropertyDefinition.Builder2 builder)
        {
            // Mirrors BindXCoordinate for Y, caching its getter in cwor and its setter in cwos.
            builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(MessageSchema.FloatColumn).WithAccessors(cwor ?? (cwor = new Func<ArcAbsPathSegment, float>(cvev.ReadYCoordinate)), cwos ?? (cwos = new Action<ArcAbsPathSegment, float>(cvev.WriteYCoordinate)));
        }

        internal float ReadYCoordinate(ArcAbsPathSegment segment)
        {
            return segment.Y;
        }

        internal void WriteYCoordinate(ArcAbsPathSegment segment, float value)
        {
            segment.Y = value;
        }

        internal void BindRadiusX2(PropertyDefinition.Builder2 builder)
        {
            // The name string is the one used by the third rule of BindArcFlags, so the
            // constructor argument and the property share a name.
            builder.WithName(StringDecoder2.GetString(1580455890)).WithValueDatum(MessageSchema.FloatColumn).WithAccessors(RadiusXGetterCache ?? (RadiusXGetterCache = new Func<ArcAbsPathSegment, float>(cvev.ReadRadiusX)), RadiusXSetterCache ?? (RadiusXSetterCache = new Action<ArcAbsPathSegment, float>(cvev.WriteRadiusX)));
        }

        internal float ReadRadiusX(ArcAbsPathSegment segment)
        {
            return segment.RadiusX;
        }

        internal void WriteRadiusX(ArcAbsPathSegment segment, float value)
        {
            segment.RadiusX = value;
        }

        internal void BindRadiusY2(PropertyDefinition.Builder2 builder)
        {
            // The name string is shared with the fourth rule of BindArcFlags; accessors forward to
            // RadiusY.
            builder.WithName(StringDecoder2.GetString(1580345136)).WithValueDatum(MessageSchema.FloatColumn).WithAccessors(RadiusYGetterCache ?? (RadiusYGetterCache = new Func<ArcAbsPathSegment, float>(cvev.ReadRadiusY)), RadiusYSetterCache ?? (RadiusYSetterCache = new Action<ArcAbsPathSegment, float>(cvev.WriteRadiusY)));
        }

        internal float ReadRadiusY(ArcAbsPathSegment segment)
        {
            return segment.RadiusY;
        }

        internal void WriteRadiusY(ArcAbsPathSegment segment, float value)
        {
            segment.RadiusY = value;
        }

        internal void WriteAngle(ArcAbsPathSegment segment, float value)
        {
            // Setter half of the angle property; the value is stored as given, with no range check
            // or normalisation in this method.
            segment.Angle = value;
        }

        internal void BindLargeArcFlag(PropertyDefinition.Builder2 builder)
        {
            // Bool property in the gxty column kind, the same kind BindArcFlags uses for its flag
            // rules. Its setter is an inline lambda and its getter is ReadLargeArcFlag, both
            // cached on first call.
            builder.WithName(StringDecoder2.GetString(1580345291)).WithValueDatum(MessageSchema.gxty).WithAccessors(LargeArcGetterCache ?? (LargeArcGetterCache = new Func<ArcAbsPathSegment, bool>(cvev.ReadLargeArcFlag)), LargeArcSetterCache ?? (LargeArcSetterCache = new Action<ArcAbsPathSegment, bool>((ArcAbsPathSegment segment, bool value) => {
                segment.LargeArcFlag = value;
            })));
        }

        internal bool ReadLargeArcFlag(ArcAbsPathSegment segment)
        {
            return segment.LargeArcFlag;
        }
    }
}
