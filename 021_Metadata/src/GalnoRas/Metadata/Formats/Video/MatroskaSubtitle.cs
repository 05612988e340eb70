using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents additional specific MKV Subtitle metadata.
    /// </summary>
    public class MatroskaSubtitle : MatroskaBasePackage
    {
        /// <summary>
        /// The three values are written only here, since the setters are private.
        /// </summary>
        internal MatroskaSubtitle(TimeSpan timecode, TimeSpan duration, string text)
        {
            Timecode = timecode;
            Duration = duration;
            Text = text;
        }

        /// <summary>
        /// Gets the absolute timecode.
        /// </summary>
        public TimeSpan Timecode
        {
            // TimeSpan.MinValue, not zero, marks an unset timecode or duration.
            get => GetValue(StringTable.GetTagName(-510354590)).ToStruct(TimeSpan.MinValue);

            private set => SetValue(StringTable.GetTagName(-510354590), (object)value);
        }

        /// <summary>
        /// Gets the subtitle duration.
        /// </summary>
        public TimeSpan Duration
        {
            get => GetValue(StringTable.GetTagName(-510305351)).ToStruct(TimeSpan.MinValue);

            private set => SetValue(StringTable.GetTagName(-510305351), (object)value);
        }

        /// <summary>
        /// Gets the subtitle text.
        /// </summary>
        public string Text
        {
            get => GetValue(StringTable.GetTagName(-510354573)).ToString();

            private set => SetValue(StringTable.GetTagName(-510354573), (object)value);
        }
    }
}
