using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// Represents OpenType name table record for Windows metadata.
    /// </summary>
    public partial class OpenTypeWindowsNameRecord : OpenTypeBaseNameRecord
    {
        /// <summary>
        /// Gets descriptors collection for all the properties available for editing in this font metadata package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            get
            {
                // Descriptors from EnumerateBaseDescriptors are yielded first, so the two
                // Windows-only codes always come after them.
                foreach (var descriptor in EnumerateBaseDescriptors())
                {
                    yield return descriptor;
                }

                // Like the base codes, these are read-only integers. They are interpreted against
                // enum types specific to Windows records.
                yield return new PropertyDescriptor("EncodingID", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeWindowsEncoding)));
                yield return new PropertyDescriptor("LanguageID", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeWindowsLanguage)));
            }
        }
    }
}
