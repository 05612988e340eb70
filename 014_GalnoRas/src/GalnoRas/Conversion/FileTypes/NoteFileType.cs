using System.Diagnostics.CodeAnalysis;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents Note file formats.
    /// </summary>
    public sealed class NoteFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public NoteFileType() { }

        /// <summary>
        /// Note types define no exclusion lists and no convert options. CreateLoadOptions returns
        /// NoteLoadOptions without setting Format, so the single One entry is not recorded on the
        /// options.
        /// </summary>
        private NoteFileType(string extension, string mimeType) : base(extension, Resources.NoteFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// ONE - File extension for note documents.
        /// </summary>
        public static readonly NoteFileType One = new NoteFileType(Resources.One_Extension, Resources.One_MimeType);

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new NoteLoadOptions();
    }
}
