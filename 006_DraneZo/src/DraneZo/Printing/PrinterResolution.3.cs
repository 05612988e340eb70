using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Represents printer resolution.
    /// </summary>
    /// <remarks>This type is like native <see cref="System.Drawing.Printing.PrinterResolution"/>.</remarks>
    public class PrinterResolution
    {
        private PrinterResolutionKind _kind;
        private int _x;
        private int _y;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterResolution"/> class.
        /// </summary>
        public PrinterResolution()
        {
            // The default is Custom with X and Y both left at 0.
            this._kind = PrinterResolutionKind.Custom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterResolution"/> class.
        /// </summary>
        internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
        {
            // This writes _kind directly and skips the range check in the Kind setter. A kind cast
            // from the native value by ToAsposePrinterResolution is therefore stored unchecked.
            this._kind = kind;
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Gets or sets value representing predefined printer resolution.
        /// </summary>
        public PrinterResolutionKind Kind
        {
            get => this._kind;

            set
            {
                // Only kinds from High to Custom, by underlying value, are accepted. Any other
                // value throws ArgumentException before the field is written, so the previous kind
                // is kept.
                if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
                    throw new ArgumentException(string.Format(StringTable3.fnyf(-1480161545), (object)StringTable3.fnyf(-1480161601), (object)(int)value, (object)typeof(PrinterResolutionKind)));
                this._kind = value;
            }
        }

        /// <summary>
        /// Gets or sets printer resolution in dots per inch for horizontal resolution.
        /// </summary>
        public int X
        {
            // X and Y take any integer, including zero and negatives. ToString shows them only
            // when Kind is Custom and shows the kind name otherwise.
            get => this._x;
            set => this._x = value;
        }

        /// <summary>
        /// Gets or sets printer resolution in dots per inch for vertical resolution.
        /// </summary>
        public int Y
        {
            get => this._y;
            set => this._y = value;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this <see cref="PrinterResolution"/>.
        /// </summary>
        public override string ToString() => this.Kind != PrinterResolutionKind.Custom ? string.Format(StringTable3.fnyf(-1480161624), (object)this.Kind) : string.Format(StringTable3.fnyf(-1480160954), (object)this.X, (object)this.Y);
    }

    /// <summary>
    /// Extensions for <see cref="System.Drawing.Printing.PrinterResolution"/>.
    /// </summary>
    public static class PrinterResolutionExtensions
    {
        /// <summary>
        /// Converts <see cref="PrinterResolution"/> to native <see cref="System.Drawing.Printing.PrinterResolution"/>.
        /// </summary>
        /// <param name="printerResolution"><see cref="PrinterResolution"/>.</param>
        /// <returns>Native <see cref="System.Drawing.Printing.PrinterResolution"/>.</returns>
        public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution) => new System.Drawing.Printing.PrinterResolution()
        {
            Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind,
            X = printerResolution.X,
            Y = printerResolution.Y
        };

        /// <summary>
        /// Converts native <see cref="System.Drawing.Printing.PrinterResolution"/> to <see cref="PrinterResolution"/>.
        /// </summary>
        /// <param name="nativeResolution">Native <see cref="System.Drawing.Printing.PrinterResolution"/>.</param>
        /// <returns><see cref="PrinterResolution"/>.</returns>
        public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution) => new PrinterResolution((PrinterResolutionKind)nativeResolution.Kind, nativeResolution.X, nativeResolution.Y);
    }
}
