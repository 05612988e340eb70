using DraneZo.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides extension methods to convert between DraneZo.Printing.PaperSource and System.Drawing.Printing.PaperSource.
    /// </summary>
    public static class PaperSourceExtensions
    {
        /// <summary>
        /// Converts Aspose's PaperSource to .NET's PaperSource.
        /// </summary>
        /// <param name="paperSource">The Aspose PaperSource instance.</param>
        /// <returns>The corresponding .NET PaperSource.</returns>
        public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
        {
            var nativeSource = new System.Drawing.Printing.PaperSource();
            // RawKind is copied rather than Kind, so raw values above the enum range keep their
            // exact number instead of collapsing to Custom.
            nativeSource.RawKind = paperSource.RawKind;
            nativeSource.SourceName = paperSource.SourceName;
            return nativeSource;
        }

        /// <summary>
        /// Converts .NET's PaperSource to Aspose's PaperSource.
        /// </summary>
        /// <param name="nativeSource">The native .NET PaperSource instance.</param>
        /// <returns>The corresponding Aspose PaperSource.</returns>
        public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
        {
            var paperSource = new PaperSource();
            // The default constructor's values are always overwritten here, so the result depends
            // only on the native source.
            paperSource.RawKind = nativeSource.RawKind;
            paperSource.SourceName = nativeSource.SourceName;
            return paperSource;
        }
    }
}
