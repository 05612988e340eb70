using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a tracked (revised) change of a word processing file (DOCX).
    /// </summary>
    public sealed class WordProcessingRevision : CustomPackage
    {
        /// <summary>
        /// Gets the revision author.
        /// </summary>
        public string Author
        {
            get { return GetValue(StringTable.GetTagName(-510290391)).ToClass<string>(); }
        }

        internal void SetAuthor(string author)
        {
            SetValue(StringTable.GetTagName(-510290391), (object)author);
        }

        /// <summary>
        /// Gets the revision date and time.
        /// </summary>
        public DateTime DateTime
        {
            // DateTime.MinValue is passed as the default, so this property is a plain DateTime and
            // is not nullable like the package dates.
            get { return GetValue(StringTable.GetTagName(-510290372)).ToStruct<DateTime>(DateTime.MinValue); }
        }

        internal void SetDateTime(DateTime dateTime)
        {
            SetValue(StringTable.GetTagName(-510290372), (object)dateTime);
        }

        /// <summary>
        /// Gets the revision type.
        /// </summary>
        public WordProcessingRevisionType RevisionType
        {
            // The revision type is stored as the enum's int value and cast back, with 0 passed as
            // the default. The setters are internal, so callers outside the assembly can only read
            // revisions.
            get { return (WordProcessingRevisionType)GetValue(StringTable.GetTagName(-510290411)).ToStruct<int>(0); }
        }

        internal void SetRevisionType(WordProcessingRevisionType revisionType)
        {
            SetValue(StringTable.GetTagName(-510290411), (object)(int)revisionType);
        }
    }
}
