/*
 * Abstract base that carries a shape kind and a position, together with static pairs of parsers
 * and formatters that map short text codes to ShapeType, ImageKind and CellKind2 values and back.
 * Every parser falls back to a default rather than throwing on unknown text.
 */
namespace Aspose.Cells;

internal abstract class CodeConverter
{
	/// <summary>
	/// Starts as Unknown, which is also the value ParseKind gives for "m".
	/// </summary>
	internal ShapeType kind = ShapeType.Unknown;

	internal int position;

	protected CodeConverter()
	{
	}

	internal abstract RangeKind BuildNode();

	internal static ShapeType ParseKind(string text)
	{
		// Null, empty and unrecognised codes all map to Absolute, the same value as "s".
		if (string.IsNullOrEmpty(text))
		{
			return ShapeType.Absolute;
		}
		switch (text)
		{
		case "c":
			return ShapeType.RowAbsoluteColumnRelative;
		case "k":
			return ShapeType.RowRelativeColumnAbsolute;
		case "m":
			return ShapeType.Unknown;
		case "p":
			return ShapeType.Previous;
		case "r":
			return ShapeType.Relative;
		case "s":
			return ShapeType.Absolute;
		case "v":
			return ShapeType.Value;
		default:
			return ShapeType.Absolute;
		}
	}

	internal static string FormatKind(ShapeType kind)
	{
		// Any kind without a listed case is written with the same string as Absolute.
		switch (kind)
		{
		case ShapeType.RowAbsoluteColumnRelative:
			return StringTable.xjd(-301284523);
		case ShapeType.RowRelativeColumnAbsolute:
			return StringTable.xjd(-301284531);
		case ShapeType.Unknown:
			return StringTable.xjd(-301457268);
		case ShapeType.Previous:
			return StringTable.xjd(-301225878);
		case ShapeType.Relative:
			return StringTable.xjd(-301432573);
		case ShapeType.Absolute:
			return StringTable.xjd(-301457276);
		case ShapeType.Value:
			return StringTable.xjd(-301452720);
		default:
			return StringTable.xjd(-301457276);
		}
	}

	internal static ImageKind ParseFlag(string text)
	{
		if (text == null)
		{
			return ImageKind.None;
		}
		// Dispatches on length first and then on the first character, so a full string comparison
		// only runs for two-character codes starting with 'a' or 'n'. Null, other lengths and
		// unmatched text give None.
		switch (text.Length)
		{
		case 1:
			switch (text[0])
			{
			case 'a':
				return ImageKind.AbsRef;
			case 'd':
				return ImageKind.AbsName;
			case 'u':
				return ImageKind.None;
			default:
				return ImageKind.None;
			}
		case 2:
			switch (text[0])
			{
			case 'a':
				if (text == StringTable.xjd(-301409984))
				{
					return ImageKind.AbsAttrR;
				}
				if (text == StringTable.xjd(-301284539))
				{
					return ImageKind.AbsAttrC;
				}
				break;
			case 'n':
				if (text == StringTable.xjd(-301285188))
				{
					return ImageKind.NoneRef;
				}
				if (text == StringTable.xjd(-301285205))
				{
					return ImageKind.NoneAttrC;
				}
				break;
			}
			break;
		}
		return ImageKind.None;
	}

	internal static string FormatFlag(ImageKind kind)
	{
		// None and any unlisted kind fall to the default string.
		switch (kind)
		{
		case ImageKind.AbsRef:
			return StringTable.xjd(-301288514);
		case ImageKind.AbsName:
			return StringTable.xjd(-301457252);
		case ImageKind.AbsAttrR:
			return StringTable.xjd(-301409984);
		case ImageKind.AbsAttrC:
			return StringTable.xjd(-301284539);
		case ImageKind.NoneRef:
			return StringTable.xjd(-301285188);
		case ImageKind.NoneAttrC:
			return StringTable.xjd(-301285205);
		default:
			return StringTable.xjd(-301285214);
		}
	}

	internal static CellKind2 ParseOperator(string text)
	{
		// The first comparison selects Previous; text that matches none of the strings, including
		// null, gives Value.
		if (!(text == StringTable.xjd(-301453139)))
		{
			if (text == StringTable.xjd(-301457268))
			{
				return CellKind2.Unknow;
			}
			if (text == StringTable.xjd(-301457276))
			{
				return CellKind2.Absolute;
			}
			if (text == StringTable.xjd(-301371552))
			{
				return CellKind2.Reserved;
			}
			if (text == StringTable.xjd(-301452720))
			{
				return CellKind2.Value;
			}
			if (text == StringTable.xjd(-301377936))
			{
				return CellKind2.Relative;
			}
			return CellKind2.Value;
		}
		return CellKind2.Previous;
	}

	internal static string FormatOperator(CellKind2 kind)
	{
		// Unlisted kinds are written with the same string as Value, which matches the fallback in
		// ParseOperator.
		return kind switch
		{
			CellKind2.Previous => StringTable.xjd(-301453139), 
			CellKind2.Unknow => StringTable.xjd(-301457268), 
			CellKind2.Absolute => StringTable.xjd(-301457276), 
			CellKind2.Reserved => StringTable.xjd(-301371552), 
			CellKind2.Value => StringTable.xjd(-301452720), 
			CellKind2.Relative => StringTable.xjd(-301377936), 
			_ => StringTable.xjd(-301452720), 
		};
	}
}
