using System;
using System.Diagnostics.CodeAnalysis;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents a Publisher file format.
    /// </summary>
    [Serializable]
    public sealed class PublisherFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PublisherFileType() { }

        /// <summary>
        /// Only load options are overridden, and PublisherLoadOptions does not receive Format. Both
        /// exclusion lists are empty arrays rather than null, so callers can enumerate them without
        /// checks.
        /// </summary>
        private PublisherFileType(string extension, string mimeType) : base(extension, Resources.PublisherFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// PUB - Microsoft Publisher document extension.
        /// </summary>
        public static readonly PublisherFileType Pub = new PublisherFileType(Resources.Pub_Extension, Resources.Pub_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as source.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = new FileType[0];
        
        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = new FileType[0];

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new PublisherLoadOptions();
    }
}
