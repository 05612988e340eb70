using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for page description language file types
    /// </summary>
    [Serializable]
    public class PageDescriptionLanguageLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageDescriptionLanguageLoadOptions"></see> class.
        /// </summary>  
        public PageDescriptionLanguageLoadOptions()
        {
            // Svg is the starting format. Callers can switch to another page description language
            // type through the setter below.
            Format = PageDescriptionLanguageFileType.Svg;
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new PageDescriptionLanguageFileType Format
        {
            get { return (PageDescriptionLanguageFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
