using GalnoRas.Conversion.Contracts;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents trailing spaces options
    /// </summary>
    [Serializable]
    public class TxtTrailingSpacesOptions : Enumeration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxtTrailingSpacesOptions"></see> class.
        /// </summary>
        public TxtTrailingSpacesOptions()
        {
        }

        /// <summary>
        /// The named values below come only from this private constructor.
        /// </summary>
        private TxtTrailingSpacesOptions(string displayName, string description) : base(displayName, description)
        {
        }

        /// <summary>
        /// Spaces will be represented as new lines in the document to output, not trimmed
        /// </summary>
        public static readonly TxtTrailingSpacesOptions Preserve = new TxtTrailingSpacesOptions("Preserve spaces", "Spaces will be represented as new lines in the document to output, not trimmed");

        /// <summary>
        /// The trailing spaces will be trimmed
        /// </summary>
        public static readonly TxtTrailingSpacesOptions Trim = new TxtTrailingSpacesOptions("Trim spaces", "The trailing spaces will be trimmed");
    }
}
