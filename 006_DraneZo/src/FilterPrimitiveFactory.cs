/*
 * Builds a filter object from one SVG filter-primitive element. CreatePrimitive compares the
 * element's tag name against a sequence of keys and casts the element to the matching type. It
 * then passes the element's animated attribute values, plus any values taken from the computed
 * style, to the corresponding constructor. The private helpers turn child elements and enumerated
 * attributes into the extra objects some constructors need: light sources, merge inputs, transfer
 * functions, kernel matrices, edge samplers, and composite or blend operators. Every primitive
 * also receives a flag saying whether the computed style selects linear RGB.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class FilterPrimitiveFactory
{
	/// <summary>
	/// Compares the computed value of one style property against the linear-RGB palette value. The
	/// result becomes the final constructor argument of every primitive.
	/// </summary>
	private static bool IsLinearRgb(ICssStyleDeclaration style)
	{
		return style.GetPropertyCssValue(StringDecoder2.GetString(1580376193)).Equals(ValueCatalog.Palette.LinearRgb);
	}

	/// <summary>
	/// Reads the lighting color from the computed style, then returns the first light source the
	/// factory builds from the element's children, in document order. Returns null if no child
	/// yields one. Children that are not SvgElement are passed to the factory as null.
	/// </summary>
	private static NormalizedColor CreateLightSource(SvgElement element, ICssStyleDeclaration style, ushort primitiveUnits, RectangleF bounds)
	{
		Color lightingColor = ((CssPrimitiveValue)style.GetPropertyCssValue(StringDecoder2.GetString(1580379775))).GetRGBColorValue().ToColor();
		foreach (Node4 child in Node4.NodeAccess.GetChildNodeList(element))
		{
			NormalizedColor lightSource = LightSourceFactory.Create(child as SvgElement, lightingColor, primitiveUnits, bounds);
			if (lightSource != null)
			{
				return lightSource;
			}
		}
		return null;
	}

	public static ColorSpace6 CreatePrimitive(SvgFilterElement filter, SvgElement element, RenderContext context, Canvas canvas)
	{
		// A null element and an unrecognized tag name both yield null rather than an exception.
		if (element == null)
		{
			return null;
		}
		ICssStyleDeclaration style = canvas.GetWindow().GetComputedStyle((Element6)element);
		bool value = IsLinearRgb(style);
		// Each cast below relies on the tag-name key matching the element's type; a mismatch would
		// throw InvalidCastException.
		NullableText tagName = Accessors.GetContextValue((Element6)element).TagName;
		if (Config2.ActionKeys.ActionKey164.Equals(tagName))
		{
			FeGaussianBlurElement blur = (FeGaussianBlurElement)element;
			return new GaussianBlurFilter(blur.In1.AnimVal, blur.Result.AnimVal, blur.StdDeviationX.AnimVal, blur.StdDeviationY.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey151.Equals(tagName))
		{
			FilterEffect colorMatrix = (FilterEffect)element;
			// The matrix is built by CreateColorMatrix from the element and its Type value.
			return new ColorMatrixFilter(colorMatrix.In1.AnimVal, colorMatrix.Result.AnimVal, CreateColorMatrix(colorMatrix, colorMatrix.Type.AnimVal), value);
		}
		if (Config2.ActionKeys.ActionKey153.Equals(tagName))
		{
			SVGFECompositeElement composite = (SVGFECompositeElement)element;
			return new CompositeFilter(composite.In1.AnimVal, composite.In2.AnimVal, composite.Result.AnimVal, GetCompositeOperator(composite), value);
		}
		if (Config2.ActionKeys.ActionKey169.Equals(tagName))
		{
			SvgFeOffsetElement offset = (SvgFeOffsetElement)element;
			return new ImageFill(offset.In1.AnimVal, offset.Result.AnimVal, offset.Dx.AnimVal, offset.Dy.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey166.Equals(tagName))
		{
			BindingSet merge = (BindingSet)element;
			// Merge has no single input; its inputs come from its child merge nodes.
			return new ChainedFilter2(merge.Result.AnimVal, GetMergeInputs(merge), value);
		}
		if (Config2.ActionKeys.ActionKey152.Equals(tagName))
		{
			ComponentTransferElement transfer = (ComponentTransferElement)element;
			GetTransferFunctions(transfer, out var red, out var green, out var blue, out var alpha);
			return new ColorCurveFilter(transfer.In1.AnimVal, transfer.Result.AnimVal, red, green, blue, alpha, value);
		}
		if (Config2.ActionKeys.ActionKey174.Equals(tagName))
		{
			FeTurbulenceElement turbulence = (FeTurbulenceElement)element;
			// A Type of 1 and a StitchTiles of 1 become true, and any other value gives false. The
			// octave count and seed are truncated to int.
			return new TurbulenceFilter(turbulence.Result.AnimVal, turbulence.BaseFrequencyX.AnimVal, turbulence.BaseFrequencyY.AnimVal, (int)turbulence.NumOctaves.AnimVal, turbulence.Type.AnimVal == 1, turbulence.StitchTiles.AnimVal == 1, (int)turbulence.Seed.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey173.Equals(tagName))
		{
			FeTileElement tile = (FeTileElement)element;
			return new TilePatternBrush(tile.In1.AnimVal, tile.Result.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey168.Equals(tagName))
		{
			SvgFeMorphologyElement morphology = (SvgFeMorphologyElement)element;
			// Both radii are truncated to int, and an Operator value of 2 sets the boolean flag.
			return new MorphologyFilter(morphology.In1.AnimVal, morphology.Result.AnimVal, (int)morphology.RadiusX.AnimVal, (int)morphology.RadiusY.AnimVal, morphology.Operator.AnimVal == 2, value);
		}
		if (Config2.ActionKeys.ActionKey156.Equals(tagName))
		{
			DisplacementMapElement displacement = (DisplacementMapElement)element;
			// Channel selectors become 0-based indexes, and the scale is truncated to int.
			return new DisplacementFilter(displacement.In1.AnimVal, displacement.In2.AnimVal, displacement.Result.AnimVal, GetChannelIndex(displacement.XChannelSelector.AnimVal), GetChannelIndex(displacement.YChannelSelector.AnimVal), (int)displacement.Scale.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey150.Equals(tagName))
		{
			BlendFilterElement blend = (BlendFilterElement)element;
			return new BlendFilter(blend.FirstInput.AnimVal, blend.SecondInput.AnimVal, blend.Result.AnimVal, GetBlendMode(blend), value);
		}
		if (Config2.ActionKeys.ActionKey158.Equals(tagName))
		{
			DropShadowFilterElement shadow = (DropShadowFilterElement)element;
			// The shadow color and opacity come from two computed style properties rather than
			// attributes; the opacity is read with unit code 1.
			return new TextBlockBuilder3(shadow.In1.AnimVal, shadow.Result.AnimVal, shadow.StdDeviationX.AnimVal, shadow.StdDeviationY.AnimVal, shadow.Dx.AnimVal, shadow.Dy.AnimVal, ((CssPrimitiveValue)style.GetPropertyCssValue(StringDecoder2.GetString(1580379478))).GetRGBColorValue().ToColor(), ((CssPrimitiveValue)style.GetPropertyCssValue(StringDecoder2.GetString(1580379488))).GetFloatValue(1), value);
		}
		if (Config2.ActionKeys.ActionKey159.Equals(tagName))
		{
			SvgFeFloodElement flood = (SvgFeFloodElement)element;
			return new SolidColorFill(flood.Result.AnimVal, ((CssPrimitiveValue)style.GetPropertyCssValue(StringDecoder2.GetString(1580379478))).GetRGBColorValue().ToColor(), ((CssPrimitiveValue)style.GetPropertyCssValue(StringDecoder2.GetString(1580379488))).GetFloatValue(1), value);
		}
		if (Config2.ActionKeys.ActionKey154.Equals(tagName))
		{
			ConvolveMatrixElement convolve = (ConvolveMatrixElement)element;
			// Target positions fall back to the kernel centre, and the edge mode is turned into a
			// sampler object.
			return new ConvolutionFilter(convolve.In1.AnimVal, convolve.Result.AnimVal, convolve.PreserveAlpha.AnimVal, GetKernelMatrix(convolve), (int)convolve.OrderX.AnimVal, (int)convolve.OrderY.AnimVal, GetTargetX(convolve), GetTargetY(convolve), convolve.Divisor.AnimVal, convolve.Bias.AnimVal, GetEdgeSampler(convolve), value);
		}
		if (Config2.ActionKeys.ActionKey155.Equals(tagName))
		{
			DiffuseLightingElement diffuse = (DiffuseLightingElement)element;
			// The light source is found among this element's children and may be null when none is
			// present.
			return new LightingFilter(diffuse.In1.AnimVal, diffuse.Result.AnimVal, CreateLightSource(diffuse, style, filter.PrimitiveUnits.AnimVal, canvas.GetBounds()), diffuse.DiffuseConstant.AnimVal, diffuse.SurfaceScale.AnimVal, diffuse.KernelUnitLengthX.AnimVal, diffuse.KernelUnitLengthY.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey171.Equals(tagName))
		{
			SpecularLightingFilter specular = (SpecularLightingFilter)element;
			return new LightingPass(specular.FirstInput.AnimVal, specular.Result.AnimVal, CreateLightSource(specular, style, filter.PrimitiveUnits.AnimVal, canvas.GetBounds()), specular.SpecularConstant.AnimVal, specular.SpecularExponent.AnimVal, specular.SurfaceScale.AnimVal, specular.KernelUnitLengthX.AnimVal, specular.KernelUnitLengthY.AnimVal, value);
		}
		if (Config2.ActionKeys.ActionKey165.Equals(tagName))
		{
			SvgFeImageElement image = (SvgFeImageElement)element;
			// Image primitives receive both the element's owner document and the render context's
			// document, alongside the href and aspect ratio.
			return new ImageFilter(element.OwnerDocument, image.Result.AnimVal, context.GetDocument(), image.Href.AnimVal, image.PreserveAspectRatio.AnimVal, value);
		}
		return null;
	}

	private static float[][] GetKernelMatrix(ConvolveMatrixElement element)
	{
		// Fills the kernel row by row from one flat list. With OrderX 3 and OrderY 2, entries 0-2
		// form row 0 and entries 3-5 form row 1.
		float[][] array = new float[(uint)element.OrderY.AnimVal][];
		int num = 0;
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = new float[(uint)element.OrderX.AnimVal];
			for (int j = 0; j < array[i].Length; j++)
			{
				array[i][j] = element.KernelMatrix.AnimVal[(ulong)num++].Value;
			}
		}
		return array;
	}

	private static int GetTargetX(ConvolveMatrixElement element)
	{
		// Only a target strictly between 0 and OrderX is kept. Any other value, including 0, falls
		// back to floor(OrderX/2), which is 1 for order 3 and 2 for order 4.
		if (element.TargetX.AnimVal > 0L && element.TargetX.AnimVal < element.OrderX.AnimVal)
		{
			return (int)element.TargetX.AnimVal;
		}
		return (int)Math.Floor(element.OrderX.AnimVal / 2f);
	}

	private static List<string> GetMergeInputs(BindingSet element)
	{
		List<string> list = new List<string>();
		foreach (Node4 child in Node4.NodeAccess.GetChildNodeList(element))
		{
			// Children that are not merge nodes are skipped. Inputs keep document order, and an
			// element with no merge nodes gives an empty list.
			FeMergeNodeElement mergeNode = child as FeMergeNodeElement;
			if (mergeNode == null)
			{
				continue;
			}
			list.Add(mergeNode.Input1.AnimVal);
		}
		return list;
	}

	private static void GetTransferFunctions(ComponentTransferElement element, out IScaleAdjuster red, out IScaleAdjuster green, out IScaleAdjuster blue, out IScaleAdjuster alpha)
	{
		// Each channel starts as identity, so a missing function child leaves that channel
		// unchanged.
		red = new IdentityScaler();
		green = new IdentityScaler();
		blue = new IdentityScaler();
		alpha = new IdentityScaler();
		// The child's type selects the channel. A later child of the same type replaces an earlier
		// one, and other children are ignored.
		foreach (Node4 child in Node4.NodeAccess.GetChildNodeList(element))
		{
			if (child is MergeEffect)
			{
				red = TransferFunctionFactory.CreateFunction((ComponentTransferFunctionElement)child);
			}
			else if (child is TurbulenceEffect)
			{
				green = TransferFunctionFactory.CreateFunction((ComponentTransferFunctionElement)child);
			}
			else if (child is ItemElement)
			{
				blue = TransferFunctionFactory.CreateFunction((ComponentTransferFunctionElement)child);
			}
			else if (child is ContainerElement2)
			{
				alpha = TransferFunctionFactory.CreateFunction((ComponentTransferFunctionElement)child);
			}
		}
	}

	private static int GetTargetY(ConvolveMatrixElement element)
	{
		// Same rule as GetTargetX, applied to the vertical order.
		if (element.TargetY.AnimVal > 0L && element.TargetY.AnimVal < element.OrderY.AnimVal)
		{
			return (int)element.TargetY.AnimVal;
		}
		return (int)Math.Floor(element.OrderY.AnimVal / 2f);
	}

	private static IGlyphMetrics2 GetEdgeSampler(ConvolveMatrixElement element)
	{
		// Edge modes 1, 2 and 3 map to samplers; any other value throws ArgumentException.
		switch (element.EdgeMode.AnimVal)
		{
		case 1:
			return new ColorSampler();
		case 3:
			return new PixelReader();
		case 2:
			return new WrapTileSampler();
		default:
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1579559678), element.EdgeMode.AnimVal));
		}
	}

	private static TransformBase GetCompositeOperator(SVGFECompositeElement element)
	{
		// Operator 6 is the only one that reads K1 to K4, and values outside 1-6 throw.
		return element.Operator.AnimVal switch
		{
			6 => new ColorTransform3(element.K1.AnimVal, element.K2.AnimVal, element.K3.AnimVal, element.K4.AnimVal), 
			2 => new Vector4Transform2(), 
			3 => new CmykConverter(), 
			1 => new ColorBlender3(), 
			4 => new ColorBlender2(), 
			5 => new TableContentHandler(), 
			_ => throw new ArgumentOutOfRangeException(string.Format(StringDecoder2.GetString(1579559592), element.Operator.AnimVal)), 
		};
	}

	private static TransformBase GetBlendMode(BlendFilterElement element)
	{
		// Each mode from 1 to 16 gets its own blend object; anything else throws.
		return element.Mode.AnimVal switch
		{
			1 => new ColorBlender3(), 
			2 => new CompositeBlend(), 
			3 => new ScreenBlendMode2(), 
			4 => new BlendCompositor(), 
			5 => new ScreenBlender(), 
			6 => new ColorBlender4(), 
			7 => new AlphaCompositor(), 
			8 => new ColorBlendMode(), 
			9 => new ColorBlender6(), 
			10 => new SoftLightBlender(), 
			11 => new ScreenBlendMode(), 
			12 => new AlphaBlender2(), 
			13 => new Vector3Transform(), 
			14 => new VectorCombiner(), 
			15 => new ReflectVector(), 
			16 => new VectorAdjuster(), 
			_ => throw new ArgumentOutOfRangeException(string.Format(StringDecoder2.GetString(1579559592), element.Mode.AnimVal)), 
		};
	}

	private static int GetChannelIndex(ushort channel)
	{
		// Shifts selectors 1-4 down to channel indexes 0-3, so 4 becomes 3. Any other value
		// throws.
		switch (channel)
		{
		case 4:
			return 3;
		case 3:
			return 2;
		case 2:
			return 1;
		case 1:
			return 0;
		default:
			throw new ArgumentOutOfRangeException(string.Format(StringDecoder2.GetString(1579562331), channel));
		}
	}
}
