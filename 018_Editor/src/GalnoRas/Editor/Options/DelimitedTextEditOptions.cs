using System;
using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Options for editing delimited text documents.
    /// </summary>
    public sealed class DelimitedTextEditOptions : IEditOptions
    {
        private string separator;
        private bool convertDateTimeData;
        private bool convertNumericData = false;
        private bool treatConsecutiveDelimitersAsOne;
        private bool optimizeMemoryUsage;

        /// <summary>
        ///     Initializes a new instance of the <see cref="GalnoRas.Editor.Options.DelimitedTextEditOptions" /> class.
        /// </summary>
        /// <param name="separator">String that will be used as delimiter.</param>
        public DelimitedTextEditOptions(string separator)
        {
            if (string.IsNullOrEmpty(separator))
            {
                throw new ArgumentException(StringResolver.bsm(-1069180891), StringResolver.bsm(-1069179934));
            }

            this.separator = separator;
        }

        /// <summary>
        ///     Gets or sets the string that will be used as delimiter.
        /// </summary>
        public string Separator
        {
            get { return this.separator; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(StringResolver.bsm(-1069180891), StringResolver.bsm(-1069179905));
                }

                this.separator = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to treat DateTime data from other systems as DateTime data type.
        /// </summary>
        /// <value>
        ///     <c>true</c> if treat; otherwise, <c>false</c>.
        /// </value>
        public bool ConvertDateTimeData
        {
            get { return this.convertDateTimeData; }
            set { this.convertDateTimeData = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to treat numeric data from other systems as numbers data type.
        /// </summary>
        /// <value>
        /// <c>true</c> if treat; otherwise, <c>false</c>.
        /// </value>
        public bool ConvertNumericData
        {
            get { return convertNumericData; }
            set { convertNumericData = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to treat consecutive delimiters as one delimiter.
        /// </summary>
        /// <value>
        ///     <c>true</c> if treat as one; otherwise, <c>false</c>.
        /// </value>
        public bool TreatConsecutiveDelimitersAsOne
        {
            get { return this.treatConsecutiveDelimitersAsOne; }
            set { this.treatConsecutiveDelimitersAsOne = value; }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether to optimize memory usage when working with file. 
        /// Setting this flag prevents the complete document to be read entirely in memory but gradually read portion by portion (buffered). 
        /// However, please consider, that it has no effect for documents, involving pagination (e.g. Word).
        /// </summary>
        public bool OptimizeMemoryUsage
        {
            get { return optimizeMemoryUsage; }
            set { optimizeMemoryUsage = value; }
        }
    }
}
