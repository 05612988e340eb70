using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents word processing formats.
    /// </summary>
    [Serializable]
    public sealed class WordProcessingFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public WordProcessingFileType() { }

        /// <summary>
        /// Nothing is excluded in either direction for word processing, and both lists are empty
        /// arrays rather than null.
        /// </summary>
        private WordProcessingFileType(string extension, string mimeType) : base(extension, Resources.WordProcessingFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// DOC - the standard for Microsoft Word.
        /// </summary>
        public static readonly WordProcessingFileType Doc = new WordProcessingFileType(Resources.Doc_Extension, Resources.Doc_MimeType);

        /// <summary>
        /// DOCM - the Office Word macro-enabled document format.
        /// </summary>
        public static readonly WordProcessingFileType Docm = new WordProcessingFileType(Resources.Docm_Extension, Resources.Docm_MimeType);

        /// <summary>
        /// DOCX - the Office Open XML WordProcessingML (macro-free).
        /// </summary>
        public static readonly WordProcessingFileType Docx = new WordProcessingFileType(Resources.Docx_Extension, Resources.Docx_MimeType);

        /// <summary>
        /// DOT - the Microsoft Word Template format.
        /// </summary>
        public static readonly WordProcessingFileType Dot = new WordProcessingFileType(Resources.Dot_Extension, Resources.Dot_MimeType);

        /// <summary>
        /// DOTM - the Office Word macro-enabled document template format.
        /// </summary>
        public static readonly WordProcessingFileType Dotm = new WordProcessingFileType(Resources.Dotm_Extension, Resources.Dotm_MimeType);

        /// <summary>
        /// DOTX - the Office Word 2007 XML document template format.
        /// </summary>
        public static readonly WordProcessingFileType Dotx = new WordProcessingFileType(Resources.Dotx_Extension, Resources.Dotx_MimeType);

        /// <summary>
        /// RTF - the Rich Text Format.
        /// </summary>
        public static readonly WordProcessingFileType Rtf = new WordProcessingFileType(Resources.Rtf_Extension, Resources.Rtf_MimeType);

        /// <summary>
        /// ODT - the OpenOffice.org text document format.
        /// </summary>
        public static readonly WordProcessingFileType Odt = new WordProcessingFileType(Resources.Odt_Extension, Resources.Odt_MimeType);

        /// <summary>
        /// OTT - the OpenOffice.org document template format.
        /// </summary>
        public static readonly WordProcessingFileType Ott = new WordProcessingFileType(Resources.Ott_Extension, Resources.Ott_MimeType);

        /// <summary>
        /// TXT - the plain text format.
        /// </summary>
        public static readonly WordProcessingFileType Txt = new WordProcessingFileType(Resources.Txt_Extension, Resources.Txt_MimeType);

        /// <summary>
        /// MD - the popular markup language.
        /// </summary>
        public static readonly WordProcessingFileType Md = new WordProcessingFileType(Resources.Md_Extension, Resources.Md_MimeType);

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
        internal override LoadOptions CreateLoadOptions()
        {
            // Txt alone gets dedicated load options.
            if (this == Txt)
            {
                // TxtLoadOptions is returned without Format being set.
                return new TxtLoadOptions();
            }
            // Every other word processing type, including Md, uses the generic options with Format
            // set.
            return new WordProcessingLoadOptions() { Format = this };
        }

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new WordProcessingConvertOptions() { Format = this };
    }
}
