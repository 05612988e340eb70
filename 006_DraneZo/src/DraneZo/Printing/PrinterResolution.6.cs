using System;
using System.Drawing.Printing;

namespace DraneZo.Printing
{
	/// <summary>
	/// Provides printer resolution settings.
	/// </summary>
	public class PrinterResolution
	{
		private PrinterResolutionKind kind;
		private int x;
		private int y;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrinterResolution"/> class.
		/// </summary>
		public PrinterResolution()
		{
			// X and Y start at zero, and ToString reports them while the kind is Custom.
			kind = PrinterResolutionKind.Custom;
		}

		/// <summary>
		/// Sets the field directly, so the Kind setter's range check is not applied here.
		/// </summary>
		internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
		{
			this.kind = kind;
			X = x;
			Y = y;
		}

		/// <summary>
		/// Gets or sets a <see cref="PrinterResolutionKind"/> value representing this printer resolution.
		/// </summary>
		public PrinterResolutionKind Kind
		{
			get
			{
				return kind;
			}
			set
			{
				// Compares underlying numbers, so only values from High through Custom inclusive
				// pass; others throw and leave the kind unchanged.
				if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
				{
					throw new ArgumentException(string.Format(StringDecoder.cnxq(-1297541174), StringDecoder.cnxq(-1297541230), (int)value, typeof(PrinterResolutionKind)));
				}
				kind = value;
			}
		}

		/// <summary>
		/// Gets or sets the x resolution, in dots per inch, of the printer.
		/// </summary>
		public int X
		{
			get
			{
				return x;
			}
			// Any value is stored, including zero or negative.
			set
			{
				x = value;
			}
		}

		/// <summary>
		/// Gets or sets the y resolution, in dots per inch, of the printer. 
		/// </summary>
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

		/// <summary>
		/// Returns a string value representing this PrinterResolution.
		/// </summary>
		/// <returns>System.String value that represents the X and Y values that make up the resolution, or friendly text representing the enumerated value of the Kind property.</returns>
		public override string ToString()
		{
			// Only Custom shows X and Y; any other kind shows just its name.
			if (kind != PrinterResolutionKind.Custom)
			{
				return string.Format(StringDecoder.cnxq(-1297541223), Kind);
			}
			return string.Format(StringDecoder.cnxq(-1297541253), X, Y);
		}
	}

	/// <summary>
	/// Provides extensions for DraneZo.Printing.PrinterResolution class.
	/// </summary>
	public static class PrinterResolutionExtensions
	{
		/// <summary>
		/// Converts the specified DraneZo.Printing.PrinterResolution to System.Drawing.Printing.PrinterResolution object.
		/// </summary>
		/// <param name="printerResolution">The printer resolution to convert.</param>
		/// <returns>An instance of <see cref="System.Drawing.Printing.PrinterResolution"/> class with converted properties.</returns>
		public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
		{
			System.Drawing.Printing.PrinterResolution result = new System.Drawing.Printing.PrinterResolution();
			// The cast maps by underlying number, not by name, so both enums must use the same
			// numbers for each kind.
			result.Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind;
			result.X = printerResolution.X;
			result.Y = printerResolution.Y;
			return result;
		}

		/// <summary>
		/// Converts the specified System.Drawing.Printing.PrinterResolution to DraneZo.Printing.PrinterResolution object.
		/// </summary>
		/// <param name="nativeResolution">The native printer resolution to convert.</param>
		/// <returns>An instance of <see cref="PrinterResolution"/> class with converted properties.</returns>
		public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution)
		{
			// Uses the internal constructor, so the native kind skips the Kind setter's range
			// check.
			return new PrinterResolution((PrinterResolutionKind)nativeResolution.Kind, nativeResolution.X, nativeResolution.Y);
		}
	}
}  // namespace DraneZo.Printing
