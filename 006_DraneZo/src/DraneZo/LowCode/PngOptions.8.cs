using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the Png Options for a conversion from PDF file
    /// </summary>
    public sealed class PngOptions : PdfToImageOptions
    {
        /// <summary>
        /// Represents output type of conversion operation
        /// </summary>
        public override string OperationName
        {
            get { return "Pdf to Png conversion"; }
        }

        internal override PageDevice InternalGetImageDevice()
        {
            // A non-positive OutputResolution, including the unset 0, falls back to 300. For
            // example, 150 is used as is, and -1 becomes 300.
            return new PngDevice(new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution));
        }
    }
}
