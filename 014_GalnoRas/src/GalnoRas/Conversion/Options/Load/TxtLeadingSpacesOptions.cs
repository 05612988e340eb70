using GalnoRas.Conversion.Contracts;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents leading spaces trimming option
    /// </summary>
    [Serializable]
    public class TxtLeadingSpacesOptions : Enumeration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxtLeadingSpacesOptions"></see> class.
        /// </summary>
        public TxtLeadingSpacesOptions()
        {
        }

        /// <summary>
        /// The named values below come only from this private constructor.
        /// </summary>
        private TxtLeadingSpacesOptions(string displayName, string description) : base(displayName, description)
        {
        }

        /// <summary>
        /// The paragraph indentation will be calculated as word or character offset relative to the very left text line.
        /// </summary>
        public static readonly TxtLeadingSpacesOptions ConvertToIndent = new TxtLeadingSpacesOptions("Convert to indent", "Represent the indent if spaces count >= 4");

        /// <summary>
        /// Leading spaces will not be trimmed (there are may be indents without any consideration as a paragraph)
        /// </summary>
        public static readonly TxtLeadingSpacesOptions Preserve = new TxtLeadingSpacesOptions("Preserve spaces", "There are may be indents without any consideration as a paragraph");

        /// <summary>
        /// The leading spaces will be trimmed, the tool will try to detect the paragraph numbering or bulleted lists.
        /// </summary>
        public static readonly TxtLeadingSpacesOptions Trim = new TxtLeadingSpacesOptions("Trim spaces", "The leading spaces will be trimmed, the tool will try to detect the paragraph numbering or bulleted lists");
    }
}
