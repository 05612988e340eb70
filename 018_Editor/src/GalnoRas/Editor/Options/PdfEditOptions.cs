using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options for loading, opening PdfDocument and getting all the nessesary informaftion from pdfdocument
    /// </summary>
    public sealed class PdfEditOptions : FixedLayoutEditOptionsBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PdfEditOptions" /> class.
        /// </summary>
        public PdfEditOptions()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PdfEditOptions" /> class.
        /// </summary>
        /// <param name="enablePagination">if set to <c>true</c> enables pagination.</param>
        public PdfEditOptions(bool enablePagination)
        {
            this.EnablePagination = enablePagination;
        }
    }
}
