using GalnoRas.Conversion.FileTypes;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for TSV spreadsheet file types
    /// </summary>
    [Serializable]
    public sealed class TsvLoadOptions : SpreadsheetLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TsvLoadOptions"></see> class.
        /// </summary>  
        public TsvLoadOptions()
        {
            // These lines repeat the values the base constructor has already set. They run after
            // that constructor has finished.
            OnePagePerSheet = false;
            SkipEmptyRowsAndColumns = false;
            CheckExcelRestriction = false;
            // Tsv replaces the base constructor's Xlsx and becomes the fixed format, because
            // Format is get-only here.
            SetTsvFormat(SpreadsheetFileType.Tsv);
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new SpreadsheetFileType Format
        {
            // This get-only property hides the base setter, so callers of TsvLoadOptions cannot
            // change the format.
            get { return base.Format; }
        }

        /// <summary>
        /// The helper writes through base.Format to reach the SpreadsheetLoadOptions setter, which
        /// this class hides.
        /// </summary>
        private void SetTsvFormat(SpreadsheetFileType format)
        {
            base.Format = format;
        }
    }
}
