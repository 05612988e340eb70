/*
 * Turns computed CSS property values into typed rendering values. The static constructor registers
 * one reader instance per property name in NamedRegistry4. The static ResolveValue<T> and
 * ResolveValueIn<T> look up the reader for a name, call its abstract resolver and cast the result
 * to T. Concrete readers build on the protected helpers, which mostly read the property from
 * canvas.FindHitTarget() and map keywords, value lists, lengths, colors and local links to enums,
 * floats, quantities or elements. They fall back to a fixed default or null when the value does
 * not match.
 */
using System.Collections.Generic;
using System.Drawing;

internal abstract partial class StyleValueReader
{
	/// <summary>
	/// Runs once, before the static lookup methods first touch the registry. Each call creates its
	/// own instance, so names that share a reader class do not share an object.
	/// </summary>
	static StyleValueReader()
	{
		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580674877), new ResultBuilder3());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580455509), new PageElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580706934), new ItemFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580724628), new NodeFactory8());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580725828), new NodeFactory8());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580726158), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580719855), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580719866), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580377695), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580630770), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580378945), new QuantityFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580378968), new PathPartProvider());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580717644), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580376814), new LvuResultFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580376305), new LvuResultFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580377686), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379130), new ItemBuilder2());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379008), new TextWidthMeasurer());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379119), new NamedRhpLoader());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379079), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580724309), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580724296), new NamedElementFactory());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580378942), new FloatArrayParser());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580724613), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580726235), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580376797), new TextWidthMeasurer());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379048), new TextWidthMeasurer());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580378549), new TextWidthMeasurer());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580376289), new PropertyValueReader());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580378434), new KeywordValueReader());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379827), new KeywordValueReader());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379808), new KeywordValueReader());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580725924), new ElementFactory12());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580378323), new PageSizeLookup());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580379395), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580726219), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580657408), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580724648), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580671911), new NamedItemLoader());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580691507), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580657631), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580381677), new ObjectValueResolver());

		NamedRegistry4<StyleValueReader>.Register(StringDecoder2.GetString(1580487587), new ElementFactory5());
	}

	public abstract object ResolveValue(Canvas canvas, string name);

	public abstract object ResolveValueIn(IResourceSession session, Canvas canvas, string name);

	/// <summary>
	/// Casts the property to a value list, so a single non-list value throws InvalidCastException;
	/// an empty list gives an empty array, and each entry keeps its CSS text unchanged.
	/// </summary>
	protected string[] GetSelectorTexts(Canvas canvas, string name)
	{
		CssValueList list = (CssValueList)canvas.FindHitTarget().GetPropertyCssValue(name);
		string[] array = new string[list.Length];
		for (int i = 0; i < list.Length; i++)
		{
			array[i] = list[i].CSSText;
		}

		return array;
	}

	/// <summary>
	/// Same as ResolveLayoutScaled with a scale factor of 1.
	/// </summary>
	protected IPaint ResolveLayout(IResourceSession session, Canvas style, string name)
	{
		return ResolveLayoutScaled(session, style, name, 1f);
	}

	/// <summary>
	/// Returns a filter node only when the property is a primitive value of type 1 with primitive
	/// type 22 whose string, resolved as a local link in the owner document, names an element with
	/// context name ActionKey145; every other case returns null.
	/// </summary>
	protected FilterNode ResolveImage(Canvas canvas, string name)
	{
		CssValue3 currentPropertyValue = canvas.FindHitTarget().GetPropertyCssValue(name);
		ushort cssValueType = currentPropertyValue.CSSValueType;
		if (cssValueType != 1)
		{
			return null;
		}

		CssPrimitiveValue primitive = (CssPrimitiveValue)currentPropertyValue;
		ushort primitiveType = primitive.PrimitiveType;
		if (primitiveType != 22)
		{
			return null;
		}

		SvgElement target = LinkResolver.ResolveLocalLink(canvas.GetOwnerDocument(), primitive.GetStringValue());
		if (target == null || !Config2.ActionKeys.ActionKey145.Equals(Accessors.GetContextValue(target).Name))
		{
			return null;
		}

		using ResourceScope3 scope = ResourceScope3.Create(null, canvas.GetOwnerDocument());
		// The using scope is disposed when the method returns, so it is alive only for the Run
		// call below.
		QueryExecutor executor = new QueryExecutor(scope);
		return executor.Run(target, canvas);
	}

	/// <summary>
	/// Value type 1 is resolved directly. Type 2 is read as a list where the first entry is tried
	/// and the second is used only when the first gives null. Any other type gives null.
	/// </summary>
	protected IPaint ResolveLayoutScaled(IResourceSession session, Canvas style, string name, float scale)
	{
		CssValue3 currentPropertyValue = style.FindHitTarget().GetPropertyCssValue(name);
		ushort cssValueType = currentPropertyValue.CSSValueType;
		if (cssValueType == 1)
		{
			return ResolveLayoutScaled(session, style, (CssPrimitiveValue)currentPropertyValue, scale);
		}

		if (cssValueType != 2)
		{
			return null;
		}

		CssValueList list = (CssValueList)currentPropertyValue;
		IPaint paint = ResolveLayoutScaled(session, style, (CssPrimitiveValue)list[0], scale);
		if (paint == null)
		{
			return ResolveLayoutScaled(session, style, (CssPrimitiveValue)list[1], scale);
		}

		return paint;
	}

	/// <summary>
	/// Returns zero when both this property and the one named by parser.GetTypeName() are auto;
	/// parser.ReadValue is used only when this property alone is auto.
	/// </summary>
	protected Quantity2 ResolveLength(Canvas canvas, string name, ObjectValueParser parser)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(name);
		CssValue3 otherValue = canvas.FindHitTarget().GetPropertyCssValue(parser.GetTypeName());
		if (value == ValueCatalog.Palette.Auto && otherValue == ValueCatalog.Palette.Auto)
		{
			return Measurement.CreateHzmSixth(0.0);
		}

		Quantity2 quantity = ((value != ValueCatalog.Palette.Auto) ? CssValueConverter.ConvertValue(value, canvas, name) : parser.ReadValue(canvas));
		// For elements with context name ActionKey189 the length is capped at half the reference
		// length, compared in Option14 units: with a reference of 100, a value of 70 gives 50,
		// while 40 is returned as is.
		if (Accessors.GetContextValue(canvas.GetElement()).Name.Equals(Config2.ActionKeys.ActionKey189) && quantity.ConvertTo(TagKind.Option14) > parser.GetReferenceLength(canvas).ConvertTo(TagKind.Option14) / 2.0)
		{
			return Measurement.CreateHzmSixth(parser.GetReferenceLength(canvas).ConvertTo(TagKind.Option14) / 2.0);
		}

		return quantity;
	}

	/// <summary>
	/// None gives null; any other value is cast to a list, and each entry is converted in the
	/// context of this property and stored as a float in Option14 units, so an empty list gives an
	/// empty array.
	/// </summary>
	protected float[] GetFloatList(Canvas canvas, string name)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(name);
		if (value == ValueCatalog.Palette.None)
		{
			return null;
		}

		List<float> list = new List<float>();
		foreach (CssValue3 item in (CssValueList)value)
		{
			list.Add((float)CssValueConverter.ConvertValue(item, canvas, name).ConvertTo(TagKind.Option14));
		}

		return list.ToArray();
	}

	protected float[] GetFloatListDoubled(Canvas canvas, string name)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(name);
		if (value == ValueCatalog.Palette.None)
		{
			return null;
		}

		List<float> list = new List<float>();
		foreach (CssValue3 item in (CssValueList)value)
		{
			list.Add((float)CssValueConverter.ConvertValue(item, canvas, name).ConvertTo(TagKind.Option14));
		}

		// An odd count is repeated once to make it even: {5, 3, 2} becomes {5, 3, 2, 5, 3, 2};
		// even counts, including zero, pass through unchanged.
		if (list.Count % 2 != 0)
		{
			list.AddRange(list);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Only the EvenOdd keyword selects EvenOdd; every other value maps to NonZero.
	/// </summary>
	protected FillRule3 ParseBoolKeyword(Canvas canvas, string name)
	{
		if (canvas.FindHitTarget().GetPropertyCssValue(name) != ValueCatalog.Palette.EvenOdd)
		{
			return FillRule3.NonZero;
		}

		return FillRule3.EvenOdd;
	}

	protected float GetFloatValue(Canvas canvas, string name)
	{
		return ((CssPrimitiveValue)canvas.FindHitTarget().GetPropertyCssValue(name)).GetFloatValue(1);
	}

	/// <summary>
	/// Butt and Flat both map to Butt, and any keyword not listed also falls back to Butt.
	/// </summary>
	protected BorderStyle4 GetPositionKind(Canvas canvas, string name)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(name);
		if (value == ValueCatalog.Palette.Butt || value == ValueCatalog.Palette.Flat)
		{
			return BorderStyle4.Butt;
		}

		if (value == ValueCatalog.Palette.Round)
		{
			return BorderStyle4.Round;
		}

		if (value == ValueCatalog.Palette.Square)
		{
			return BorderStyle4.Square;
		}

		return BorderStyle4.Butt;
	}

	/// <summary>
	/// Keywords other than Round and Bevel fall back to Miter, the same as Miter itself.
	/// </summary>
	protected Alignment5 GetBorderStyle(Canvas canvas, string name)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(name);
		if (value == ValueCatalog.Palette.Miter)
		{
			return Alignment5.Miter;
		}

		if (value == ValueCatalog.Palette.Round)
		{
			return Alignment5.Round;
		}

		if (value == ValueCatalog.Palette.Bevel)
		{
			return Alignment5.Bevel;
		}

		return Alignment5.Miter;
	}

	/// <summary>
	/// Collects the recognised keywords of the list into one bit set, e.g. underline and blink give
	/// Underline | Blink. None entries and unknown keywords add nothing, so a list holding only
	/// None yields the default value with no bits set.
	/// </summary>
	protected DecorationFlags GetDecorationFlags(Canvas canvas, string name)
	{
		DecorationFlags flags = default(DecorationFlags);
		CssValueList list = (CssValueList)canvas.FindHitTarget().GetPropertyCssValue(name);
		foreach (CssValue3 item in list)
		{
			if (item == ValueCatalog.Palette.None)
			{
				continue;
			}

			if (item == ValueCatalog.Palette.Underline)
			{
				flags |= DecorationFlags.Underline;
			}
			else if (item == ValueCatalog.Palette.Overline)
			{
				flags |= DecorationFlags.Overline;
			}
			else if (item == ValueCatalog.Palette.LineThrough)
			{
				flags |= DecorationFlags.LineThrough;
			}
			else if (item == ValueCatalog.Palette.Blink)
			{
				flags |= DecorationFlags.Blink;
			}
		}

		return flags;
	}

	/// <summary>
	/// Casts the property to a primitive value and converts its RGB color to a System.Drawing.Color
	/// through GetColorValue.
	/// </summary>
	protected Color GetColor(Canvas canvas, string name)
	{
		return GetColorValue((CssPrimitiveValue)canvas.FindHitTarget().GetPropertyCssValue(name));
	}

	protected Color GetColorValue(CssPrimitiveValue value)
	{
		return value.GetRGBColorValue().ToColor();
	}

	/// <summary>
	/// Unlike most helpers here, reads the style resolved for the element through the canvas window
	/// rather than FindHitTarget.
	/// </summary>
	protected Quantity2 ResolveBoxLength(Canvas canvas, string name)
	{
		CssValue3 value = canvas.GetWindow().Resolve(canvas.GetElement()).GetPropertyCssValue(name);
		// Auto becomes the length of the Medium keyword for elements with context name
		// ActionKey119, and zero for all others.
		if (value == ValueCatalog.Palette.Auto)
		{
			if (Config2.ActionKeys.ActionKey119.Equals(Accessors.GetContextValue(canvas.GetElement()).Name))
			{
				return CssValueConverter.ConvertValue(ValueCatalog.Palette.Medium, canvas, name);
			}
			return Measurement.CreateHzmSixth(0.0);
		}
		return CssValueConverter.ConvertValue(value, canvas, name);
	}

	/// <summary>
	/// MinContent, MaxContent and FitContent resolve to zero; every other value is converted
	/// normally.
	/// </summary>
	protected Quantity2 ResolveAutoLength(Canvas canvas, string name)
	{
		CssValue3 value = canvas.GetWindow().Resolve(canvas.GetElement()).GetPropertyCssValue(name);
		if (value == ValueCatalog.Palette.MinContent || value == ValueCatalog.Palette.MaxContent || value == ValueCatalog.Palette.FitContent)
		{
			return Measurement.CreateHzmSixth(0.0);
		}
		return CssValueConverter.ConvertValue(value, canvas, name);
	}

	protected Quantity2 ResolveLengthOf(Canvas canvas, string name)
	{
		return CssValueConverter.ConvertValue(canvas.GetWindow().Resolve(canvas.GetElement()).GetPropertyCssValue(name), canvas, name);
	}

	protected CssValue3 GetValueType(Canvas canvas, string name)
	{
		return canvas.FindHitTarget().GetPropertyCssValue(name);
	}

	/// <summary>
	/// Combines the two properties named below: if either is Visible or Inherit the result is
	/// Visible, otherwise Hidden, e.g. Hidden with Inherit gives Visible.
	/// </summary>
	protected CssValue3 GetOverflowKeyword(Canvas canvas)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(StringDecoder2.GetString(1580725898));
		CssValue3 value2 = canvas.FindHitTarget().GetPropertyCssValue(StringDecoder2.GetString(1580725909));
		if (value == ValueCatalog.Palette.Visible || value2 == ValueCatalog.Palette.Visible || value == ValueCatalog.Palette.Inherit || value2 == ValueCatalog.Palette.Inherit)
		{
			return ValueCatalog.Palette.Visible;
		}
		return ValueCatalog.Palette.Hidden;
	}

	/// <summary>
	/// Uses the same link checks as ResolveImage but requires context name ActionKey180 and returns
	/// the element itself; the as-cast gives null when the matched element is not an
	/// SvgMarkerElement.
	/// </summary>
	protected SvgMarkerElement GetImageObject(Canvas canvas, string name)
	{
		CssValue3 value = canvas.FindHitTarget().GetPropertyCssValue(name);
		if (value.CSSValueType == 1)
		{
			CssPrimitiveValue primitive = (CssPrimitiveValue)value;
			ushort primitiveType = primitive.PrimitiveType;
			if (primitiveType != 22)
			{
				return null;
			}

			SvgElement target = LinkResolver.ResolveLocalLink(canvas.GetOwnerDocument(), primitive.GetStringValue());
			if (target == null || !Config2.ActionKeys.ActionKey180.Equals(Accessors.GetContextValue(target).Name))
			{
				return null;
			}

			return target as SvgMarkerElement;
		}

		return null;
	}

	protected CssValueList GetValueList(Canvas canvas, string name)
	{
		return (CssValueList)canvas.FindHitTarget().GetPropertyCssValue(name);
	}

	/// <summary>
	/// Dispatches on the property name to the registered reader and casts its result to T, so
	/// asking for the wrong T throws InvalidCastException.
	/// </summary>
	public static T ResolveValue<T>(Canvas canvas, string name)
	{
		return (T)NamedRegistry4<StyleValueReader>.Get(name).ResolveValue(canvas, name);
	}

	/// <summary>
	/// Same dispatch as ResolveValue&lt;T&gt;, passing the resource session through to the reader.
	/// </summary>
	public static T ResolveValueIn<T>(IResourceSession session, Canvas canvas, string name)
	{
		return (T)NamedRegistry4<StyleValueReader>.Get(name).ResolveValueIn(session, canvas, name);
	}
}
