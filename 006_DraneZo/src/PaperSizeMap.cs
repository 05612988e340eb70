/*
 * Turns a page-size CSS value into a width/height pair. Auto gives null. When the first item has
 * primitive type 23, the items are matched against the orientation keywords and the size table.
 * Otherwise one or two lengths are converted by primitive type. The table stores each size short
 * side first, so each entry is the portrait pair.
 */
using System;
using System.Collections.Generic;

internal static class PaperSizeMap
{
	private static readonly Dictionary<CssValue3, Tuple<Amount, Amount>> sizes;

	static PaperSizeMap()
	{
		// GetPageSize reads this dictionary with the indexer, so an item that is neither an
		// orientation keyword nor a key here throws KeyNotFoundException.
		sizes = new Dictionary<CssValue3, Tuple<Amount, Amount>>
		{
			{
				ValueCatalog.Palette.A5,
				new Tuple<Amount, Amount>(Measurement.CreateHzmSecond(148.0), Measurement.CreateHzmSecond(210.0))
			},
			{
				ValueCatalog.Palette.A4,
				new Tuple<Amount, Amount>(Measurement.CreateHzmSecond(210.0), Measurement.CreateHzmSecond(297.0))
			},
			{
				ValueCatalog.Palette.A3,
				new Tuple<Amount, Amount>(Measurement.CreateHzmSecond(297.0), Measurement.CreateHzmSecond(420.0))
			},
			{
				ValueCatalog.Palette.B5,
				new Tuple<Amount, Amount>(Measurement.CreateHzmSecond(176.0), Measurement.CreateHzmSecond(250.0))
			},
			{
				ValueCatalog.Palette.B4,
				new Tuple<Amount, Amount>(Measurement.CreateHzmSecond(250.0), Measurement.CreateHzmSecond(353.0))
			},
			{
				ValueCatalog.Palette.Letter,
				new Tuple<Amount, Amount>(Measurement.CreateHzmFourth(8.5), Measurement.CreateHzmFourth(11.0))
			},
			{
				ValueCatalog.Palette.Legal,
				new Tuple<Amount, Amount>(Measurement.CreateHzmFourth(8.5), Measurement.CreateHzmFourth(14.0))
			},
			{
				ValueCatalog.Palette.Ledger,
				new Tuple<Amount, Amount>(Measurement.CreateHzmFourth(11.0), Measurement.CreateHzmFourth(17.0))
			}
		};
	}

	public static LineSegment2 GetPageSize(CssValue3 value)
	{
		if (value == ValueCatalog.Palette.Auto)
		{
			return null;
		}
		// Any value other than Auto must be a CssValueList, or this cast throws
		// InvalidCastException.
		CssValueList list = (CssValueList)(object)value;
		if (((CssPrimitiveValue)(object)list[0]).PrimitiveType == 23)
		{
			bool portrait = true;
			Tuple<Amount, Amount> size = null;
			// Items are read in order and later ones win; e.g. A5 then landscape turns the stored
			// 148 by 210 into 210 by 148.
			foreach (CssValue3 item in list)
			{
				if (item == ValueCatalog.Palette.Landscape)
				{
					portrait = false;
				}
				else if (item == ValueCatalog.Palette.Portrait)
				{
					portrait = true;
				}
				else
				{
					size = sizes[item];
				}
			}
			// With only orientation keywords the size falls back to A4.
			if (size == null)
			{
				size = sizes[ValueCatalog.Palette.A4];
			}
			if (portrait)
			{
				return new LineSegment2(size.Item1, size.Item2);
			}
			return new LineSegment2(size.Item2, size.Item1);
		}
		Amount width = ConvertLength((CssPrimitiveValue)(object)list[0]);
		if (width == null)
		{
			return null;
		}
		// One length alone gives a square page; otherwise the second item is the height.
		Amount height = list.Length > 1 ? ConvertLength((CssPrimitiveValue)(object)list[1]) : width;
		if (height == null)
		{
			return null;
		}
		return new LineSegment2(width, height);
	}

	private static Amount ConvertLength(CssPrimitiveValue value)
	{
		// Primitive type 2 yields null, which makes GetPageSize return null.
		if (value.PrimitiveType != 2)
		{
			return ConvertByUnit(value);
		}
		return null;
	}

	private static Amount ConvertByUnit(CssPrimitiveValue value)
	{
		// The number is read in the value's own primitive type and then wrapped by the factory for
		// that type; unlisted types fall back to the same factory as type 5.
		float number = value.GetFloatValue(value.PrimitiveType);
		switch (value.PrimitiveType)
		{
		case 5:
			return Measurement.CreateHzmSeventh(number);
		case 9:
			return Measurement.CreateHzmSixth(number);
		case 6:
			return Measurement.CreateHzmFirst(number);
		case 7:
			return Measurement.CreateHzmSecond(number);
		case 8:
			return Measurement.CreateHzmFourth(number);
		default:
			return Measurement.CreateHzmSeventh(number);
		}
	}
}
