using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for different file types
    /// </summary>
    [Serializable]
    public partial class FontLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FontLoadOptions"></see> class.
        /// </summary>  
        public FontLoadOptions()
        {
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new FontFileType Format
        {
            // No format is chosen in the constructor, so the getter casts the base default of
            // Unknown until a FontFileType is assigned.
            get { return (FontFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
