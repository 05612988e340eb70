/*
 * Holds a file's format, MIME type and extension as metadata values keyed by string-table names:
 * the internal constructor writes each one through SetValue, and the read-only properties read it
 * back with GetValue under the same key. Descriptor listing is handed to
 * FileTypeDescriptorEnumerator.
 */
using System.Collections.Generic;

namespace GalnoRas.Metadata.Common
{
/// <summary>
    /// Represents file type package.
    /// </summary>
    public partial class FileTypePackage 
        : CustomPackage
    {
        /// <summary>
        /// Gets the file format.
        /// </summary>
        public FileFormat FileFormat
        {
            // The format is stored as an int, so it is cast back to the enum here; this key must
            // match the one used in SetFileFormat.
            get { return (Common.FileFormat)GetValue(StringTable.GetTagName(-510277302)).ToStruct<int>(0); }
        }

        private void SetFileFormat(FileFormat value)
        {
            SetValue(StringTable.GetTagName(-510277302), (object)(int)value);
        }

        /// <summary>
        /// Gets the file mime type.
        /// </summary>
        public string MimeType
        {
            get { return GetValue(StringTable.GetTagName(-510277287)).ToClass<string>(); }
        }

        private void SetMimeType(string value)
        {
            SetValue(StringTable.GetTagName(-510277287), (object)value);
        }

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        public string Extension
        {
            get { return GetValue(StringTable.GetTagName(-510277334)).ToClass<string>(); }
        }

        private void SetExtension(string value)
        {
            SetValue(StringTable.GetTagName(-510277334), (object)value);
        }

        /// <summary>
        /// The format argument is stored as the MIME type value, not as the file format.
        /// </summary>
        internal FileTypePackage(FileFormat fileFormat, string format, string extension)
            : base(Common.MetadataType.FileFormat)
        {
            SetFileFormat(fileFormat);
            SetMimeType(format);
            SetExtension(extension);
        }

        internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
        {
            return new FileTypeDescriptorEnumerator(-2);
        }
    }
}
