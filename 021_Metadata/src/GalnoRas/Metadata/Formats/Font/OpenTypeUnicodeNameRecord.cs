/*
 * Name record for the Unicode platform: it passes OpenTypePlatform.Unicode to the base and keeps
 * the encoding in the property store as an int, which the Encoding getter narrows back into the
 * enum.
 */
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// Package of Unicode font-data metadata.
    /// </summary>
    public partial class OpenTypeUnicodeNameRecord : OpenTypeBaseNameRecord
    {
        internal OpenTypeUnicodeNameRecord(OpenTypeName name, OpenTypeUnicodeEncoding encoding, string languageId) : base(OpenTypePlatform.Unicode, name, languageId)
        {
            this.SetEncoding(encoding);
        }

        /// <summary>
        /// Gets Encoding value in a Unicode character. 
        /// </summary>
        public OpenTypeUnicodeEncoding Encoding
        {
            get 
            {
                // Reverses SetEncoding. The int holds the ushort value of the enum, so narrowing
                // it back through ushort yields the same member that was stored.
                var value = (ushort)GetValue(EncodingPackageProperty).ToStruct<int>();
                return (OpenTypeUnicodeEncoding)value;
            }
        }

        private void SetEncoding(OpenTypeUnicodeEncoding value)
        {
            SetValue(EncodingPackageProperty, (int)(ushort)value);
        }

        internal override IEnumerable<GalnoRas.Metadata.Common.PropertyDescriptor> GetPackageProperties()
        {
            // Only the encoding descriptor is listed; the language id string goes to the base
            // constructor.
            return new GalnoRas.Metadata.Common.PropertyDescriptor[] 
            {
                base.EncodingPackageProperty,
            };
        }
    }
}
