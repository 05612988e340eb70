/*
 * Parses a position property into a list of values, then rewrites keyword pairs into percentages
 * ordered horizontal first and vertical second. ComputeValue collects one item per measurement in
 * a chain. ResolveValue pads a single item with center, puts the pair in axis order and maps the
 * keywords through ResolveHorizontal and ResolveVertical. Non-primitive values pass through
 * unchanged.
 */
using System.Collections.Generic;

internal sealed class TwoValueShorthandProperty : ResolverBase4
{
	/// <summary>
	/// Shared by all instances and filled once by the static constructor with the five position
	/// keywords.
	/// </summary>
	private static readonly Registry2<CssValue3> Keywords;

	static TwoValueShorthandProperty()
	{
		Keywords = new Registry2<CssValue3>();
		Keywords.Register(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Left);
		Keywords.Register(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.Center);
		Keywords.Register(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Right);
		Keywords.Register(StringDecoder2.GetString(1580697898), ValueCatalog.Palette.Top);
		Keywords.Register(StringDecoder2.GetString(1580719880), ValueCatalog.Palette.Bottom);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580381293);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.PositionPair;
	}

	public override bool IsInherited()
	{
		return false;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return Keywords;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		// Adds one computed item per measurement and follows Floor() until it returns null, so the
		// do-while always yields at least one item.
		CssValueList list = new CssValueList();
		do
		{
			list.AddItem(base.ComputeValue(measurement, engine));
			measurement = measurement.Floor();
		} while (measurement != null);
		return list;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		// Expects value to be a CssValueList; the items are copied into a new list, which is
		// edited and returned as a new CssValueList.
		List<CssValue3> values = new List<CssValue3>((CssValueList)value);
		// A lone keyword is paired with center, so top becomes top center and resolves to 50% 0%.
		if (values.Count == 1)
		{
			values.Add(ValueCatalog.Palette.Center);
		}
		// If either item is not a primitive, no reordering is tried; each position is resolved for
		// its own axis, and non-primitive items pass through.
		if (!HasPrimitiveType(values[0]) || !HasPrimitiveType(values[1]))
		{
			values[0] = ResolveHorizontal(values[0]);
			values[1] = ResolveVertical(values[1]);
		}
		else if (values[0] == ValueCatalog.Palette.Top && values[1] == ValueCatalog.Palette.Left
			|| values[0] == ValueCatalog.Palette.Left && values[1] == ValueCatalog.Palette.Top)
		{
			// The pairs top/left, top/center and top/right are fixed here in either order, before
			// the general rules below.
			values[0] = ValueCatalog.Palette.ZeroPercent;
			values[1] = ValueCatalog.Palette.ZeroPercent;
		}
		else if (values[0] == ValueCatalog.Palette.Top && values[1] == ValueCatalog.Palette.Center
			|| values[0] == ValueCatalog.Palette.Center && values[1] == ValueCatalog.Palette.Top)
		{
			values[0] = ValueCatalog.Palette.FiftyPercent;
			values[1] = ValueCatalog.Palette.ZeroPercent;
		}
		else if (values[0] == ValueCatalog.Palette.Top && values[1] == ValueCatalog.Palette.Right
			|| values[0] == ValueCatalog.Palette.Right && values[1] == ValueCatalog.Palette.Top)
		{
			values[0] = ValueCatalog.Palette.HundredPercent;
			values[1] = ValueCatalog.Palette.ZeroPercent;
		}
		else if (values[0] == ValueCatalog.Palette.Left || values[0] == ValueCatalog.Palette.Right
			|| values[1] == ValueCatalog.Palette.Top || values[1] == ValueCatalog.Palette.Bottom)
		{
			// The first item is already horizontal or the second already vertical, so the order is
			// kept; for example center bottom gives 50% 100%.
			values[0] = ResolveHorizontal(values[0]);
			values[1] = ResolveVertical(values[1]);
		}
		else if (values[0] == ValueCatalog.Palette.Top || values[0] == ValueCatalog.Palette.Bottom
			|| values[1] == ValueCatalog.Palette.Left || values[1] == ValueCatalog.Palette.Right)
		{
			// The pair is written vertical first, so the items swap axes; for example bottom right
			// gives 100% from right and 100% from bottom.
			CssValue3 horizontal = ResolveHorizontal(values[1]);
			CssValue3 vertical = ResolveVertical(values[0]);
			values[0] = horizontal;
			values[1] = vertical;
		}
		else
		{
			// Remaining cases, such as center center, give 50% 50%.
			values[0] = ResolveHorizontal(values[0]);
			values[1] = ResolveVertical(values[1]);
		}
		return new CssValueList(values);
	}

	public override CssValue3 GetInitialValue()
	{
		// The initial value is 50% 50%, the same result that center center resolves to.
		CssValueList list = new CssValueList();
		list.AddItem(ValueCatalog.Palette.FiftyPercent);
		list.AddItem(ValueCatalog.Palette.FiftyPercent);
		return list;
	}

	private CssValue3 ResolveHorizontal(CssValue3 value)
	{
		if (!HasPrimitiveType(value))
		{
			return value;
		}
		if (value == ValueCatalog.Palette.Left)
		{
			return ValueCatalog.Palette.ZeroPercent;
		}
		if (value == ValueCatalog.Palette.Center)
		{
			return ValueCatalog.Palette.FiftyPercent;
		}
		if (value == ValueCatalog.Palette.Right)
		{
			return ValueCatalog.Palette.HundredPercent;
		}
		// A primitive of the wrong axis, such as top on the horizontal axis, is reported through
		// CharUtils.InvalidName with its CSS text.
		throw CharUtils.InvalidName(value.CSSText);
	}

	private CssValue3 ResolveVertical(CssValue3 value)
	{
		if (!HasPrimitiveType(value))
		{
			return value;
		}
		if (value == ValueCatalog.Palette.Top)
		{
			return ValueCatalog.Palette.ZeroPercent;
		}
		if (value == ValueCatalog.Palette.Center)
		{
			return ValueCatalog.Palette.FiftyPercent;
		}
		if (value == ValueCatalog.Palette.Bottom)
		{
			return ValueCatalog.Palette.HundredPercent;
		}
		// Likewise, left or right on the vertical axis throws here.
		throw CharUtils.InvalidName(value.CSSText);
	}
}
