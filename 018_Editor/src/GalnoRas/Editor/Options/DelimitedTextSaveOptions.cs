using System.Text;
using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Output saving options for Text
    /// </summary>
    public sealed class DelimitedTextSaveOptions : ISaveOptions
    {
        private string separator;
        private Encoding encoding = null;
        private bool trimLeadingBlankRowAndColumn;
        private bool keepSeparatorsForBlankRow;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DelimitedTextSaveOptions" />
        ///     class.
        /// </summary>
        /// <param name="separator">
        ///     The Separator.
        /// </param>
        public DelimitedTextSaveOptions(string separator)
        {
            this.separator = separator;
        }

        /// <summary>
        /// Gets or sets the separator string (e.g. comma).
        /// </summary>
        /// <value>
        /// The separator.
        /// </value>
        public string Separator
        {
            get { return this.separator; }
            set { this.separator = value; }
        }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>
        /// The encoding. 
        /// </value>
        public Encoding Encoding
        {
            get { return this.encoding; }
            set { this.encoding = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to trim leading blank column.
        /// </summary>
        /// <value>
        /// <c>true</c> if need to remove leading blank column; otherwise, <c>false</c>.
        /// Default value: <c>false</c>.
        /// </value>
        public bool TrimLeadingBlankRowAndColumn
        {
            get { return this.trimLeadingBlankRowAndColumn; }
            set { this.trimLeadingBlankRowAndColumn = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to keep separators for blank rows.
        /// Should be use only if <see cref="TrimLeadingBlankRowAndColumn"/> is false.
        /// </summary>
        /// <value><see langword="true"/> whether to keep separators for blank rows; otherwise, <see langword="false"/>.</value>
        public bool KeepSeparatorsForBlankRow
        {
            get { return keepSeparatorsForBlankRow; }
            set
            {
                this.keepSeparatorsForBlankRow = value;
            }
        }
    }
}
