using System.Drawing.Printing;
using DraneZo.Printing;
using DraneZo = DraneZo;

namespace DraneZo.Printing
{
    /// <summary>
/// Specifies the printer resolution.
/// </summary>
    public class PrinterResolution
    {
        /// <summary>
        /// Represent backend field for <see cref="Kind"/> property.
        /// </summary>
        private PrinterResolutionKind kind;

        /// <summary>
        /// Represent backend field for <see cref="X"/> property.
        /// </summary>
        private int x;

        /// <summary>
        /// Represent backend field for <see cref="Y"/> property.
        /// </summary>
        private int y;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterResolution"/> class with
        /// default property values.
        /// </summary>
        public PrinterResolution()
        {
            // X and Y stay 0, so a default instance prints through the Custom branch of ToString.
            this.kind = PrinterResolutionKind.Custom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterResolution"/>
        /// class with specified property values.
        /// </summary>
        /// <param name="kind">One of the <see cref="PrinterResolutionKind"/> values.</param>
        /// <param name="x">The resolution in dots per inch used by the printer
        /// when printing to the x-axis.</param>
        /// <param name="y">The resolution in dots per inch used by the printer
        /// when printing to the y-axis.</param>
        internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
        {
            // The field is assigned directly, skipping the range check in the Kind setter, so a
            // kind read from a native object is kept as it is.
            this.kind = kind;
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Gets or sets the printer resolution.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// Thrown when printer resolution value is not from valid range.
        /// </exception>
        public PrinterResolutionKind Kind
        {
            get { return this.kind; }
            set
            {
                // Accepts High through Custom inclusive, which relies on High being the lowest
                // value of PrinterResolutionKind and Custom the highest. In System.Drawing these
                // are -4 and 0, so (PrinterResolutionKind)1 throws.
                if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
                {
                    throw new System.ArgumentException(string.Format(Resources.InvalidEnum, "PrinterResolutionKind", (int)value, typeof(PrinterResolutionKind)));
                }

                this.kind = value;
            }
        }

        /// <summary>
        /// Gets or sets the resolution in dots per inch used by the printer when printing
        /// to the x-axis.
        /// </summary>
        public int X
        {
            get { return this.x; }
            // There is no range check, so zero and negative dots per inch are stored as given,
            // here and in Y.
            set { this.x = value; }
        }

        /// <summary>
        /// Gets or sets the resolution in dots per inch used by the printer when printing
        /// to the y-axis.
        /// </summary>
        public int Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        /// <summary>
        /// Provides some interesting information about the resolution in the form of a string.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that contains value of the
        /// <see cref="X"/> and the <see cref="Y"/> properties, or the <see cref="Kind"/>
        /// property if it is not set to Custom.
        /// </returns>
        public override string ToString()
        {
            // Only a Custom resolution shows X and Y. Any other kind prints its name alone, so two
            // non-Custom instances with different dots look the same.
            if (this.Kind != PrinterResolutionKind.Custom)
            {
                return string.Format(Resources.PrinterResolutionKindDisplay, this.Kind);
            }

            return string.Format(Resources.ResolutionDisplay, this.X, this.Y);
        }
    }
}

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides extensions to the <see cref="DraneZo::Printing.PrinterResolution"/>.
    /// </summary>
    public static class PrinterResolutionExtensions
    {
        /// <summary>
        /// Gets the <see cref="System.Drawing.Printing.PrinterResolution"/> object corresponds to 
        /// the specified <see cref="DraneZo::Printing.PrinterResolution"/> object.
        /// </summary>
        /// <param name="printerResolution">
        /// The specified <see cref="DraneZo::Printing.PrinterResolution"/> object.
        /// </param>
        /// <returns>
        /// <para><b>Return value</b></para>
        /// <para>
        /// The corresponding <see cref="System.Drawing.Printing.PrinterResolution"/> object.
        /// </para>
        /// </returns>
        public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
        {
            System.Drawing.Printing.PrinterResolution nativePrinterResolution = 
                new System.Drawing.Printing.PrinterResolution();
            // Each call builds a new native object, so later changes to either object are not
            // reflected in the other.
            nativePrinterResolution.Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind;
            nativePrinterResolution.X = printerResolution.X;
            nativePrinterResolution.Y = printerResolution.Y;

            return nativePrinterResolution;
        }

        /// <summary>
        /// Gets the <see cref="DraneZo::Printing.PrinterResolution"/> object corresponds to 
        /// the specified <see cref="System.Drawing.Printing.PrinterResolution"/> object.
        /// </summary>
        /// <param name="nativeResolution">
        /// The specified <see cref="System.Drawing.Printing.PrinterResolution"/> object.
        /// </param>
        /// <returns>
        /// <para><b>Return value</b></para>
        /// <para>
        /// The corresponding <see cref="DraneZo::Printing.PrinterResolution"/> object.
        /// </para>
        /// </returns>
        public static PrinterResolution ToAsposePrinterResolution(
            this System.Drawing.Printing.PrinterResolution nativeResolution)
        {
            // The internal constructor is used so that the native kind bypasses the Kind setter's
            // check. A null argument throws NullReferenceException.
            PrinterResolution printerResolution = 
                new PrinterResolution((PrinterResolutionKind)nativeResolution.Kind, nativeResolution.X, nativeResolution.Y);

            return printerResolution;
        }
    }
}
