using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents object that describes PDF attachment.
    /// </summary>
    public class PdfAttachment : CustomPackage
    {
        /// <summary>
        /// Gets the attacment filename.
        /// </summary>
        public string Name
        {
            get { return GetValue(StringTable.GetTagName(-510286485)).ToClass<string>(); }
        }

        /// <summary>
        /// Internal setters keep attachment data read-only outside this assembly. Each setter
        /// writes under the tag name its getter reads.
        /// </summary>
        internal void SetName(string name)
        {
            SetValue(StringTable.GetTagName(-510286485), (object)name);
        }

        /// <summary>
        /// Gets the attachment description.
        /// </summary>
        public string Description
        {
            get { return GetValue(StringTable.GetTagName(-510286466)).ToClass<string>(); }
        }

        /// <summary>
        /// Name and description use separate keys. Mixing up a getter's key and its setter's key
        /// would silently swap the values.
        /// </summary>
        internal void SetDescription(string description)
        {
            SetValue(StringTable.GetTagName(-510286466), (object)description);
        }

        /// <summary>
        /// Gets the attachment MIME type.
        /// </summary>
        public string MimeType
        {
            get { return GetValue(StringTable.GetTagName(-510286502)).ToClass<string>(); }
        }

        internal void SetMimeType(string mimeType)
        {
            SetValue(StringTable.GetTagName(-510286502), (object)mimeType);
        }
    }
}
