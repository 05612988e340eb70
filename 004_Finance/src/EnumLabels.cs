/*
 * Turns four enums used for cell formatting into text labels, mapping each case to one entry
 * fetched from StringTable2 by a fixed key. Every method is a single switch; the label depends
 * only on the enum value and nothing is cached, so each call fetches the entry again. Values
 * outside the listed cases give an empty string, except for CellType, whose default shares the
 * SharedString key.
 */
using System;

internal sealed class EnumLabels
{
	public EnumLabels()
	{
	}

	/// <summary>
	/// Eight border positions are mapped; any other BorderIndex value, such as an integer cast to
	/// the enum, returns string.Empty rather than throwing.
	/// </summary>
	internal static string GetLabel(BorderIndex border)
	{
		string result;
		// Each branch stores into one local and breaks, so every path leaves through the same
		// return at the end.
		switch (border)
		{
		case BorderIndex.LeftBorder:
			result = StringTable2.fmp(1901554075);
			break;
		case BorderIndex.RightBorder:
			result = StringTable2.fmp(1901554058);
			break;
		case BorderIndex.TopBorder:
			result = StringTable2.fmp(1901554108);
			break;
		case BorderIndex.BottomBorder:
			result = StringTable2.fmp(1901554092);
			break;
		case BorderIndex.DiagonalDown:
			result = StringTable2.fmp(1901553985);
			break;
		case BorderIndex.DiagonalUp:
			result = StringTable2.fmp(1901554034);
			break;
		case BorderIndex.AllBorders:
			result = StringTable2.fmp(1901554021);
			break;
		case BorderIndex.Vertical:
			result = StringTable2.fmp(1901553940);
			break;
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// Fourteen line styles are mapped. None uses key 1901553925, the same key CellKind.None uses
	/// below, so both produce identical text.
	/// </summary>
	internal static string GetLabel(BorderStyle style)
	{
		string text;
		switch (style)
		{
		case BorderStyle.None:
			text = StringTable2.fmp(1901553925);
			break;
		case BorderStyle.Thin:
			text = StringTable2.fmp(1901553934);
			break;
		case BorderStyle.Medium:
			text = StringTable2.fmp(1901553979);
			break;
		case BorderStyle.Dashed:
			text = StringTable2.fmp(1901553958);
			break;
		case BorderStyle.Dotted:
			text = StringTable2.fmp(1901553877);
			break;
		case BorderStyle.Thick:
			text = StringTable2.fmp(1901553856);
			break;
		case BorderStyle.Double:
			text = StringTable2.fmp(1901553868);
			break;
		case BorderStyle.Hair:
			text = StringTable2.fmp(1901553915);
			break;
		case BorderStyle.MediumDashed:
			text = StringTable2.fmp(1901553892);
			break;
		case BorderStyle.DashDot:
			text = StringTable2.fmp(1901553817);
			break;
		case BorderStyle.MediumDashDot:
			text = StringTable2.fmp(1901553799);
			break;
		case BorderStyle.DashDotDot:
			text = StringTable2.fmp(1901553851);
			break;
		case BorderStyle.MediumDashDotDot:
			text = StringTable2.fmp(1901553834);
			break;
		case BorderStyle.SlantedDashDot:
			text = StringTable2.fmp(1901553731);
			break;
		default:
			text = string.Empty;
			break;
		}
		return text;
	}

	/// <summary>
	/// Nineteen fill kinds are mapped; the order of the cases does not affect the result, because a
	/// switch selects by value, not by position.
	/// </summary>
	internal static string GetLabel(CellKind kind)
	{
		string text;
		switch (kind)
		{
		case CellKind.ThickDiagonalCrosshatch:
			text = StringTable2.fmp(1901533057);
			break;
		case CellKind.ReverseDiagonalStripe:
			text = StringTable2.fmp(1901533143);
			break;
		case CellKind.DiagonalStripe:
			text = StringTable2.fmp(1901533171);
			break;
		case CellKind.DiagonalCrosshatch:
			text = StringTable2.fmp(1901533158);
			break;
		case CellKind.ThinHorizontalStripe:
			text = StringTable2.fmp(1901533119);
			break;
		case CellKind.ThinVerticalStripe:
			text = StringTable2.fmp(1901533016);
			break;
		case CellKind.ThinReverseDiagonalStripe:
			text = StringTable2.fmp(1901533043);
			break;
		case CellKind.ThinDiagonalStripe:
			text = StringTable2.fmp(1901532947);
			break;
		case CellKind.ThinHorizontalCrosshatch:
			text = StringTable2.fmp(1901532938);
			break;
		case CellKind.ThinDiagonalCrosshatch:
			text = StringTable2.fmp(1901532971);
			break;
		case CellKind.Gray12:
			text = StringTable2.fmp(1901532870);
			break;
		case CellKind.Gray6:
			text = StringTable2.fmp(1901532917);
			break;
		case CellKind.None:
			text = StringTable2.fmp(1901553925);
			break;
		case CellKind.Solid:
			text = StringTable2.fmp(1901553782);
			break;
		case CellKind.Gray50:
			text = StringTable2.fmp(1901553762);
			break;
		case CellKind.Gray75:
			text = StringTable2.fmp(1901553681);
			break;
		case CellKind.Gray25:
			text = StringTable2.fmp(1901553692);
			break;
		case CellKind.HorizontalStripe:
			text = StringTable2.fmp(1901553675);
			break;
		case CellKind.VerticalStripe:
			text = StringTable2.fmp(1901553696);
			break;
		default:
			text = string.Empty;
			break;
		}
		return text;
	}

	/// <summary>
	/// Unlike the other three methods, this one never returns an empty string: the default branch
	/// uses key 1901532840, the same as SharedString, so any unlisted CellType value gets the
	/// shared string label.
	/// </summary>
	internal static string GetLabel(CellType type)
	{
		string text;
		switch (type)
		{
		// C# allows default anywhere in a switch; written first, it still runs only when no case
		// label matches.
		default:
			text = StringTable2.fmp(1901532840);
			break;
		case CellType.Boolean:
			text = StringTable2.fmp(1901532897);
			break;
		case CellType.DateTime:
			text = StringTable2.fmp(1901532908);
			break;
		case CellType.Error:
			text = StringTable2.fmp(1901532831);
			break;
		case CellType.InlineString:
			text = StringTable2.fmp(1901532813);
			break;
		case CellType.Number:
			text = StringTable2.fmp(1901532856);
			break;
		case CellType.SharedString:
			text = StringTable2.fmp(1901532840);
			break;
		}
		return text;
	}
}
