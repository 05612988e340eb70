using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// SpreadsheetLoadOptions
    /// </summary>
    /// Possible values are:
    /// <para><see cref="Xls"/></para>
    /// <para><see cref="Xlsb"/></para>
    /// <para><see cref="Xlsm"/></para>
    /// <para><see cref="Xlsx"/></para>
    /// <para><see cref="Opt"/></para>
    /// <para><see cref="Csv"/></para>
    public partial class SpreadsheetLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets the default font to be used if a font is missing.
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets or sets the font substitutes.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the worksheet gridlines are shown. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        /// <c>true</c> if show gridlines; otherwise, <c>false</c>.
        /// </value>
        public bool? ShowGridLines { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether hidden worksheets are shown. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        /// <c>true</c> if show hidden sheets; otherwise, <c>false</c>.
        /// </value>
        public bool? ShowHiddenSheets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether each worksheet is placed on a single PDF page. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if each worksheet is placed on a single PDF page; otherwise, <c>false</c>.
        /// </value>
        public bool? OnePagePerSheet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether PDF output size should be optimized (in by cost of rasterizing all pictures). Default value is <c>false</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if optimize PDF size; otherwise, <c>false</c>.
        /// </value>
        public bool? OptimizePdfSize { get; set; }

        /// <summary>
        /// Gets or sets the range of the worksheet to convert.
        /// </summary>
        public string ConvertRange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether empty rows and columns are skipped.</summary>
        /// <value>
        ///   <c>true</c> if to skip empty rows and columns; otherwise, <c>false</c>.
        /// </value>
        public bool? SkipEmptyRowsAndColumns { get; set; }

        /// <summary>
        /// Gets or sets the source document password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether comments are hidden. Default value is <c>false</c>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if to hide comments; otherwise, <c>false</c>.
        /// </value>
        public new bool? HideComments { get; set; } = false;

        /// <summary>
        /// HideComments here hides the base member and starts at false, while the other nullable
        /// flags start at null, so setting one of those to false still makes the object unequal to
        /// a fresh one.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return ShowGridLines;
            yield return ShowHiddenSheets;
            yield return OnePagePerSheet;
            yield return OptimizePdfSize;
            // ConvertRange is compared as plain text, so two ranges written differently count as
            // different even if they cover the same cells.
            yield return ConvertRange;
            yield return SkipEmptyRowsAndColumns;
            yield return Password;
            // This reads the HideComments declared in this class, so a value assigned through a
            // reference typed as the base class does not affect equality.
            yield return HideComments;
        }
    }
}
