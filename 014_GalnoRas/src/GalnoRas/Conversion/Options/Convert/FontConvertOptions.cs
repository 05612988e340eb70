using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for font documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.FontFileType}" />
    [Serializable]
    public class FontConvertOptions : ConvertOptions<FontFileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FontConvertOptions"/> class.        
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="FontFileType">FontFileTypes Ttf</see> </item>
        /// </list>
        /// </remarks>
        public FontConvertOptions()
        {
            Format = FontFileType.Ttf;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
        }
    }

}
