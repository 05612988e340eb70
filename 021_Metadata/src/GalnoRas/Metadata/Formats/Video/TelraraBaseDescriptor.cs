using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a base TELRARA descriptor.
    /// </summary>
    public abstract class TelraraBaseDescriptor : MetadataProperty
    {
        private readonly TelraraDescriptorType contentType;
        /// <summary>
        /// The value is wrapped by PropertyValue.FromObject. The content type is kept apart from it
        /// and exposed through TelraraContentType.
        /// </summary>
        internal TelraraBaseDescriptor(string name, TelraraDescriptorType contentType, object value) : base(name, PropertyValue.FromObject(value))
        {
            this.contentType = contentType;
        }

        /// <summary>
        /// Gets the content type of the value.
        /// </summary>
        public TelraraDescriptorType TelraraContentType => contentType;
    }
}
