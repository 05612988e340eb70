/*
 * Converts chart and drawing enum values to and from the strings used in serialized markup, taking
 * every literal from StringTable. Most parsers return a default (Single, None, Medium, Off) for
 * unknown text instead of failing, and most writers map unlisted values to a default string; dash
 * styles differ and throw CellsException in both directions. Several strings are shared between
 * mappings, such as one word for long length and wide width, so what a string means depends on
 * which method reads it.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics.CodeAnalysis;

internal sealed class EnumText
{
	/// <summary>
	/// Unlisted alignments are written as the Center string.
	/// </summary>
	internal static string TickLabelAlignmentToString(TickLabelAlignmentType alignment)
	{
		return alignment switch
		{
			TickLabelAlignmentType.Center => StringTable.GetString(-301432547), 
			TickLabelAlignmentType.Left => StringTable.GetString(-301432565), 
			TickLabelAlignmentType.Right => StringTable.GetString(-301432573), 
			_ => StringTable.GetString(-301432547), 
		};
	}

	/// <summary>
	/// Pattern codes 0 to 9 map to fixed strings; only codes 1 and 2 append the second argument
	/// formatted as an integer, the rest ignore it. Codes outside 0 to 9 give null, so callers must
	/// cope with no string.
	/// </summary>
	internal static string PatternToString(int c, int e)
	{
		return c switch
		{
			0 => StringTable.GetString(-301362751), 
			1 => StringTable.GetString(-301089189) + NumberFormatter.FormatInt(e), 
			2 => StringTable.GetString(-301089205) + NumberFormatter.FormatInt(e), 
			3 => StringTable.GetString(-301088837), 
			4 => StringTable.GetString(-301088841), 
			5 => StringTable.GetString(-301338975), 
			6 => StringTable.GetString(-301088864), 
			7 => StringTable.GetString(-301088880), 
			8 => StringTable.GetString(-301244291), 
			9 => StringTable.GetString(-301088891), 
			_ => null, 
		};
	}

	/// <summary>
	/// Unlisted styles are written as the Single string, which ParseLineStyle also returns for
	/// unknown text, so the five listed styles round-trip and anything else becomes Single.
	/// </summary>
	internal static string LineStyleToString(MsoLineStyle lineStyle)
	{
		return lineStyle switch
		{
			MsoLineStyle.ThinThin => StringTable.GetString(-301191912), 
			MsoLineStyle.Single => StringTable.GetString(-301191914), 
			MsoLineStyle.ThickThin => StringTable.GetString(-301191924), 
			MsoLineStyle.ThinThick => StringTable.GetString(-301191812), 
			MsoLineStyle.ThickBetweenThin => StringTable.GetString(-301191828), 
			_ => StringTable.GetString(-301191914), 
		};
	}

	internal static MsoLineStyle ParseLineStyle(string c)
	{
		if (c == StringTable.GetString(-301191912))
		{
			return MsoLineStyle.ThinThin;
		}
		if (c == StringTable.GetString(-301191914))
		{
			return MsoLineStyle.Single;
		}
		if (c == StringTable.GetString(-301191924))
		{
			return MsoLineStyle.ThickThin;
		}
		if (c == StringTable.GetString(-301191812))
		{
			return MsoLineStyle.ThinThick;
		}
		if (c == StringTable.GetString(-301191828))
		{
			return MsoLineStyle.ThickBetweenThin;
		}
		return MsoLineStyle.Single;
	}

	/// <summary>
	/// Only the listed members get a string; any other value throws CellsException with InvalidData
	/// instead of falling back.
	/// </summary>
	internal static string DashStyleToString(MsoLineDashStyle lineDashStyle)
	{
		return lineDashStyle switch
		{
			MsoLineDashStyle.RoundDot => StringTable.GetString(-301191846), 
			MsoLineDashStyle.SquareDot => StringTable.GetString(-301191851), 
			MsoLineDashStyle.Dash => StringTable.GetString(-301306572), 
			MsoLineDashStyle.DashDot => StringTable.GetString(-301360951), 
			MsoLineDashStyle.DashLongDash => StringTable.GetString(-301191865), 
			MsoLineDashStyle.DashLongDashDot => StringTable.GetString(-301194574), 
			MsoLineDashStyle.DashDotDot => StringTable.GetString(-301194590), 
			MsoLineDashStyle.Solid => StringTable.GetString(-301364864), 
			_ => throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301194601)), 
		};
	}

	/// <summary>
	/// The cap matters for one generic dotted string only: a Round cap makes it RoundDot, any other
	/// cap SquareDot. DashDot and DashDotDot each also accept a second spelling, but
	/// DashStyleToString writes only the first, so a read and write normalizes them. Unknown text
	/// throws.
	/// </summary>
	internal static MsoLineDashStyle ParseDashStyle(string c, LineCapType e)
	{
		if (c == StringTable.GetString(-301194508))
		{
			return ((e == LineCapType.Round) ? MsoLineDashStyle.RoundDot : MsoLineDashStyle.SquareDot);
		}
		if (c == StringTable.GetString(-301191846))
		{
			return MsoLineDashStyle.RoundDot;
		}
		if (c == StringTable.GetString(-301191851))
		{
			return MsoLineDashStyle.SquareDot;
		}
		if (c == StringTable.GetString(-301306572))
		{
			return MsoLineDashStyle.Dash;
		}
		if (c == StringTable.GetString(-301360951) || c == StringTable.GetString(-301194526))
		{
			return MsoLineDashStyle.DashDot;
		}
		if (c == StringTable.GetString(-301191865))
		{
			return MsoLineDashStyle.DashLongDash;
		}
		if (c == StringTable.GetString(-301194574))
		{
			return MsoLineDashStyle.DashLongDashDot;
		}
		if (c == StringTable.GetString(-301194590) || c == StringTable.GetString(-301194543))
		{
			return MsoLineDashStyle.DashDotDot;
		}
		if (c == StringTable.GetString(-301364864))
		{
			return MsoLineDashStyle.Solid;
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301194555));
	}

	/// <summary>
	/// Unknown text gives None, yet LineCapToString writes None and any unlisted cap as the Round
	/// string, so a None written out reads back as Round.
	/// </summary>
	internal static LineCapType ParseLineCap(string c)
	{
		if (c == StringTable.GetString(-301306943))
		{
			return LineCapType.Flat;
		}
		if (c == StringTable.GetString(-301194733))
		{
			return LineCapType.Round;
		}
		if (c == StringTable.GetString(-301408625))
		{
			return LineCapType.Square;
		}
		return LineCapType.None;
	}

	internal static string LineCapToString(LineCapType c)
	{
		return c switch
		{
			LineCapType.Flat => StringTable.GetString(-301306943), 
			LineCapType.Round => StringTable.GetString(-301194733), 
			LineCapType.Square => StringTable.GetString(-301408625), 
			_ => StringTable.GetString(-301194733), 
		};
	}

	/// <summary>
	/// Only the exact On string gives On; anything else, null included, gives Off. FlagToString
	/// writes Off with the same string TickLabelAlignmentToString uses for Center.
	/// </summary>
	internal static FlagValue ParseFlag(string c)
	{
		if (c == StringTable.GetString(-301452304))
		{
			return FlagValue.On;
		}
		return FlagValue.Off;
	}

	internal static string FlagToString(FlagValue c)
	{
		if (c == FlagValue.On)
		{
			return StringTable.GetString(-301452304);
		}
		return StringTable.GetString(-301432547);
	}

	/// <summary>
	/// Arrowheads have two vocabularies sharing the diamond, none and oval strings but spelling
	/// open, stealth and plain arrow differently; this method and ArrowheadStyleToString use the
	/// first set, the Alt pair the second. Unknown text gives None.
	/// </summary>
	internal static MsoArrowheadStyle ParseArrowheadStyle(string c)
	{
		if (c == StringTable.GetString(-301194743))
		{
			return MsoArrowheadStyle.ArrowOpen;
		}
		if (c == StringTable.GetString(-301309340))
		{
			return MsoArrowheadStyle.ArrowDiamond;
		}
		if (c == StringTable.GetString(-301365065))
		{
			return MsoArrowheadStyle.None;
		}
		if (c == StringTable.GetString(-301194747))
		{
			return MsoArrowheadStyle.ArrowOval;
		}
		if (c == StringTable.GetString(-301194638))
		{
			return MsoArrowheadStyle.ArrowStealth;
		}
		if (c == StringTable.GetString(-301194644))
		{
			return MsoArrowheadStyle.Arrow;
		}
		return MsoArrowheadStyle.None;
	}

	/// <summary>
	/// Unlisted values are written as the None string.
	/// </summary>
	internal static string ArrowheadStyleToString(MsoArrowheadStyle c)
	{
		return c switch
		{
			MsoArrowheadStyle.ArrowOpen => StringTable.GetString(-301194743), 
			MsoArrowheadStyle.ArrowDiamond => StringTable.GetString(-301309340), 
			MsoArrowheadStyle.None => StringTable.GetString(-301365065), 
			MsoArrowheadStyle.ArrowOval => StringTable.GetString(-301194747), 
			MsoArrowheadStyle.ArrowStealth => StringTable.GetString(-301194638), 
			MsoArrowheadStyle.Arrow => StringTable.GetString(-301194644), 
			_ => StringTable.GetString(-301365065), 
		};
	}

	/// <summary>
	/// A first-set spelling of open, stealth or arrow is unknown here and parses as None.
	/// </summary>
	internal static MsoArrowheadStyle ParseAltArrowheadStyle(string c)
	{
		if (c == StringTable.GetString(-301378140))
		{
			return MsoArrowheadStyle.ArrowOpen;
		}
		if (c == StringTable.GetString(-301309340))
		{
			return MsoArrowheadStyle.ArrowDiamond;
		}
		if (c == StringTable.GetString(-301365065))
		{
			return MsoArrowheadStyle.None;
		}
		if (c == StringTable.GetString(-301194747))
		{
			return MsoArrowheadStyle.ArrowOval;
		}
		if (c == StringTable.GetString(-301194659))
		{
			return MsoArrowheadStyle.ArrowStealth;
		}
		if (c == StringTable.GetString(-301194673))
		{
			return MsoArrowheadStyle.Arrow;
		}
		return MsoArrowheadStyle.None;
	}

	internal static string AltArrowheadStyleToString(MsoArrowheadStyle c)
	{
		return c switch
		{
			MsoArrowheadStyle.ArrowOpen => StringTable.GetString(-301378140), 
			MsoArrowheadStyle.ArrowDiamond => StringTable.GetString(-301309340), 
			MsoArrowheadStyle.None => StringTable.GetString(-301365065), 
			MsoArrowheadStyle.ArrowOval => StringTable.GetString(-301194747), 
			MsoArrowheadStyle.ArrowStealth => StringTable.GetString(-301194659), 
			MsoArrowheadStyle.Arrow => StringTable.GetString(-301194673), 
			_ => StringTable.GetString(-301365065), 
		};
	}

	/// <summary>
	/// Length and width share three strings: the first means Long or Wide, the second Medium, the
	/// third Short or Narrow; unknown text falls back to Medium in both parsers.
	/// </summary>
	internal static MsoArrowheadLength ParseArrowheadLength(string c)
	{
		if (c == StringTable.GetString(-301418252))
		{
			return MsoArrowheadLength.Long;
		}
		if (c == StringTable.GetString(-301194309))
		{
			return MsoArrowheadLength.Medium;
		}
		if (c == StringTable.GetString(-301194319))
		{
			return MsoArrowheadLength.Short;
		}
		return MsoArrowheadLength.Medium;
	}

	internal static string ArrowheadLengthToString(MsoArrowheadLength c)
	{
		return c switch
		{
			MsoArrowheadLength.Long => StringTable.GetString(-301418252), 
			MsoArrowheadLength.Medium => StringTable.GetString(-301194309), 
			MsoArrowheadLength.Short => StringTable.GetString(-301194319), 
			_ => StringTable.GetString(-301194309), 
		};
	}

	internal static MsoArrowheadWidth ParseArrowheadWidth(string c)
	{
		if (c == StringTable.GetString(-301418252))
		{
			return MsoArrowheadWidth.Wide;
		}
		if (c == StringTable.GetString(-301194309))
		{
			return MsoArrowheadWidth.Medium;
		}
		if (c == StringTable.GetString(-301194319))
		{
			return MsoArrowheadWidth.Narrow;
		}
		return MsoArrowheadWidth.Medium;
	}

	internal static string ArrowheadWidthToString(MsoArrowheadWidth c)
	{
		return c switch
		{
			MsoArrowheadWidth.Wide => StringTable.GetString(-301418252), 
			MsoArrowheadWidth.Medium => StringTable.GetString(-301194309), 
			MsoArrowheadWidth.Narrow => StringTable.GetString(-301194319), 
			_ => StringTable.GetString(-301194309), 
		};
	}

	/// <summary>
	/// Combines width and length into one of nine sizes, width choosing the outer case and length
	/// the inner; e.g. Wide with Short gives WideShort. Any unlisted width or length yields
	/// NarrowShort.
	/// </summary>
	internal ArrowheadSize ArrowheadSizeToCode(MsoArrowheadWidth c, MsoArrowheadLength e)
	{
		switch (c)
		{
		case MsoArrowheadWidth.Narrow:
			switch (e)
			{
			case MsoArrowheadLength.Medium:
				return ArrowheadSize.NarrowMedium;
			case MsoArrowheadLength.Long:
				return ArrowheadSize.NarrowLong;
			case MsoArrowheadLength.Short:
				return ArrowheadSize.NarrowShort;
			}
			break;
		case MsoArrowheadWidth.Medium:
			switch (e)
			{
			case MsoArrowheadLength.Medium:
				return ArrowheadSize.MediumMedium;
			case MsoArrowheadLength.Long:
				return ArrowheadSize.MediumLong;
			case MsoArrowheadLength.Short:
				return ArrowheadSize.MediumShort;
			}
			break;
		case MsoArrowheadWidth.Wide:
			switch (e)
			{
			case MsoArrowheadLength.Medium:
				return ArrowheadSize.WideMedium;
			case MsoArrowheadLength.Long:
				return ArrowheadSize.WideLong;
			case MsoArrowheadLength.Short:
				return ArrowheadSize.WideShort;
			}
			break;
		}
		return ArrowheadSize.NarrowShort;
	}
}
