/*
 * Keeps one word-processing comment's id, author, initials, text and creation date as named values
 * in the CustomPackage base store, not in fields of its own. Each property reads with GetValue and
 * writes with SetValue under a tag name that StringTable looks up from a fixed number, so a getter
 * and its setter share a value only while both pass the same number. The internal constructor
 * fills all five values at once.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents MS Word 6-2003 and 2007+ comment.
    /// </summary>
    public sealed partial class WordProcessingComment : CustomPackage
    {
        internal WordProcessingComment(int id, string author, string initials, string text, DateTime createdDate)
            : base(MetadataType.WordProcessing)
        {
            // Id has no setter, so its value goes in through SetId, while the other four values go
            // in through their public setters.
            SetId(id);
            Author = author;
            Initials = initials;
            Text = text;
            CreatedDate = createdDate;
        }

        /// <summary>
        /// Identifier.
        /// </summary>
        public int Id
        {
            // This reads under the same tag number that SetId writes, so changing one of the two
            // numbers alone splits them into separate entries.
            get { return GetValue(StringTable.GetTagName(-510290183)).ToStruct<int>(0); }
        }

        internal void SetId(int id)
        {
            SetValue(StringTable.GetTagName(-510290183), (object)id);
        }

        /// <summary>
        /// Author name.
        /// </summary>
        public string Author
        {
            get { return GetValue(StringTable.GetTagName(-510284903)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510284903), (object)value); }
        }

        /// <summary>
        /// Author initials.
        /// </summary>
        public string Initials
        {
            get { return GetValue(StringTable.GetTagName(-510290231)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510290231), (object)value); }
        }

        /// <summary>
        /// Comment text.
        /// </summary>
        public string Text
        {
            get { return GetValue(StringTable.GetTagName(-510285021)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510285021), (object)value); }
        }

        /// <summary>
        /// Date of creation.
        /// </summary>
        public DateTime CreatedDate
        {
            get { return GetValue(StringTable.GetTagName(-510290267)).ToStruct<DateTime>(DateTime.MinValue); }
            set { SetValue(StringTable.GetTagName(-510290267), (object)value); }
        }
    }
}
