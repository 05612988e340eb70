/*
 * Describes a printer resolution as a kind plus X and Y values. ToString shows only the kind
 * unless it is Custom, in which case it shows X and Y.
 */
using System;

namespace DraneZo.Printing;

public class PrinterResolution
{
	private PrinterResolutionKind kind;

	private int x;

	private int y;

	public PrinterResolutionKind Kind
	{
		get
		{
			return kind;
		}
		set
		{
			// Rejects enum values ordered below High or above Custom with ArgumentException, so
			// out-of-range numbers cast to the enum cannot be stored through this setter.
			if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
			{
				throw new ArgumentException(string.Format(StringTable.bcuv(516769468), StringTable.bcuv(516769476), (int)value, typeof(PrinterResolutionKind)));
			}
			kind = value;
		}
	}

	public int X
	{
		get
		{
			return x;
		}
		set
		{
			x = value;
		}
	}

	public int Y
	{
		get
		{
			return y;
		}
		set
		{
			y = value;
		}
	}

	public PrinterResolution()
	{
		kind = PrinterResolutionKind.Custom;
	}

	/// <summary>
	/// Writes the kind field directly, so values passed here skip the range check in the Kind
	/// setter.
	/// </summary>
	internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
	{
		this.kind = kind;
		X = x;
		Y = y;
	}

	public override string ToString()
	{
		if (Kind != PrinterResolutionKind.Custom)
		{
			return string.Format(StringTable.bcuv(516769481), Kind);
		}
		return string.Format(StringTable.bcuv(516769067), X, Y);
	}
}
