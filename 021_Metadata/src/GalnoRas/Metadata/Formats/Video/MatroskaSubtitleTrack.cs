using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents MKV Subtitle track.
    /// </summary>
    public class MatroskaSubtitleTrack : MatroskaTrack
    {
        /// <summary>
        /// Gets the subtitle records.
        /// </summary>
        public MatroskaSubtitle[] Subtitles
        {
            get => GetValue(StringTable.GetTagName(-510354568)).ToArray<MatroskaSubtitle>();
        }

        /// <summary>
        /// Replaces the whole subtitle list; Subtitles reads it back under the same name.
        /// </summary>
        internal void SetSubtitles(MatroskaSubtitle[] value)
        {
            SetValue(StringTable.GetTagName(-510354568), (object)value);
        }
    }
}
