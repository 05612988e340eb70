using System.Globalization;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents an ASF metadata descriptor.
    /// </summary>
    public sealed class AsfMetadataDescriptor : AsfBaseDescriptor
    {
        private readonly string languageCode;
        private readonly ushort streamNumber;
        private string originalName;
        internal AsfMetadataDescriptor(AsfDescriptor contentDescriptor, string language)
            : base(BuildName(contentDescriptor, language), contentDescriptor.GetDescriptorType(), contentDescriptor.GetDescriptorValue())
        {
            languageCode = language;
            streamNumber = contentDescriptor.GetIdentifier();
            // Name carries the language and stream suffix, so the plain descriptor name is kept
            // here.
            SetOriginalName(contentDescriptor.GetName());
        }

        /// <summary>
        /// Gets the ISO 639 3-character code representing the stream language.
        /// </summary>
        public string Language => languageCode;

        /// <summary>
        /// Gets the stream number.
        /// </summary>
        public ushort StreamNumber => streamNumber;

        /// <summary>
        /// Gets the original name of the descriptor.
        /// </summary>
        public string OriginalName => originalName;

        private void SetOriginalName(string value)
        {
            originalName = value;
        }

        /// <summary>
        /// Builds names like "Title [en-us: 2]", so same-named descriptors for different languages
        /// or streams stay distinct when the collection keys them by Name.
        /// </summary>
        private static string BuildName(AsfDescriptor contentDescriptor, string lng)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} [{1}: {2}]", contentDescriptor.GetName(), lng, contentDescriptor.GetIdentifier());
        }
    }
}
