/*
 * Registers animatable property descriptors for several path segment types: a relative arc, the
 * sweep flag of an absolute arc, a close-path segment, an absolute cubic curve and a relative
 * cubic curve. Node-level methods take a NodeDefinition.Builder2, set the segment type and parent
 * key, then add one property callback per coordinate or flag. Each callback names its property
 * through StringDecoder2, picks a float or bool column from MessageSchema, and attaches a typed
 * getter and setter. Every getter and setter, and most callbacks, are created on first use and
 * kept in fields, so repeated registrations reuse the same delegate instances.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
	[Serializable]
	private sealed partial class DelegateCache
	{
		/// <summary>
		/// Property callback for the sweep flag of ArcAbsPathSegment; the relative arc has its own
		/// callback below because its accessors are typed to SvgPathSegArcRel.
		/// </summary>
		internal void BindSweepFlagAnimation(PropertyDefinition.Builder2 a)
		{
			// The `field ?? (field = ...)` form creates the delegate only while the field is null;
			// for example, the first call stores a Func bound to Cache.ReadSweepFlag, and a second
			// call passes that same instance. The name argument matches the one used for the
			// relative arc's sweep flag.
			a.WithName(StringDecoder2.GetString(1580345300)).WithValue(MessageSchema.BoolColumn)
				.WithAccessors<ArcAbsPathSegment, bool>(
					arcAbsSweepFlagGetter ?? (arcAbsSweepFlagGetter = new System.Func<ArcAbsPathSegment, bool>(Cache.ReadSweepFlag)),
					arcAbsSweepFlagSetter ?? (arcAbsSweepFlagSetter = new System.Action<ArcAbsPathSegment, bool>((ArcAbsPathSegment h, bool b) => h.SweepFlag = b)));
		}

		/// <summary>
		/// Target of the cached sweep-flag getter above; it reads the segment passed in and keeps
		/// no state of its own.
		/// </summary>
		internal bool ReadSweepFlag(ArcAbsPathSegment a)
		{
			return a.SweepFlag;
		}

		/// <summary>
		/// Describes the relative arc node with seven properties: X, Y, both radii, angle and the
		/// two flags, added in that order.
		/// </summary>
		internal void BindArcSegmentAnimations(NodeDefinition.Builder2 a)
		{
			// Every node method in this class passes 10 and PropertyKeys.PropertyKey81 here, so
			// all these segment types hang under the same parent.
			a.SetType<SvgPathSegArcRel>(10).WithParent(PropertyKeys.PropertyKey81)
				.AddNrqItem(bindArcXAction ?? (bindArcXAction = new System.Action<PropertyDefinition.Builder2>(Cache.BindArcXAnimation)))
				.AddNrqItem(bindArcYAction ?? (bindArcYAction = new System.Action<PropertyDefinition.Builder2>(Cache.BindArcYAnimation)))
				.AddNrqItem(bindArcRadius1Action ?? (bindArcRadius1Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindArcRadius1Animation)))
				.AddNrqItem(new System.Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 m) =>
				{
					// This R2 callback is an inline lambda with no field behind it, so each call
					// of BindArcSegmentAnimations builds a new callback object; the getter and
					// setter it attaches are still cached in arcRadius2Getter and
					// arcRadius2Setter.
					m.WithName(StringDecoder2.GetString(1580345136)).WithValue(MessageSchema.FloatColumn)
						.WithAccessors<SvgPathSegArcRel, float>(
							arcRadius2Getter ?? (arcRadius2Getter = new System.Func<SvgPathSegArcRel, float>(Cache.ReadArcRadius2)),
							arcRadius2Setter ?? (arcRadius2Setter = new System.Action<SvgPathSegArcRel, float>((SvgPathSegArcRel h, float b) => h.R2 = b)));
				}))
				.AddNrqItem(bindArcAngleAction ?? (bindArcAngleAction = new System.Action<PropertyDefinition.Builder2>(Cache.BindArcAngleAnimation)))
				.AddNrqItem(bindArcLargeArcFlagAction ?? (bindArcLargeArcFlagAction = new System.Action<PropertyDefinition.Builder2>(Cache.BindArcLargeArcFlagAnimation)))
				.AddNrqItem(bindArcSweepFlagAction ?? (bindArcSweepFlagAction = new System.Action<PropertyDefinition.Builder2>(Cache.BindArcSweepFlagAnimation)));
		}

		/// <summary>
		/// X property of the relative arc, a float column.
		/// </summary>
		internal void BindArcXAnimation(PropertyDefinition.Builder2 a)
		{
			// The name argument is the same one used for X on the cubic and relative cubic
			// segments.
			a.WithName(StringDecoder2.GetString(1580719855)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<SvgPathSegArcRel, float>(
					arcXGetter ?? (arcXGetter = new System.Func<SvgPathSegArcRel, float>(Cache.ReadArcX)),
					arcXSetter ?? (arcXSetter = new System.Action<SvgPathSegArcRel, float>((SvgPathSegArcRel h, float b) => h.X = b)));
		}

		/// <summary>
		/// Getter target for arc X, bound through Cache.
		/// </summary>
		internal float ReadArcX(SvgPathSegArcRel a)
		{
			return a.X;
		}

		/// <summary>
		/// Y property of the relative arc; unlike X, both of its accessors point at named methods
		/// on Cache.
		/// </summary>
		internal void BindArcYAnimation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580719866)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<SvgPathSegArcRel, float>(
					arcYGetter ?? (arcYGetter = new System.Func<SvgPathSegArcRel, float>(Cache.ReadArcY)),
					arcYSetter ?? (arcYSetter = new System.Action<SvgPathSegArcRel, float>(Cache.WriteArcY)));
		}

		/// <summary>
		/// Getter target for arc Y.
		/// </summary>
		internal float ReadArcY(SvgPathSegArcRel a)
		{
			return a.Y;
		}

		/// <summary>
		/// Setter target for arc Y; it assigns the animated value straight onto the segment with no
		/// clamping.
		/// </summary>
		internal void WriteArcY(SvgPathSegArcRel a, float b)
		{
			a.Y = b;
		}

		/// <summary>
		/// First radius of the relative arc; its getter is a lambda while its setter is
		/// WriteArcRadius1.
		/// </summary>
		internal void BindArcRadius1Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580455890)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<SvgPathSegArcRel, float>(
					arcRadius1Getter ?? (arcRadius1Getter = new System.Func<SvgPathSegArcRel, float>((SvgPathSegArcRel g) => g.R1)),
					arcRadius1Setter ?? (arcRadius1Setter = new System.Action<SvgPathSegArcRel, float>(Cache.WriteArcRadius1)));
		}

		/// <summary>
		/// Setter target for the first radius, assigned without validation, so negative or zero
		/// values pass through unchanged.
		/// </summary>
		internal void WriteArcRadius1(SvgPathSegArcRel a, float b)
		{
			a.R1 = b;
		}

		/// <summary>
		/// Getter target used by the inline R2 callback in BindArcSegmentAnimations.
		/// </summary>
		internal float ReadArcRadius2(SvgPathSegArcRel a)
		{
			return a.R2;
		}

		/// <summary>
		/// Angle property of the relative arc, stored as a float column.
		/// </summary>
		internal void BindArcAngleAnimation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580596740)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<SvgPathSegArcRel, float>(
					arcAngleGetter ?? (arcAngleGetter = new System.Func<SvgPathSegArcRel, float>(Cache.ReadArcAngle)),
					arcAngleSetter ?? (arcAngleSetter = new System.Action<SvgPathSegArcRel, float>(Cache.WriteArcAngle)));
		}

		/// <summary>
		/// Getter target for the arc angle.
		/// </summary>
		internal float ReadArcAngle(SvgPathSegArcRel a)
		{
			return a.Angle;
		}

		/// <summary>
		/// Setter target for the arc angle; the value is written as given.
		/// </summary>
		internal void WriteArcAngle(SvgPathSegArcRel a, float b)
		{
			a.Angle = b;
		}

		/// <summary>
		/// Large-arc flag of the relative arc, using MessageSchema.BoolColumn rather than the float
		/// column.
		/// </summary>
		internal void BindArcLargeArcFlagAnimation(PropertyDefinition.Builder2 a)
		{
			// Its name argument differs from the sweep flag's, which is shared by the absolute and
			// relative arc sweep properties.
			a.WithName(StringDecoder2.GetString(1580345291)).WithValue(MessageSchema.BoolColumn)
				.WithAccessors<SvgPathSegArcRel, bool>(
					arcLargeArcFlagGetter ?? (arcLargeArcFlagGetter = new System.Func<SvgPathSegArcRel, bool>((SvgPathSegArcRel g) => g.LargeArcFlag)),
					arcLargeArcFlagSetter ?? (arcLargeArcFlagSetter = new System.Action<SvgPathSegArcRel, bool>(Cache.WriteArcLargeArcFlag)));
		}

		/// <summary>
		/// Setter target for the large-arc flag.
		/// </summary>
		internal void WriteArcLargeArcFlag(SvgPathSegArcRel a, bool b)
		{
			a.LargeArcFlag = b;
		}

		/// <summary>
		/// Sweep flag for the relative arc, built the same way as the absolute-arc version but
		/// cached in separate fields because the accessor types differ.
		/// </summary>
		internal void BindArcSweepFlagAnimation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580345300)).WithValue(MessageSchema.BoolColumn)
				.WithAccessors<SvgPathSegArcRel, bool>(
					arcSweepFlagGetter ?? (arcSweepFlagGetter = new System.Func<SvgPathSegArcRel, bool>(Cache.ReadArcSweepFlag)),
					arcSweepFlagSetter ?? (arcSweepFlagSetter = new System.Action<SvgPathSegArcRel, bool>((SvgPathSegArcRel h, bool b) => h.SweepFlag = b)));
		}

		/// <summary>
		/// Getter target for the relative arc's sweep flag.
		/// </summary>
		internal bool ReadArcSweepFlag(SvgPathSegArcRel a)
		{
			return a.SweepFlag;
		}

		/// <summary>
		/// Close-path segments are registered as a node with no animatable properties.
		/// </summary>
		internal void BindLineSegments(NodeDefinition.Builder2 a)
		{
			a.SetType<ClosePathSegment>(10).WithParent(PropertyKeys.PropertyKey81);
		}

		/// <summary>
		/// Describes the absolute cubic curve with six float properties: end point X and Y, then
		/// both control points.
		/// </summary>
		internal void BindCubicSegments(NodeDefinition.Builder2 a)
		{
			// The Y callback is an inline lambda but, unlike the X2 one further down, is still
			// kept in bindCubicYAction.
			a.SetType<PathSegCurvetoCubicAbs>(10).WithParent(PropertyKeys.PropertyKey81)
				.AddNrqItem(bindCubicXAction ?? (bindCubicXAction = new System.Action<PropertyDefinition.Builder2>(Cache.BindCubicXAnimation)))
				.AddNrqItem(bindCubicYAction ?? (bindCubicYAction = new System.Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 m) =>
				{
					// Same name argument as the arc and relative cubic Y properties.
					m.WithName(StringDecoder2.GetString(1580719866)).WithValue(MessageSchema.FloatColumn)
						.WithAccessors<PathSegCurvetoCubicAbs, float>(
							cubicYGetter ?? (cubicYGetter = new System.Func<PathSegCurvetoCubicAbs, float>(Cache.ReadCubicY)),
							cubicYSetter ?? (cubicYSetter = new System.Action<PathSegCurvetoCubicAbs, float>((PathSegCurvetoCubicAbs h, float b) => h.Y = b)));
				})))
				.AddNrqItem(bindCubicX1Action ?? (bindCubicX1Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindCubicX1Animation)))
				.AddNrqItem(bindCubicY1Action ?? (bindCubicY1Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindCubicY1Animation)))
				.AddNrqItem(new System.Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 z) =>
				{
					// The X2 callback has no backing field, so a new one is made on every call;
					// its accessors are cached in cubicX2Getter and cubicX2Setter.
					z.WithName(StringDecoder2.GetString(1580695955)).WithValue(MessageSchema.FloatColumn)
						.WithAccessors<PathSegCurvetoCubicAbs, float>(
							cubicX2Getter ?? (cubicX2Getter = new System.Func<PathSegCurvetoCubicAbs, float>(Cache.ReadCubicX2)),
							cubicX2Setter ?? (cubicX2Setter = new System.Action<PathSegCurvetoCubicAbs, float>((PathSegCurvetoCubicAbs h, float b) => h.X2 = b)));
				}))
				.AddNrqItem(bindCubicY2Action ?? (bindCubicY2Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindCubicY2Animation)));
		}

		/// <summary>
		/// X property of the absolute cubic curve.
		/// </summary>
		internal void BindCubicXAnimation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580719855)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<PathSegCurvetoCubicAbs, float>(
					cubicXGetter ?? (cubicXGetter = new System.Func<PathSegCurvetoCubicAbs, float>(Cache.ReadCubicX)),
					cubicXSetter ?? (cubicXSetter = new System.Action<PathSegCurvetoCubicAbs, float>((PathSegCurvetoCubicAbs h, float b) => h.X = b)));
		}

		/// <summary>
		/// Getter target for cubic X; ReadCubicY below serves the inline Y callback.
		/// </summary>
		internal float ReadCubicX(PathSegCurvetoCubicAbs a)
		{
			return a.X;
		}

		internal float ReadCubicY(PathSegCurvetoCubicAbs a)
		{
			return a.Y;
		}

		/// <summary>
		/// First control point X; its name argument is reused for X1 on the relative cubic segment.
		/// </summary>
		internal void BindCubicX1Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580455716)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<PathSegCurvetoCubicAbs, float>(
					cubicX1Getter ?? (cubicX1Getter = new System.Func<PathSegCurvetoCubicAbs, float>(Cache.ReadCubicX1)),
					cubicX1Setter ?? (cubicX1Setter = new System.Action<PathSegCurvetoCubicAbs, float>((PathSegCurvetoCubicAbs h, float b) => h.X1 = b)));
		}

		/// <summary>
		/// Getter target for cubic X1.
		/// </summary>
		internal float ReadCubicX1(PathSegCurvetoCubicAbs a)
		{
			return a.X1;
		}

		/// <summary>
		/// First control point Y, whose setter is the named WriteCubicY1 instead of a lambda.
		/// </summary>
		internal void BindCubicY1Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580455743)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<PathSegCurvetoCubicAbs, float>(
					cubicY1Getter ?? (cubicY1Getter = new System.Func<PathSegCurvetoCubicAbs, float>(Cache.ReadCubicY1)),
					cubicY1Setter ?? (cubicY1Setter = new System.Action<PathSegCurvetoCubicAbs, float>(Cache.WriteCubicY1)));
		}

		/// <summary>
		/// Getter target for cubic Y1.
		/// </summary>
		internal float ReadCubicY1(PathSegCurvetoCubicAbs a)
		{
			return a.Y1;
		}

		/// <summary>
		/// Setter target for cubic Y1.
		/// </summary>
		internal void WriteCubicY1(PathSegCurvetoCubicAbs a, float b)
		{
			a.Y1 = b;
		}

		/// <summary>
		/// Getter target used by the uncached X2 callback.
		/// </summary>
		internal float ReadCubicX2(PathSegCurvetoCubicAbs a)
		{
			return a.X2;
		}

		/// <summary>
		/// Second control point Y; its name argument matches Y2 on the relative cubic segment.
		/// </summary>
		internal void BindCubicY2Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580453909)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<PathSegCurvetoCubicAbs, float>(
					cubicY2Getter ?? (cubicY2Getter = new System.Func<PathSegCurvetoCubicAbs, float>(Cache.ReadCubicY2)),
					cubicY2Setter ?? (cubicY2Setter = new System.Action<PathSegCurvetoCubicAbs, float>(Cache.WriteCubicY2)));
		}

		/// <summary>
		/// Getter target for cubic Y2.
		/// </summary>
		internal float ReadCubicY2(PathSegCurvetoCubicAbs a)
		{
			return a.Y2;
		}

		/// <summary>
		/// Setter target for cubic Y2.
		/// </summary>
		internal void WriteCubicY2(PathSegCurvetoCubicAbs a, float b)
		{
			a.Y2 = b;
		}

		/// <summary>
		/// Describes the relative cubic curve with the same six properties and the same name
		/// arguments as the absolute cubic, each typed to CurvetoCubicRelSegment.
		/// </summary>
		internal void BindSmoothSegments(NodeDefinition.Builder2 a)
		{
			// Every callback here is cached, including the two inline lambdas for X and Y.
			a.SetType<CurvetoCubicRelSegment>(10).WithParent(PropertyKeys.PropertyKey81)
				.AddNrqItem(bindSmoothXAction ?? (bindSmoothXAction = new System.Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 m) =>
				{
					// X property; only the getter goes through Cache, the setter is a lambda.
					m.WithName(StringDecoder2.GetString(1580719855)).WithValue(MessageSchema.FloatColumn)
						.WithAccessors<CurvetoCubicRelSegment, float>(
							smoothXGetter ?? (smoothXGetter = new System.Func<CurvetoCubicRelSegment, float>(Cache.ReadSmoothX)),
							smoothXSetter ?? (smoothXSetter = new System.Action<CurvetoCubicRelSegment, float>((CurvetoCubicRelSegment h, float b) => h.X = b)));
				})))
				.AddNrqItem(bindSmoothYAction ?? (bindSmoothYAction = new System.Action<PropertyDefinition.Builder2>((PropertyDefinition.Builder2 z) =>
				{
					// Y property; both accessors go through Cache.
					z.WithName(StringDecoder2.GetString(1580719866)).WithValue(MessageSchema.FloatColumn)
						.WithAccessors<CurvetoCubicRelSegment, float>(
							smoothYGetter ?? (smoothYGetter = new System.Func<CurvetoCubicRelSegment, float>(Cache.ReadSmoothY)),
							smoothYSetter ?? (smoothYSetter = new System.Action<CurvetoCubicRelSegment, float>(Cache.WriteSmoothY)));
				})))
				.AddNrqItem(bindSmoothX1Action ?? (bindSmoothX1Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindSmoothX1Animation)))
				.AddNrqItem(bindSmoothY1Action ?? (bindSmoothY1Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindSmoothY1Animation)))
				.AddNrqItem(bindSmoothX2Action ?? (bindSmoothX2Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindSmoothX2Animation)))
				.AddNrqItem(bindSmoothY2Action ?? (bindSmoothY2Action = new System.Action<PropertyDefinition.Builder2>(Cache.BindSmoothY2Animation)));
		}

		/// <summary>
		/// Getter target for relative cubic X; ReadSmoothY and WriteSmoothY serve the Y property.
		/// </summary>
		internal float ReadSmoothX(CurvetoCubicRelSegment a)
		{
			return a.X;
		}

		internal float ReadSmoothY(CurvetoCubicRelSegment a)
		{
			return a.Y;
		}

		internal void WriteSmoothY(CurvetoCubicRelSegment a, float b)
		{
			a.Y = b;
		}

		/// <summary>
		/// First control point X of the relative cubic.
		/// </summary>
		internal void BindSmoothX1Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580455716)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<CurvetoCubicRelSegment, float>(
					smoothX1Getter ?? (smoothX1Getter = new System.Func<CurvetoCubicRelSegment, float>(Cache.ReadSmoothX1)),
					smoothX1Setter ?? (smoothX1Setter = new System.Action<CurvetoCubicRelSegment, float>((CurvetoCubicRelSegment h, float b) => h.X1 = b)));
		}

		/// <summary>
		/// Getter target for relative cubic X1.
		/// </summary>
		internal float ReadSmoothX1(CurvetoCubicRelSegment a)
		{
			return a.X1;
		}

		/// <summary>
		/// First control point Y, with a lambda getter and the named WriteSmoothY1 setter.
		/// </summary>
		internal void BindSmoothY1Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580455743)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<CurvetoCubicRelSegment, float>(
					smoothY1Getter ?? (smoothY1Getter = new System.Func<CurvetoCubicRelSegment, float>((CurvetoCubicRelSegment g) => g.Y1)),
					smoothY1Setter ?? (smoothY1Setter = new System.Action<CurvetoCubicRelSegment, float>(Cache.WriteSmoothY1)));
		}

		/// <summary>
		/// Setter target for relative cubic Y1.
		/// </summary>
		internal void WriteSmoothY1(CurvetoCubicRelSegment a, float b)
		{
			a.Y1 = b;
		}

		/// <summary>
		/// Second control point X of the relative cubic.
		/// </summary>
		internal void BindSmoothX2Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580695955)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<CurvetoCubicRelSegment, float>(
					smoothX2Getter ?? (smoothX2Getter = new System.Func<CurvetoCubicRelSegment, float>(Cache.ReadSmoothX2)),
					smoothX2Setter ?? (smoothX2Setter = new System.Action<CurvetoCubicRelSegment, float>((CurvetoCubicRelSegment h, float b) => h.X2 = b)));
		}

		/// <summary>
		/// Getter target for relative cubic X2.
		/// </summary>
		internal float ReadSmoothX2(CurvetoCubicRelSegment a)
		{
			return a.X2;
		}

		/// <summary>
		/// Second control point Y, the last property added by BindSmoothSegments.
		/// </summary>
		internal void BindSmoothY2Animation(PropertyDefinition.Builder2 a)
		{
			a.WithName(StringDecoder2.GetString(1580453909)).WithValue(MessageSchema.FloatColumn)
				.WithAccessors<CurvetoCubicRelSegment, float>(
					smoothY2Getter ?? (smoothY2Getter = new System.Func<CurvetoCubicRelSegment, float>((CurvetoCubicRelSegment g) => g.Y2)),
					smoothY2Setter ?? (smoothY2Setter = new System.Action<CurvetoCubicRelSegment, float>(Cache.WriteSmoothY2)));
		}

		/// <summary>
		/// Setter target for relative cubic Y2; the value is written as given.
		/// </summary>
		internal void WriteSmoothY2(CurvetoCubicRelSegment a, float b)
		{
			a.Y2 = b;
		}
	}
}
