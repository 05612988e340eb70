using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Portable Document Format (PDF)
    /// </summary>
    [Serializable]
    public sealed class PdfFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PdfFileType() { }

        /// <summary>
        /// PdfLoadOptions is created without Format, while PdfConvertOptions gets Format = this.
        /// Both exclusion lists are empty, so Pdf is accepted as both source and target.
        /// </summary>
        private PdfFileType(string extension, string mimeType) : base(extension, Resources.PdfFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// PDF - a portable document file format developed by Adobe Systems Incorporated.
        /// </summary>
        public static readonly PdfFileType Pdf = new PdfFileType(Resources.Pdf_Extension, Resources.Pdf_MimeType);

        /// <summary>
        /// Represents the file types, which is not supported as source.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = Array.Empty<FileType>();

        /// <summary>
        /// Represents the file types, which is not supported as target.
        /// </summary>
        internal static readonly FileType[] ExcludedTargetTypes = Array.Empty<FileType>();

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new PdfLoadOptions();

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new PdfConvertOptions() { Format = this };
    }
}
