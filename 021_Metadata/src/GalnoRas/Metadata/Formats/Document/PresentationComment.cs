using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents object that describes presentation comment.
    /// </summary>
    public sealed class PresentationComment : CustomPackage
    {
        /// <summary>
        /// Gets an author of the comment/revision.
        /// </summary>
        public string Author
        {
            get { return GetValue(StringTable.GetTagName(-510284903)).ToClass<string>(); }
        }

        /// <summary>
        /// Setters are internal, so the comment is read-only outside this assembly.
        /// </summary>
        internal void SetAuthor(string author)
        {
            SetValue(StringTable.GetTagName(-510284903), (object)author);
        }

        /// <summary>
        /// Gets the date/time of comment/revision was created.
        /// </summary>
        public DateTime CreatedTime
        {
            // An unset creation time reads as DateTime.MinValue, not null, so callers must test
            // for that value.
            get { return GetValue(StringTable.GetTagName(-510284947)).ToStruct(DateTime.MinValue); }
        }

        internal void SetCreatedTime(DateTime createdTime)
        {
            SetValue(StringTable.GetTagName(-510284947), (object)createdTime);
        }

        /// <summary>
        /// Gets the number of comment/revision is found.
        /// </summary>
        public int SlideNumber
        {
            // An unset slide number reads as 0, because default(int) is the fallback.
            get { return GetValue(StringTable.GetTagName(-510284988)).ToStruct(default(int)); }
        }

        internal void SetSlideNumber(int slideNumber)
        {
            SetValue(StringTable.GetTagName(-510284988), (object)slideNumber);
        }

        /// <summary>
        /// Gets the text content of the comment.
        /// </summary>
        public string Text
        {
            get { return GetValue(StringTable.GetTagName(-510285021)).ToClass<string>(); }
        }

        /// <summary>
        /// Text is stored under its own tag, separate from the author key, so each getter returns
        /// only what its own setter wrote.
        /// </summary>
        internal void SetText(string text)
        {
            SetValue(StringTable.GetTagName(-510285021), (object)text);
        }
    }
}
