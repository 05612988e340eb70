using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Contains the specific file type information for a word processing file format.
    /// </summary>
    public class WordProcessingTypePackage : FileTypePackage
    {
        internal WordProcessingTypePackage(string mimeType, WordProcessingFormat wordProcessingFormat, string extension)
            : base(FileFormat.WordProcessing, mimeType, extension)
        {
            // The constructor is the only place that sets the format. Because the setter is
            // private, the value is read-only afterwards.
            SetWordProcessingFormat(wordProcessingFormat);
        }

        #region Public properties

        /// <summary>
        /// Gets the word processing format.
        /// </summary>
        public WordProcessingFormat WordProcessingFormat
        {
            // Stored as the enum's int value, with 0 passed as the default when it is converted
            // back.
            get { return (WordProcessingFormat)GetValue(StringTable.GetTagName(-510290439)).ToStruct<int>(0); }
        }
        #endregion

        private void SetWordProcessingFormat(WordProcessingFormat wordProcessingFormat)
        {
            SetValue(StringTable.GetTagName(-510290439), (object)(int)wordProcessingFormat);
        }
    }
}
