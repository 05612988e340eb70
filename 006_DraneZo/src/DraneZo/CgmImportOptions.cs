using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents options for importing a CGM file.
    /// </summary>
    public class CgmImportOptions : ImportOptions
    {
        private SizeF pageSize;

        /// <summary>
        /// Creates default instance of CGM Import Options.
        /// </summary>
        public CgmImportOptions()
            : base(ImportFormat.Cgm)
        {
            // A4 at 300 dpi in pixels: 210 mm / 25.4 * 300 ≈ 2480 wide, 297 mm ≈ 3508 high.
            pageSize = new SizeF(2480f, 3508f);
        }

        /// <summary>
        /// Gets or sets Page size for resulting PDF.
        /// It is optional and can be omitted.
        /// </summary>
        public SizeF PageSize { get => pageSize; set => pageSize = value; }
    }
}
