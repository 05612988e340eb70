using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a base ASF descriptor.
    /// </summary>
    public abstract class AsfBaseDescriptor : MetadataProperty
    {
        private readonly AsfDescriptorType contentType;
        /// <summary>
        /// The value is wrapped by PropertyValue.FromObject. The content type is kept apart from it
        /// and exposed through AsfContentType.
        /// </summary>
        internal AsfBaseDescriptor(string name, AsfDescriptorType contentType, object value) : base(name, PropertyValue.FromObject(value))
        {
            this.contentType = contentType;
        }

        /// <summary>
        /// Gets the content type of the value.
        /// </summary>
        public AsfDescriptorType AsfContentType => contentType;
    }
}
