/*
 * Describes a printer resolution as a kind plus X and Y values. ToString shows the kind for preset
 * kinds and the X and Y numbers only for Custom.
 */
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
			// Only kinds within the declared range from High to Custom are accepted, and anything
			// else throws. The internal constructor writes the field directly and skips this
			// check.
			if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
			{
				throw new System.ArgumentException(string.Format("{0} is invalid; see '{1}'.", "value", (int)value, typeof(PrinterResolutionKind)));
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
			return string.Format("[PrinterResolution {0}]", Kind);
		}
		return string.Format("[PrinterResolution X={0} Y={1}]", X, Y);
	}
}
