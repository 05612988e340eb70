/*
 * Registers bindings for SVG marker, mask and matrix objects by passing delegates to
 * PropertyDefinition, NodeDefinition and FunctionBinding builders. Each Bind method names an entry
 * with a decoded string, attaches a datum key for the value type, and then supplies a getter, a
 * getter/setter pair or a handler. Most delegates are created on first use and stored in a field
 * of DelegateCache, so later registrations reuse the same object. BindMaskChildren and
 * BindMatrixTransform are the node-level entry points: they declare the element type and chain the
 * per-property and per-function binders in a fixed order. The small Get/Set methods are the
 * delegate bodies, and each forwards to one member of the element or matrix.
 */
using System;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
	private sealed partial class DelegateCache
	{
		/// <summary>
		/// Registers the marker height property. The name comes first, then datum key PropertyKey7,
		/// which every LengthBinder-valued property in this file uses, and last a getter that reads
		/// MarkerHeight.
		/// </summary>
		internal void BindMarkerHeight(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580391210)).WithValueDatum(PropertyKeys.PropertyKey7);
			// Lazy cache: the field is copied into a local, and the delegate is built and stored
			// only while the field is still null. Repeated calls therefore hand the builder the
			// same delegate instance.
			Func<SvgMarkerElement, LengthBinder> c = cachedMarkerHeight;
			if (c == null)
				c = cachedMarkerHeight = delegate(SvgMarkerElement e)
				{
					return e.MarkerHeight;
				};
			b.WithGetter<SvgMarkerElement, LengthBinder>(c);
		}

		/// <summary>
		/// Uses the same lazy pattern as BindMarkerHeight, but the getter is the GetOrientAngle
		/// method group on Cache rather than an inline delegate. PropertyKey3 is paired with the
		/// SVGAnimatedAngle result type.
		/// </summary>
		internal void BindOrientAngle(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580391366)).WithValueDatum(PropertyKeys.PropertyKey3);
			Func<SvgMarkerElement, SVGAnimatedAngle> c = cachedOrientAngle;
			if (c == null)
				c = cachedOrientAngle = Cache.GetOrientAngle;
			b.WithGetter<SvgMarkerElement, SVGAnimatedAngle>(c);
		}

		/// <summary>
		/// Getter body for BindOrientAngle. It returns the element's OrientAngle object directly,
		/// with no conversion.
		/// </summary>
		internal SVGAnimatedAngle GetOrientAngle(SvgMarkerElement a)
		{
			return a.OrientAngle;
		}

		/// <summary>
		/// Returns the marker's ViewBox as a MappingState, with no conversion.
		/// </summary>
		internal MappingState GetViewBox(SvgMarkerElement a)
		{
			return a.ViewBox;
		}

		/// <summary>
		/// Registers preserveAspectRatio with datum key PropertyKey12. The getter is cached and
		/// reads the AnimatedPreserveAspectRatio object from the element.
		/// </summary>
		internal void BindPreserveAspectRatio(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580391755)).WithValueDatum(PropertyKeys.PropertyKey12);
			Func<SvgMarkerElement, AnimatedPreserveAspectRatio> c = cachedPreserveAspectRatio;
			if (c == null)
				c = cachedPreserveAspectRatio = Cache.GetPreserveAspectRatio;
			b.WithGetter<SvgMarkerElement, AnimatedPreserveAspectRatio>(c);
		}

		internal AnimatedPreserveAspectRatio GetPreserveAspectRatio(SvgMarkerElement a)
		{
			return a.PreserveAspectRatio;
		}

		/// <summary>
		/// Takes no value and only calls SetOrientToAuto on the marker, so the call acts purely
		/// through that side effect.
		/// </summary>
		internal void ResetMarker(SvgMarkerElement a)
		{
			a.SetOrientToAuto();
		}

		/// <summary>
		/// Declares the SvgMaskElement node by passing 10 to SetType and PropertyKey30 to
		/// WithParent. It then appends nine property binders in this order: mask units, mask
		/// content units, x, y, width, height, required features, required extensions, system
		/// language. Each AddNrqItem returns the builder that the next call uses, so chain order is
		/// registration order.
		/// </summary>
		internal void BindMaskChildren(NodeDefinition.Builder2 a)
		{
			NodeDefinition.Builder2 b = a.SetType<SvgMaskElement>(10).WithParent(PropertyKeys.PropertyKey30);
			Action<PropertyDefinition.Builder2> c = cachedMaskChildrenAction;
			if (c == null)
				c = cachedMaskChildrenAction = Cache.BindMaskUnits;
			NodeDefinition.Builder2 d = b.AddNrqItem(c);
			Action<PropertyDefinition.Builder2> e = cachedMaskChildrenStep;
			if (e == null)
				e = cachedMaskChildrenStep = Cache.BindMaskContentUnits;
			NodeDefinition.Builder2 f = d.AddNrqItem(e);
			Action<PropertyDefinition.Builder2> g = cachedMaskChildrenStep2;
			if (g == null)
				g = cachedMaskChildrenStep2 = Cache.BindPositionX;
			// The last six binders use the ?? form of the same lazy cache. The expression returns
			// the field when it is set; otherwise it assigns the method group and returns it in
			// one step.
			f.AddNrqItem(g).AddNrqItem(cachedMaskChildrenStep3 ?? (cachedMaskChildrenStep3 = Cache.BindPositionY)).AddNrqItem(cachedMaskChildrenStep4 ?? (cachedMaskChildrenStep4 = Cache.BindWidth2)).AddNrqItem(cachedMaskChildrenStep5 ?? (cachedMaskChildrenStep5 = Cache.BindHeight)).AddNrqItem(cachedMaskChildrenStep6 ?? (cachedMaskChildrenStep6 = Cache.BindRequiredFeatures2)).AddNrqItem(cachedMaskChildrenStep7 ?? (cachedMaskChildrenStep7 = Cache.BindRequiredExtensions2)).AddNrqItem(cachedMaskChildrenStep8 ?? (cachedMaskChildrenStep8 = Cache.BindSystemLanguage2));
		}

		/// <summary>
		/// maskUnits and maskContentUnits both pair datum key PropertyKey5 with the BlendMode5
		/// value type. They differ only in the decoded name and in which member the getter reads.
		/// </summary>
		internal void BindMaskUnits(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580391317)).WithValueDatum(PropertyKeys.PropertyKey5);
			Func<SvgMaskElement, BlendMode5> c = cachedMaskUnits;
			if (c == null)
				c = cachedMaskUnits = Cache.GetMaskUnits;
			b.WithGetter<SvgMaskElement, BlendMode5>(c);
		}

		internal BlendMode5 GetMaskUnits(SvgMaskElement a)
		{
			return a.MaskUnits;
		}

		internal void BindMaskContentUnits(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580391333)).WithValueDatum(PropertyKeys.PropertyKey5);
			Func<SvgMaskElement, BlendMode5> c = cachedMaskContentUnits;
			if (c == null)
				c = cachedMaskContentUnits = Cache.GetMaskContentUnits;
			b.WithGetter<SvgMaskElement, BlendMode5>(c);
		}

		internal BlendMode5 GetMaskContentUnits(SvgMaskElement a)
		{
			return a.MaskContentUnits;
		}

		/// <summary>
		/// x, y, width and height all pair PropertyKey7 with a LengthBinder getter, the same way
		/// BindMarkerHeight does.
		/// </summary>
		internal void BindPositionX(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7);
			Func<SvgMaskElement, LengthBinder> c = cachedPositionX;
			if (c == null)
				c = cachedPositionX = Cache.GetPositionX;
			b.WithGetter<SvgMaskElement, LengthBinder>(c);
		}

		internal LengthBinder GetPositionX(SvgMaskElement a)
		{
			return a.X;
		}

		internal void BindPositionY(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7);
			Func<SvgMaskElement, LengthBinder> c = cachedPositionY;
			if (c == null)
				c = cachedPositionY = Cache.GetPositionY;
			b.WithGetter<SvgMaskElement, LengthBinder>(c);
		}

		internal LengthBinder GetPositionY(SvgMaskElement a)
		{
			return a.Y;
		}

		/// <summary>
		/// Unlike its neighbours, the getter here is an inline delegate reading Width rather than a
		/// Cache method group. It is cached in the same way.
		/// </summary>
		internal void BindWidth2(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7);
			Func<SvgMaskElement, LengthBinder> c = cachedWidth;
			if (c == null)
				c = cachedWidth = delegate(SvgMaskElement e)
				{
					return e.Width;
				};
			b.WithGetter<SvgMaskElement, LengthBinder>(c);
		}

		internal void BindHeight(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7);
			Func<SvgMaskElement, LengthBinder> c = cachedHeight;
			if (c == null)
				c = cachedHeight = Cache.GetHeight;
			b.WithGetter<SvgMaskElement, LengthBinder>(c);
		}

		internal LengthBinder GetHeight(SvgMaskElement a)
		{
			return a.Height;
		}

		/// <summary>
		/// requiredFeatures, requiredExtensions and systemLanguage all pair PropertyKey115 with an
		/// SvgStringList getter. Each one returns the element's list object directly.
		/// </summary>
		internal void BindRequiredFeatures2(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580386483)).WithValueDatum(PropertyKeys.PropertyKey115);
			Func<SvgMaskElement, SvgStringList> c = cachedRequiredFeatures;
			if (c == null)
				c = cachedRequiredFeatures = delegate(SvgMaskElement e)
				{
					return e.RequiredFeatures;
				};
			b.WithGetter<SvgMaskElement, SvgStringList>(c);
		}

		internal void BindRequiredExtensions2(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580387160)).WithValueDatum(PropertyKeys.PropertyKey115);
			Func<SvgMaskElement, SvgStringList> c = cachedRequiredExtensions;
			if (c == null)
				c = cachedRequiredExtensions = delegate(SvgMaskElement e)
				{
					return e.RequiredExtensions;
				};
			b.WithGetter<SvgMaskElement, SvgStringList>(c);
		}

		internal void BindSystemLanguage2(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 b = a.WithName(StringDecoder2.GetString(1580387171)).WithValueDatum(PropertyKeys.PropertyKey115);
			Func<SvgMaskElement, SvgStringList> c = cachedSystemLanguage;
			if (c == null)
				c = cachedSystemLanguage = Cache.GetSystemLanguage;
			b.WithGetter<SvgMaskElement, SvgStringList>(c);
		}

		internal SvgStringList GetSystemLanguage(SvgMaskElement a)
		{
			return a.SystemLanguage;
		}

		/// <summary>
		/// Declares the SvgMatrix node by passing 10 to SetType, with no WithParent call. It
		/// registers six float properties, then eleven function bindings. The property order
		/// follows the SVG matrix layout a to f: ScaleX, SkewY, SkewX, ScaleY, TranslateX,
		/// TranslateY. Each property is typed MessageSchema.FloatColumn and has both a getter and a
		/// setter.
		/// </summary>
		internal void BindMatrixTransform(NodeDefinition.Builder2 a)
		{
			NodeDefinition.Builder2 b = a.SetType<SvgMatrix>(10);
			Action<PropertyDefinition.Builder2> c = cachedMatrixChainAction;
			if (c == null)
				c = cachedMatrixChainAction = Cache.BindMatrixA;
			NodeDefinition.Builder2 d = b.AddNrqItem(c);
			Action<PropertyDefinition.Builder2> e = cachedMatrixTransformAction;
			// Second property, built inline: it reads SkewY and writes through SetMatrixB. The
			// outer action and its inner getter and setter each have their own cache field, so
			// each is built once.
			if (e == null)
				e = cachedMatrixTransformAction = delegate(PropertyDefinition.Builder2 s)
				{
					PropertyDefinition.Builder2 property = s.WithName(StringDecoder2.GetString(1580711592)).WithValueDatum(MessageSchema.FloatColumn);
					Func<SvgMatrix, float> getter = cachedMatrixAGetter;
					if (getter == null)
						getter = cachedMatrixAGetter = delegate(SvgMatrix g)
						{
							return g.SkewY;
						};
					property.WithAccessors<SvgMatrix, float>(getter, cachedMatrixASetter ?? (cachedMatrixASetter = Cache.SetMatrixB));
				};
			NodeDefinition.Builder2 f = d.AddNrqItem(e);
			Action<PropertyDefinition.Builder2> g2 = cachedMatrixEAction;
			// Third property: reads SkewX and writes through SetMatrixC. It is cached in the same
			// two-level way as the previous step.
			if (g2 == null)
				g2 = cachedMatrixEAction = delegate(PropertyDefinition.Builder2 aw)
				{
					PropertyDefinition.Builder2 property = aw.WithName(StringDecoder2.GetString(1580665465)).WithValueDatum(MessageSchema.FloatColumn);
					Func<SvgMatrix, float> getter = cachedMatrixEGetter;
					if (getter == null)
						getter = cachedMatrixEGetter = delegate(SvgMatrix g)
						{
							return g.SkewX;
						};
					property.WithAccessors<SvgMatrix, float>(getter, cachedMatrixESetter ?? (cachedMatrixESetter = Cache.SetMatrixC));
				};
			NodeDefinition.Builder2 h = f.AddNrqItem(g2);
			Action<PropertyDefinition.Builder2> i = cachedMatrixFAction;
			// Fourth property: ScaleY, read through GetMatrixD and written through SetMatrixD.
			if (i == null)
				i = cachedMatrixFAction = delegate(PropertyDefinition.Builder2 ff)
				{
					PropertyDefinition.Builder2 property = ff.WithName(StringDecoder2.GetString(1580565523)).WithValueDatum(MessageSchema.FloatColumn);
					Func<SvgMatrix, float> getter = cachedMatrixFGetter;
					if (getter == null)
						getter = cachedMatrixFGetter = Cache.GetMatrixD;
					property.WithAccessors<SvgMatrix, float>(getter, cachedMatrixFSetter ?? (cachedMatrixFSetter = Cache.SetMatrixD));
				};
			NodeDefinition.Builder2 j = h.AddNrqItem(i);
			Action<PropertyDefinition.Builder2> k = cachedMatrixDAction;
			if (k == null)
				k = cachedMatrixDAction = Cache.BindMatrixE;
			NodeDefinition.Builder2 l = j.AddNrqItem(k);
			Action<PropertyDefinition.Builder2> m = cachedMatrixOffsetAction;
			if (m == null)
				m = cachedMatrixOffsetAction = Cache.BindMatrixF;
			// Function bindings start here. Each calls WithOption(PropertyKey74) and declares one
			// AddRule for each handler parameter after the first matrix, in parameter order. Float
			// parameters use MessageSchema.FloatColumn, and the matrix operand of the first
			// function uses PropertyKey74. The lambdas passed directly to AddJgzItem are not
			// stored in fields; only their inner handlers are.
			l.AddNrqItem(m).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// One PropertyKey74 rule matches the second SvgMatrix parameter of MultiplyMatrix.
				// For example, handler(m, n) yields m.Multiply(n).
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580564734)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580391346), PropertyKeys.PropertyKey74, false);
				Func<SvgMatrix, SvgMatrix, SvgMatrix> handler = cachedMultiplyFunc;
				if (handler == null)
					handler = cachedMultiplyFunc = Cache.MultiplyMatrix;
				function.WithHandler<SvgMatrix, SvgMatrix, SvgMatrix>(handler);
			}).AddJgzItem(cachedInvertAction ?? (cachedInvertAction = Cache.InvertMatrixChain)).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// Two float rules map, in order, to the b and c parameters of TranslateMatrix.
				// They reuse the same name string ids as the mask's x and y properties.
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580455770)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false);
				Func<SvgMatrix, float, float, SvgMatrix> handler = cachedTranslateFunc;
				if (handler == null)
					handler = cachedTranslateFunc = Cache.TranslateMatrix;
				function.WithHandler<SvgMatrix, float, float, SvgMatrix>(handler);
			}).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// One float rule feeds ScaleMatrix, which passes it to Scale on the matrix.
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580455091)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580391021), MessageSchema.FloatColumn, false);
				Func<SvgMatrix, float, SvgMatrix> handler = cachedScaleFunc;
				if (handler == null)
					handler = cachedScaleFunc = Cache.ScaleMatrix;
				function.WithHandler<SvgMatrix, float, SvgMatrix>(handler);
			}).AddJgzItem(cachedSkewAction ?? (cachedSkewAction = Cache.BindSkewMatrix)).AddJgzItem(cachedSkewAction2 ?? (cachedSkewAction2 = Cache.BindMatrixOffset)).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// Two float rules feed MatrixTransformXY, which forwards them in order to
				// RotateFromVector.
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580390947)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.FloatColumn, false);
				Func<SvgMatrix, float, float, SvgMatrix> handler = cachedSkewFunc;
				if (handler == null)
					handler = cachedSkewFunc = Cache.MatrixTransformXY;
				function.WithHandler<SvgMatrix, float, float, SvgMatrix>(handler);
			}).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// Declares no rules because the handler takes only the matrix. GetInverseMatrix
				// returns the result of FlipX.
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580391112)).WithOption(PropertyKeys.PropertyKey74);
				Func<SvgMatrix, SvgMatrix> handler = cachedInverseFunc;
				if (handler == null)
					handler = cachedInverseFunc = Cache.GetInverseMatrix;
				function.WithHandler<SvgMatrix, SvgMatrix>(handler);
			}).AddJgzItem(cachedInverseAction ?? (cachedInverseAction = Cache.BindInverseMatrix)).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// One float rule feeds MatrixScaleBy, which passes it to SkewX2.
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580396375)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false);
				Func<SvgMatrix, float, SvgMatrix> handler = cachedScaleByFunc;
				if (handler == null)
					handler = cachedScaleByFunc = Cache.MatrixScaleBy;
				function.WithHandler<SvgMatrix, float, SvgMatrix>(handler);
			}).AddJgzItem(delegate(FunctionBinding.Builder2 binding)
			{
				// Uses the same single-float rule name id as the previous function. The value is
				// handed to ScaleCurve.
				FunctionBinding.Builder2 function = binding.WithName(StringDecoder2.GetString(1580396355)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false);
				Func<SvgMatrix, float, SvgMatrix> handler = cachedScaleByFunc2;
				if (handler == null)
					handler = cachedScaleByFunc2 = Cache.ScaleCurve;
				function.WithHandler<SvgMatrix, float, SvgMatrix>(handler);
			});
		}

		/// <summary>
		/// First matrix property: GetMatrixA reads ScaleX, and an inline lambda writes ScaleX. Both
		/// delegates are cached in their own fields.
		/// </summary>
		internal void BindMatrixA(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580565531)).WithValueDatum(MessageSchema.FloatColumn);
			Func<SvgMatrix, float> d = cachedMatrixAGetterAlt;
			if (d == null)
				d = cachedMatrixAGetterAlt = Cache.GetMatrixA;
			c.WithAccessors<SvgMatrix, float>(d, cachedMatrixASetterAlt ?? (cachedMatrixASetterAlt = (SvgMatrix h, float b) => { h.ScaleX = b; }));
		}

		internal float GetMatrixA(SvgMatrix a)
		{
			return a.ScaleX;
		}

		/// <summary>
		/// Setter for the second matrix property; it writes SkewY.
		/// </summary>
		internal void SetMatrixB(SvgMatrix a, float b)
		{
			a.SkewY = b;
		}

		/// <summary>
		/// Setter for the third matrix property; it writes SkewX.
		/// </summary>
		internal void SetMatrixC(SvgMatrix a, float b)
		{
			a.SkewX = b;
		}

		internal float GetMatrixD(SvgMatrix a)
		{
			return a.ScaleY;
		}

		internal void SetMatrixD(SvgMatrix a, float b)
		{
			a.ScaleY = b;
		}

		/// <summary>
		/// Fifth matrix property: TranslateX, read through GetMatrixE and written through
		/// SetMatrixE, with both delegates cached.
		/// </summary>
		internal void BindMatrixE(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580565547)).WithValueDatum(MessageSchema.FloatColumn);
			Func<SvgMatrix, float> d = cachedMatrixDGetter;
			if (d == null)
				d = cachedMatrixDGetter = Cache.GetMatrixE;
			c.WithAccessors<SvgMatrix, float>(d, cachedMatrixDSetter ?? (cachedMatrixDSetter = Cache.SetMatrixE));
		}

		internal float GetMatrixE(SvgMatrix a)
		{
			return a.TranslateX;
		}

		internal void SetMatrixE(SvgMatrix a, float b)
		{
			a.TranslateX = b;
		}

		/// <summary>
		/// Sixth matrix property: TranslateY, read through GetMatrixF and written by an inline
		/// lambda. Both delegates are cached like BindMatrixA's.
		/// </summary>
		internal void BindMatrixF(PropertyDefinition.Builder2 a)
		{
			PropertyDefinition.Builder2 c = a.WithName(StringDecoder2.GetString(1580565539)).WithValueDatum(MessageSchema.FloatColumn);
			Func<SvgMatrix, float> d = cachedMatrixFGetterAlt;
			if (d == null)
				d = cachedMatrixFGetterAlt = Cache.GetMatrixF;
			c.WithAccessors<SvgMatrix, float>(d, cachedMatrixFSetterAlt ?? (cachedMatrixFSetterAlt = (SvgMatrix h, float b) => { h.TranslateY = b; }));
		}

		internal float GetMatrixF(SvgMatrix a)
		{
			return a.TranslateY;
		}

		/// <summary>
		/// The first parameter is the left operand of Multiply. Swapping a and b would change the
		/// result, because matrix products are not commutative.
		/// </summary>
		internal SvgMatrix MultiplyMatrix(SvgMatrix a, SvgMatrix b)
		{
			return a.Multiply(b);
		}

		/// <summary>
		/// Registers a function with no rules whose cached inline handler returns the matrix's
		/// Inverse().
		/// </summary>
		internal void InvertMatrixChain(FunctionBinding.Builder2 a)
		{
			FunctionBinding.Builder2 b = a.WithName(StringDecoder2.GetString(1580391007)).WithOption(PropertyKeys.PropertyKey74);
			Func<SvgMatrix, SvgMatrix> c = cachedInvertFunc;
			if (c == null)
				c = cachedInvertFunc = delegate(SvgMatrix e)
				{
					return e.Inverse();
				};
			b.WithHandler<SvgMatrix, SvgMatrix>(c);
		}

		/// <summary>
		/// Forwards both floats to Translate in argument order and returns the matrix that comes
		/// back.
		/// </summary>
		internal SvgMatrix TranslateMatrix(SvgMatrix a, float b, float c)
		{
			return a.Translate(b, c);
		}

		internal SvgMatrix ScaleMatrix(SvgMatrix a, float b)
		{
			return a.Scale(b);
		}

		/// <summary>
		/// Declares two float rules, in order, for the two float parameters of SkewMatrix. Its
		/// handler is cached like the other function handlers.
		/// </summary>
		internal void BindSkewMatrix(FunctionBinding.Builder2 a)
		{
			FunctionBinding.Builder2 b = a.WithName(StringDecoder2.GetString(1580391039)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580390917), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580390934), MessageSchema.FloatColumn, false);
			Func<SvgMatrix, float, float, SvgMatrix> c = cachedSkewMatrixFunc;
			if (c == null)
				c = cachedSkewMatrixFunc = Cache.SkewMatrix;
			b.WithHandler<SvgMatrix, float, float, SvgMatrix>(c);
		}

		/// <summary>
		/// Forwards b and c, in that order, to ScaleNonUniform and returns its result.
		/// </summary>
		internal SvgMatrix SkewMatrix(SvgMatrix a, float b, float c)
		{
			return a.ScaleNonUniform(b, c);
		}

		/// <summary>
		/// Declares one float rule, the same name id used by the single-float functions near the
		/// end of BindMatrixTransform. The cached inline handler passes that value to Rotate.
		/// </summary>
		internal void BindMatrixOffset(FunctionBinding.Builder2 a)
		{
			FunctionBinding.Builder2 c = a.WithName(StringDecoder2.GetString(1580455751)).WithOption(PropertyKeys.PropertyKey74).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false);
			Func<SvgMatrix, float, SvgMatrix> d = cachedOffsetFunc;
			if (d == null)
				d = cachedOffsetFunc = delegate(SvgMatrix f, float b)
				{
					return f.Rotate(b);
				};
			c.WithHandler<SvgMatrix, float, SvgMatrix>(d);
		}

		/// <summary>
		/// Forwards both floats to RotateFromVector in argument order.
		/// </summary>
		internal SvgMatrix MatrixTransformXY(SvgMatrix a, float b, float c)
		{
			return a.RotateFromVector(b, c);
		}

		internal SvgMatrix GetInverseMatrix(SvgMatrix a)
		{
			return a.FlipX();
		}

		/// <summary>
		/// Registers a function with no rules. Its cached handler is InverseMatrix, which returns
		/// FlipY of the matrix.
		/// </summary>
		internal void BindInverseMatrix(FunctionBinding.Builder2 a)
		{
			FunctionBinding.Builder2 b = a.WithName(StringDecoder2.GetString(1580391132)).WithOption(PropertyKeys.PropertyKey74);
			Func<SvgMatrix, SvgMatrix> c = cachedInverseAction2;
			if (c == null)
				c = cachedInverseAction2 = Cache.InverseMatrix;
			b.WithHandler<SvgMatrix, SvgMatrix>(c);
		}

		internal SvgMatrix InverseMatrix(SvgMatrix a)
		{
			return a.FlipY();
		}

		/// <summary>
		/// Passes the single float to SkewX2 and returns the matrix that comes back.
		/// </summary>
		internal SvgMatrix MatrixScaleBy(SvgMatrix a, float b)
		{
			return a.SkewX2(b);
		}
	}
}
