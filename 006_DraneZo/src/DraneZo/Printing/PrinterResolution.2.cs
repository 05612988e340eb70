using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Represents the resolution supported by a printer.
    /// </summary>
    public class PrinterResolution
    {
        private PrinterResolutionKind kind;
        private int x;
        private int y;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterResolution"/> class.
        /// </summary>
        public PrinterResolution() => kind = PrinterResolutionKind.Custom;

        /// <summary>
        /// Assigns the kind field directly and skips the range check in Kind, so conversion from
        /// the native type keeps whatever kind it reads. X and Y are stored without validation.
        /// </summary>
        internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
        {
            this.kind = kind;
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets or sets a value specifying the printer resolution setting.
        /// </summary>
        public PrinterResolutionKind Kind
        {
            get => kind;
            set
            {
                // Accepts only numeric values from High through Custom inclusive. Any other value,
                // such as an out-of-range integer cast to the enum, throws ArgumentException and
                // leaves kind unchanged.
                if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
                    throw new ArgumentException(string.Format("{0} of value {1} is not valid for this {2}.", "Kind", (int)value, typeof(PrinterResolutionKind)));
                kind = value;
            }
        }

        /// <summary>
        /// Gets or sets the printer horizontal resolution, in dots per inch.
        /// </summary>
        /// <value>A positive number that specifies the resolution, in dots per inch, along the x‑axis.</value>
        public int X { get => x; set => x = value; }

        /// <summary>
        /// Gets or sets the vertical printer resolution, in dots per inch.
        /// </summary>
        /// <value>A positive number that specifies the resolution, in dots per inch, along the y‑axis.</value>
        public int Y { get => y; set => y = value; }

        /// <summary>
        /// Returns a string representation of the resolution.
        /// </summary>
        /// <returns>A string that represents this <see cref="PrinterResolution"/> based on its <see cref="Kind"/>.</returns>
        public override string ToString() => Kind == PrinterResolutionKind.Custom ? string.Format("[PrinterResolution X={0} Y={1}]", X, Y) : string.Format("[PrinterResolution Kind={0}]", Kind);
    }

    /// <summary>
    /// Provides extension methods for converting between Aspose and native <see cref="System.Drawing.Printing.PrinterResolution"/> types.
    /// </summary>
    public static class PrinterResolutionExtensions
    {
        /// <summary>
        /// Converts an Aspose <see cref="PrinterResolution"/> to a native <see cref="System.Drawing.Printing.PrinterResolution"/>.
        /// </summary>
        /// <param name="printerResolution">The Aspose printer resolution.</param>
        /// <returns>The native printer resolution.</returns>
        public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
        {
            // The cast maps Kind by number, so each member must have the same numeric value in
            // both enums.
            return new System.Drawing.Printing.PrinterResolution
            {
                Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind,
                X = printerResolution.X,
                Y = printerResolution.Y
            };
        }

        /// <summary>
        /// Converts a native <see cref="System.Drawing.Printing.PrinterResolution"/> to an Aspose <see cref="PrinterResolution"/>.
        /// </summary>
        /// <param name="nativeResolution">The native printer resolution.</param>
        /// <returns>The Aspose printer resolution.</returns>
        public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution)
        {
            // Uses the internal constructor, so the native Kind is copied without the range check
            // the public setter applies. X and Y are copied as they are.
            return new PrinterResolution(
                (PrinterResolutionKind)nativeResolution.Kind,
                nativeResolution.X,
                nativeResolution.Y);
        }
    }
}
