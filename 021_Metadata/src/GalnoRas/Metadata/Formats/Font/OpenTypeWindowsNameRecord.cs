/*
 * Name record for the Windows platform. It passes OpenTypePlatform.Windows and a language string
 * to the base. It stores the encoding and the Windows language id in the property store as ints,
 * which the getters narrow back through ushort into their enums.
 */
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// Package of Windows font-data metadata.
    /// </summary>
    public partial class OpenTypeWindowsNameRecord : OpenTypeBaseNameRecord
    {
        /// <summary>
        /// The enum languageId goes into the Language property, while the separate string language
        /// is what the base receives.
        /// </summary>
        internal OpenTypeWindowsNameRecord(OpenTypeName name, OpenTypeWindowsEncoding encoding, OpenTypeWindowsLanguage languageId, string language) : base(OpenTypePlatform.Windows, name, language)
        {
            this.SetEncoding(encoding);
            this.SetLanguage(languageId);
        }

        /// <summary>
        /// Gets Encoding value in a Windows character. 
        /// </summary>
        public OpenTypeWindowsEncoding Encoding
        {
            get 
            {
                var value = (ushort)GetValue(EncodingPackageProperty).ToStruct<int>();
                return (OpenTypeWindowsEncoding)value;
            }
        }

        private void SetEncoding(OpenTypeWindowsEncoding value)
        {
            SetValue(EncodingPackageProperty, (int)(ushort)value);
        }

        /// <summary>
        /// Gets Language value in a Windows character.
        /// </summary>
        public OpenTypeWindowsLanguage Language
        {
            get 
            {
                // Mirrors SetLanguage: the int holds the ushort value, so this cast returns the
                // same enum member that was stored.
                var value = (ushort)GetValue(LanguagePackageProperty).ToStruct<int>();
                return (OpenTypeWindowsLanguage)value;
            }
        }

        private void SetLanguage(OpenTypeWindowsLanguage value)
        {
            SetValue(LanguagePackageProperty, (int)(ushort)value);
        }

        internal override IEnumerable<GalnoRas.Metadata.Common.PropertyDescriptor> GetPackageProperties()
        {
            // Both the encoding and the language descriptors are listed, whereas the Unicode
            // record lists only the encoding.
            return new GalnoRas.Metadata.Common.PropertyDescriptor[] 
            {
                base.EncodingPackageProperty,
                base.LanguagePackageProperty,
            };
        }
    }
}
