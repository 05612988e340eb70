using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Special options class used for <see cref="FileType.Unknown"/> conversion.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.FileType}" />
    public sealed class NoConvertOptions : ConvertOptions<FileType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoConvertOptions"/> class.        
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="FileType">FileTypes Unknown</see> </item>
        /// </list>
        /// </remarks>
        public NoConvertOptions()
        {
            Format = FileType.Unknown;            
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
        }
    }
}
