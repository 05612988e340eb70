using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents options of TXT document on load. This class cannot be inherited.
    /// </summary>
    [Serializable]
    public sealed partial class TxtLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether whitespaces are used to detect list numbering.
        /// </summary>
        public bool DetectNumberingWithWhitespaces { get; set; }

        /// <summary>
        /// Gets or sets leading spaces options. Default value is <see cref="TxtValueSpacesOptions.IgnoreSpaces"/>.
        /// </summary>
        public TxtValueSpacesOptions LeadingSpacesOptions { get; set; }

        /// <summary>
        /// Gets or sets trailing spaces options. Default value is <see cref="TxtValueSpacesOptions.IgnoreSpaces"/>.
        /// </summary>
        public TxtValueSpacesOptions TrailingSpacesOptions { get; set; }

        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // Trailing spaces come before leading spaces here, the reverse of the declaration
            // order; swapping them would shift which setting a stored preset restores to each
            // property.
            yield return Format;
            yield return DetectNumberingWithWhitespaces;
            yield return TrailingSpacesOptions;
            yield return LeadingSpacesOptions;
            // Encoding is inherited rather than declared in this class, and it takes the last
            // position after the class's own settings.
            yield return Encoding;
        }
    }
}
