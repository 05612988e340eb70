using System;
using DraneZo.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies the resolution supported by a printer.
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
            // X and Y stay 0 until set.
            kind = PrinterResolutionKind.Custom;
        }

        /// <summary>
        /// Assigns the field directly, so the range check in the Kind setter does not apply to
        /// values passed here.
        /// </summary>
        internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
        {
            this.kind = kind;
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets or sets the printer resolution.
        /// Valid values are:
        /// Draft, Low, Medium, High and Custom.
        /// </summary>
        /// <exception cref="System.ArgumentException">The value assigned is not one of the PrinterResolutionKind values.</exception>
        public PrinterResolutionKind Kind
        {
            get => kind;
            set
            {
                // Only values from High up to Custom in numeric order are accepted. This relies on
                // High being the lowest member of PrinterResolutionKind and Custom the highest.
                if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
                    throw new ArgumentException(String.Format(
                        "{1} is not a valid {2} value.", "Kind", (int)value, typeof(PrinterResolutionKind)));
                kind = value;
            }
        }

        /// <summary>
        /// Gets or sets the printer's x resolution, in dots per inch.
        /// </summary>
        public int X
        {
            get => x;
            set => x = value;
        }

        /// <summary>
        /// Gets or sets the printer's y resolution, in dots per inch.
        /// </summary>
        public int Y
        {
            get => y;
            set => y = value;
        }

        /// <summary>
        /// Provides some interesting information about the PrinterResolution in String form.
        /// </summary>
        /// <returns>A string representation of the current PrinterResolution.</returns>
        public override string ToString()
        {
            // A non-Custom kind prints only its name and leaves out X and Y.
            if (kind != PrinterResolutionKind.Custom)
            {
                return String.Format("[PrinterResolution Kind={0}]", Kind);
            }
            return String.Format("[PrinterResolution X={0} Y={1}]", X, Y);
        }
    }
}
