/*
 * Describes the properties of several filter-primitive element types to property-definition
 * builders. Each Register method takes a PropertyDefinition.Builder2 and chains three settings
 * onto it: a name looked up through StringDecoder2 by numeric id, a value-datum key from
 * PropertyKeys, and a typed getter. Each Get method is such a getter and returns one member of the
 * element unchanged. Getters and handlers are kept in fields through ??=, so a delegate is created
 * only while its field is null, and later registrations pass the same instance.
 * RegisterConvolveMatrix works at node level: it declares the ConvolveMatrixElement type on a
 * NodeDefinition.Builder2 and chains the convolve property registrations and four named ushort
 * values onto it.
 */
using System;

	internal sealed partial class BindingRegistry2 : IEntryAcceptor
	{
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// The getter comes from GetComponentTransferHeight only while PrimitiveHeightSelector
			/// is null, so repeated registration reuses the stored delegate. The name id here is
			/// the same one the composite and convolve height registrations pass, so all three
			/// heights resolve to one decoded name. Keep ids matched when adding an attribute
			/// shared across elements.
			/// </summary>
			internal void RegisterComponentTransferHeight(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<ComponentTransferElement, LengthBinder>(PrimitiveHeightSelector ??= Cache.GetComponentTransferHeight);
			}
			internal LengthBinder GetComponentTransferHeight(ComponentTransferElement element)
			{
				return element.Height;
			}
			/// <summary>
			/// Result properties are paired with PropertyKey14, the key this file gives every
			/// SvgAnimatedString property. The same name id is reused for the composite, convolve
			/// and lighting result properties.
			/// </summary>
			internal void RegisterComponentTransferResult(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<ComponentTransferElement, SvgAnimatedString>(PrimitiveResultSelector ??= Cache.GetComponentTransferResult);
			}
			internal SvgAnimatedString GetComponentTransferResult(ComponentTransferElement element)
			{
				return element.Result;
			}
			/// <summary>
			/// The getter here is an anonymous delegate rather than a Cache method. It is still
			/// stored in CompositeIn1Selector on the first call, so the delegate is created once.
			/// Its name id is shared with the convolve and lighting In1 properties.
			/// </summary>
			internal void RegisterCompositeIn1(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<SVGFECompositeElement, SvgAnimatedString>(CompositeIn1Selector ??= delegate(SVGFECompositeElement element)
				{
					return element.In1;
				});
			}
			/// <summary>
			/// In2 uses a Cache method as its getter, while In1 above uses an inline delegate. Both
			/// end up as cached getters from SVGFECompositeElement to SvgAnimatedString under
			/// PropertyKey14.
			/// </summary>
			internal void RegisterCompositeIn2(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580390038)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<SVGFECompositeElement, SvgAnimatedString>(CompositeIn2Selector ??= Cache.GetCompositeIn2);
			}
			internal SvgAnimatedString GetCompositeIn2(SVGFECompositeElement element)
			{
				return element.In2;
			}
			/// <summary>
			/// Operator is typed BlendMode5 and keyed with PropertyKey5. The convolve EdgeMode
			/// property uses the same pairing for its BlendMode5 value.
			/// </summary>
			internal void RegisterCompositeOperator(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580388602)).WithValueDatum(PropertyKeys.PropertyKey5).WithGetter<SVGFECompositeElement, BlendMode5>(CompositeOperatorSelector ??= Cache.GetCompositeOperator);
			}
			internal BlendMode5 GetCompositeOperator(SVGFECompositeElement element)
			{
				return element.Operator;
			}
			/// <summary>
			/// K1, K2 and K3 each register an AnimatedNumber under PropertyKey9. Each has its own
			/// selector field, so caching one leaves the others untouched. K2 uses an inline
			/// delegate, while K1 and K3 bind Cache methods.
			/// </summary>
			internal void RegisterCompositeK1(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580388491)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<SVGFECompositeElement, AnimatedNumber>(CompositeK1Selector ??= Cache.GetCompositeK1);
			}
			internal AnimatedNumber GetCompositeK1(SVGFECompositeElement element)
			{
				return element.K1;
			}
			internal void RegisterCompositeK2(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580388482)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<SVGFECompositeElement, AnimatedNumber>(CompositeK2Selector ??= delegate(SVGFECompositeElement element)
				{
					return element.K2;
				});
			}
			internal void RegisterCompositeK3(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580388501)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<SVGFECompositeElement, AnimatedNumber>(CompositeK3Selector ??= Cache.GetCompositeK3);
			}
			internal AnimatedNumber GetCompositeK3(SVGFECompositeElement element)
			{
				return element.K3;
			}
			/// <summary>
			/// X and Y use inline delegates cached in their own fields. Their name ids match the
			/// convolve and lighting X and Y properties even where the getters read differently
			/// named members.
			/// </summary>
			internal void RegisterCompositeX(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<SVGFECompositeElement, LengthBinder>(CompositeXSelector ??= delegate(SVGFECompositeElement element)
				{
					return element.X;
				});
			}
			internal void RegisterCompositeY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<SVGFECompositeElement, LengthBinder>(CompositeYSelector ??= delegate(SVGFECompositeElement element)
				{
					return element.Y;
				});
			}
			internal LengthBinder GetCompositeWidth(SVGFECompositeElement element)
			{
				return element.Width;
			}
			/// <summary>
			/// The composite height reuses the height name id from the component-transfer
			/// registration and binds GetCompositeHeight through Cache.
			/// </summary>
			internal void RegisterCompositeHeight(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<SVGFECompositeElement, LengthBinder>(CompositeHeightSelector ??= Cache.GetCompositeHeight);
			}
			internal LengthBinder GetCompositeHeight(SVGFECompositeElement element)
			{
				return element.Height;
			}
			internal void RegisterCompositeResult(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<SVGFECompositeElement, SvgAnimatedString>(CompositeResultSelector ??= Cache.GetCompositeResult);
			}
			internal SvgAnimatedString GetCompositeResult(SVGFECompositeElement element)
			{
				return element.Result;
			}
			/// <summary>
			/// SetType declares ConvolveMatrixElement with the argument 10, and WithParent links
			/// the node to PropertyKey30. Each AddNrqItem then appends one property handler, in the
			/// order written, and the chain ends with four named values.
			/// </summary>
			internal void RegisterConvolveMatrix(NodeDefinition.Builder2 builder)
			{
				// Handlers take two forms. One is a field assigned with ??=, holding either an
				// inline delegate or a Cache.Register method. The other is a new Action built on
				// every call, where only the inner selector is cached. The closing AddNamedValue
				// calls attach the ushort values 0, 1, 2 and 3 in MessageSchema.UshortColumn, each
				// under its own decoded name.
				builder.SetType<ConvolveMatrixElement>(10).WithParent(PropertyKeys.PropertyKey30)
					.AddNrqItem(ConvolveInput1Handler ??= delegate(PropertyDefinition.Builder2 property)
					{
						// This inline handler reads through GetConvolveIn1. It shares the In1 name
						// id with the composite and lighting elements, so one name covers the
						// input property of all three.
						property.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<ConvolveMatrixElement, SvgAnimatedString>(ConvolveInput1Selector ??= Cache.GetConvolveIn1);
					})
					.AddNrqItem(ConvolveOrderXHandler ??= Cache.RegisterConvolveOrderX)
					.AddNrqItem(ConvolveOrderYHandler ??= Cache.RegisterConvolveOrderY)
					.AddNrqItem(ConvolveKernelMatrixHandler ??= delegate(PropertyDefinition.Builder2 property)
					{
						property.WithName(StringDecoder2.GetString(1580389153)).WithValueDatum(PropertyKeys.PropertyKey10).WithGetter<ConvolveMatrixElement, AnimatedNumberList3>(ConvolveKernelMatrixSelector ??= Cache.GetConvolveKernelMatrix);
					})
					.AddNrqItem(ConvolveDivisorHandler ??= Cache.RegisterConvolveDivisor)
					.AddNrqItem(ConvolveBiasHandler ??= Cache.RegisterConvolveBias)
					.AddNrqItem(new System.Action<PropertyDefinition.Builder2>(delegate(PropertyDefinition.Builder2 property)
					{
						// This handler is wrapped in a fresh Action each time
						// RegisterConvolveMatrix runs and is not stored in a field. The TargetX
						// getter inside is still cached in ConvolveTargetXSelector, so repeat
						// calls create a new handler but reuse the getter.
						property.WithName(StringDecoder2.GetString(1580389333)).WithValueDatum(PropertyKeys.PropertyKey6).WithGetter<ConvolveMatrixElement, AnimatedInteger>(ConvolveTargetXSelector ??= delegate(ConvolveMatrixElement element)
						{
							return element.TargetX;
						});
					}))
					.AddNrqItem(ConvolveTargetYHandler ??= Cache.RegisterConvolveTargetY)
					.AddNrqItem(new System.Action<PropertyDefinition.Builder2>(delegate(PropertyDefinition.Builder2 property)
					{
						// EdgeMode is registered as BlendMode5 with PropertyKey5, the same pairing
						// the composite Operator uses. Like TargetX, the surrounding Action is
						// rebuilt on every call.
						property.WithName(StringDecoder2.GetString(1580389369)).WithValueDatum(PropertyKeys.PropertyKey5).WithGetter<ConvolveMatrixElement, BlendMode5>(ConvolveEdgeModeSelector ??= Cache.GetConvolveEdgeMode);
					}))
					.AddNrqItem(ConvolveKernelUnitLengthXHandler ??= Cache.RegisterConvolveKernelUnitLengthX)
					.AddNrqItem(ConvolveKernelUnitLengthYHandler ??= Cache.RegisterConvolveKernelUnitLengthY)
					.AddNrqItem(ConvolvePreserveAlphaHandler ??= Cache.RegisterConvolvePreserveAlpha)
					.AddNrqItem(new System.Action<PropertyDefinition.Builder2>(delegate(PropertyDefinition.Builder2 property)
					{
						// The X handler reads XCoordinate through GetConvolveX, not a member named
						// X. It still registers under the same name id as the composite and
						// lighting X properties.
						property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<ConvolveMatrixElement, LengthBinder>(ConvolveXSelector ??= Cache.GetConvolveX);
					}))
					.AddNrqItem(ConvolveYHandler ??= Cache.RegisterConvolveY)
					.AddNrqItem(ConvolveWidthHandler ??= Cache.RegisterConvolveWidth)
					.AddNrqItem(ConvolveHeightHandler ??= Cache.RegisterConvolveHeight)
					.AddNrqItem(ConvolveResultHandler ??= Cache.RegisterConvolveResult)
					.AddNamedValue(StringDecoder2.GetString(1580388519), MessageSchema.UshortColumn, (ushort)0)
					.AddNamedValue(StringDecoder2.GetString(1580389192), MessageSchema.UshortColumn, (ushort)1)
					.AddNamedValue(StringDecoder2.GetString(1580389231), MessageSchema.UshortColumn, (ushort)2)
					.AddNamedValue(StringDecoder2.GetString(1580389239), MessageSchema.UshortColumn, (ushort)3);
			}
			internal SvgAnimatedString GetConvolveIn1(ConvolveMatrixElement element)
			{
				return element.In1;
			}
			/// <summary>
			/// OrderX and OrderY register AnimatedInteger values under PropertyKey6. This file uses
			/// that key for every AnimatedInteger, TargetX and TargetY included.
			/// </summary>
			internal void RegisterConvolveOrderX(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389151)).WithValueDatum(PropertyKeys.PropertyKey6).WithGetter<ConvolveMatrixElement, AnimatedInteger>(ConvolveOrderXSelector ??= delegate(ConvolveMatrixElement element)
				{
					return element.OrderX;
				});
			}
			internal void RegisterConvolveOrderY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389138)).WithValueDatum(PropertyKeys.PropertyKey6).WithGetter<ConvolveMatrixElement, AnimatedInteger>(ConvolveOrderYSelector ??= delegate(ConvolveMatrixElement element)
				{
					return element.OrderY;
				});
			}
			/// <summary>
			/// The builder receives this getter with PropertyKey10 and the AnimatedNumberList3
			/// type. It is the only list-valued property registered in this file.
			/// </summary>
			internal AnimatedNumberList3 GetConvolveKernelMatrix(ConvolveMatrixElement element)
			{
				return element.KernelMatrix;
			}
			/// <summary>
			/// Divisor and Bias both use PropertyKey9, the AnimatedNumber key also used for the
			/// composite K coefficients and for the kernel unit lengths.
			/// </summary>
			internal void RegisterConvolveDivisor(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389170)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<ConvolveMatrixElement, AnimatedNumber>(ConvolveDivisorSelector ??= Cache.GetConvolveDivisor);
			}
			internal AnimatedNumber GetConvolveDivisor(ConvolveMatrixElement element)
			{
				return element.Divisor;
			}
			internal void RegisterConvolveBias(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389312)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<ConvolveMatrixElement, AnimatedNumber>(ConvolveBiasSelector ??= Cache.GetConvolveBias);
			}
			internal AnimatedNumber GetConvolveBias(ConvolveMatrixElement element)
			{
				return element.Bias;
			}
			/// <summary>
			/// TargetY goes through a cached Register method, while TargetX is built inline inside
			/// RegisterConvolveMatrix. Both end as AnimatedInteger getters under PropertyKey6.
			/// </summary>
			internal void RegisterConvolveTargetY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389355)).WithValueDatum(PropertyKeys.PropertyKey6).WithGetter<ConvolveMatrixElement, AnimatedInteger>(ConvolveTargetYSelector ??= Cache.GetConvolveTargetY);
			}
			internal AnimatedInteger GetConvolveTargetY(ConvolveMatrixElement element)
			{
				return element.TargetY;
			}
			internal BlendMode5 GetConvolveEdgeMode(ConvolveMatrixElement element)
			{
				return element.EdgeMode;
			}
			internal void RegisterConvolveKernelUnitLengthX(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389262)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<ConvolveMatrixElement, AnimatedNumber>(ConvolveKernelUnitLengthXSelector ??= Cache.GetConvolveKernelUnitLengthX);
			}
			internal AnimatedNumber GetConvolveKernelUnitLengthX(ConvolveMatrixElement element)
			{
				return element.KernelUnitLengthX;
			}
			/// <summary>
			/// RegisterLightingKernelUnitLengthY passes the same name id, so the convolve and
			/// lighting elements expose this property under one name, each with its own selector
			/// field.
			/// </summary>
			internal void RegisterConvolveKernelUnitLengthY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389270)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<ConvolveMatrixElement, AnimatedNumber>(ConvolveKernelUnitLengthYSelector ??= Cache.GetConvolveKernelUnitLengthY);
			}
			internal AnimatedNumber GetConvolveKernelUnitLengthY(ConvolveMatrixElement element)
			{
				return element.KernelUnitLengthY;
			}
			/// <summary>
			/// PreserveAlpha is the only BoolPredicate property here and takes PropertyKey4.
			/// </summary>
			internal void RegisterConvolvePreserveAlpha(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389310)).WithValueDatum(PropertyKeys.PropertyKey4).WithGetter<ConvolveMatrixElement, BoolPredicate>(ConvolvePreserveAlphaSelector ??= Cache.GetConvolvePreserveAlpha);
			}
			internal BoolPredicate GetConvolvePreserveAlpha(ConvolveMatrixElement element)
			{
				return element.PreserveAlpha;
			}
			/// <summary>
			/// Reads XCoordinate, and GetConvolveY reads YCoordinate. The registered names come
			/// from StringDecoder2 ids, not from these member names, so renaming the members
			/// changes only these getters.
			/// </summary>
			internal LengthBinder GetConvolveX(ConvolveMatrixElement element)
			{
				return element.XCoordinate;
			}
			internal void RegisterConvolveY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<ConvolveMatrixElement, LengthBinder>(ConvolveYSelector ??= Cache.GetConvolveY);
			}
			internal LengthBinder GetConvolveY(ConvolveMatrixElement element)
			{
				return element.YCoordinate;
			}
			/// <summary>
			/// Width and Height use inline delegates cached in ConvolveWidthSelector and
			/// ConvolveHeightSelector. Like every length property in this file, they register as
			/// LengthBinder with PropertyKey7.
			/// </summary>
			internal void RegisterConvolveWidth(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<ConvolveMatrixElement, LengthBinder>(ConvolveWidthSelector ??= delegate(ConvolveMatrixElement element)
				{
					return element.Width;
				});
			}
			internal void RegisterConvolveHeight(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<ConvolveMatrixElement, LengthBinder>(ConvolveHeightSelector ??= delegate(ConvolveMatrixElement element)
				{
					return element.Height;
				});
			}
			internal void RegisterConvolveResult(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<ConvolveMatrixElement, SvgAnimatedString>(ConvolveResultSelector ??= Cache.GetConvolveResult);
			}
			internal SvgAnimatedString GetConvolveResult(ConvolveMatrixElement element)
			{
				return element.Result;
			}
			/// <summary>
			/// Lighting registrations are typed to DiffuseLightingElement. In1 uses the same name
			/// id and key as the In1 properties of the composite and convolve elements.
			/// </summary>
			internal void RegisterLightingIn1(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<DiffuseLightingElement, SvgAnimatedString>(LightingInput1Selector ??= Cache.GetLightingIn1);
			}
			internal SvgAnimatedString GetLightingIn1(DiffuseLightingElement element)
			{
				return element.In1;
			}
			internal AnimatedNumber GetLightingSurfaceScale(DiffuseLightingElement element)
			{
				return element.SurfaceScale;
			}
			/// <summary>
			/// DiffuseConstant follows the AnimatedNumber pattern: PropertyKey9, with
			/// GetLightingDiffuseConstant cached in LightingDiffuseConstantSelector on the first
			/// call.
			/// </summary>
			internal void RegisterLightingDiffuseConstant(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580388951)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<DiffuseLightingElement, AnimatedNumber>(LightingDiffuseConstantSelector ??= Cache.GetLightingDiffuseConstant);
			}
			internal AnimatedNumber GetLightingDiffuseConstant(DiffuseLightingElement element)
			{
				return element.DiffuseConstant;
			}
			internal AnimatedNumber GetLightingKernelUnitLengthX(DiffuseLightingElement element)
			{
				return element.KernelUnitLengthX;
			}
			internal void RegisterLightingKernelUnitLengthY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580389270)).WithValueDatum(PropertyKeys.PropertyKey9).WithGetter<DiffuseLightingElement, AnimatedNumber>(LightingKernelUnitLengthYSelector ??= Cache.GetLightingKernelUnitLengthY);
			}
			internal AnimatedNumber GetLightingKernelUnitLengthY(DiffuseLightingElement element)
			{
				return element.KernelUnitLengthY;
			}
			/// <summary>
			/// The lighting X and Y are inline delegates stored in LightingXSelector and
			/// LightingYSelector. They read the members X and Y directly, as the composite ones do.
			/// </summary>
			internal void RegisterLightingX(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<DiffuseLightingElement, LengthBinder>(LightingXSelector ??= delegate(DiffuseLightingElement element)
				{
					return element.X;
				});
			}
			internal void RegisterLightingY(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<DiffuseLightingElement, LengthBinder>(LightingYSelector ??= delegate(DiffuseLightingElement element)
				{
					return element.Y;
				});
			}
			internal void RegisterLightingWidth(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.PropertyKey7).WithGetter<DiffuseLightingElement, LengthBinder>(LightingWidthSelector ??= Cache.GetLightingWidth);
			}
			internal LengthBinder GetLightingWidth(DiffuseLightingElement element)
			{
				return element.Width;
			}
			internal LengthBinder GetLightingHeight(DiffuseLightingElement element)
			{
				return element.Height;
			}
			/// <summary>
			/// Like the other result registrations, this one keys the SvgAnimatedString with
			/// PropertyKey14 and caches GetLightingResult in LightingResultSelector.
			/// </summary>
			internal void RegisterLightingResult(PropertyDefinition.Builder2 builder)
			{
				builder.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(PropertyKeys.PropertyKey14).WithGetter<DiffuseLightingElement, SvgAnimatedString>(LightingResultSelector ??= Cache.GetLightingResult);
			}
			internal SvgAnimatedString GetLightingResult(DiffuseLightingElement element)
			{
				return element.Result;
			}
		}
	}
