/*
 * Holds MKV metadata: EBML header, segments, tracks and tags are stored under keys through
 * internal setters and read back by typed getters. Two views are derived from the stored tracks.
 * ContentType classifies the file by the types of its tracks. SubtitleTracks filters the same
 * tracks by runtime type and works only when the package was built with isLocal set.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents additional MKV metadata.
    /// </summary>
    public class MatroskaPackage : MatroskaBasePackage
    {
        /// <summary>
        /// Fixed at construction. When false, SubtitleTracks throws instead of returning tracks.
        /// </summary>
        private readonly bool isLocal;

        internal MatroskaPackage(bool isLocal)
        {
            this.isLocal = isLocal;
        }

        /// <summary>
        /// Gets the Ebml header.
        /// </summary>
        public MatroskaEbmlHeader EbmlHeader
        {
            get { return GetValue(StringTable.GetTagName(-510356418)).ToClass<MatroskaEbmlHeader>(); }
        }

        internal void SetEbmlHeader(MatroskaEbmlHeader value)
        {
            SetValue(StringTable.GetTagName(-510356418), (object)value);
        }

        /// <summary>
        /// Gets the segments.
        /// </summary>
        public MatroskaSegment[] Segments
        {
            get { return GetValue(StringTable.GetTagName(-510356467)).ToArray<MatroskaSegment>(); }
        }

        internal void SetSegments(MatroskaSegment[] value)
        {
            SetValue(StringTable.GetTagName(-510356467), (object)value);
        }

        /// <summary>
        /// Gets the tracks collection.
        /// </summary>
        public MatroskaTrack[] Tracks
        {
            get { return GetValue(StringTable.GetTagName(-510350240)).ToArray<MatroskaTrack>(); }
        }

        internal void SetTracks(MatroskaTrack[] value)
        {
            SetValue(StringTable.GetTagName(-510350240), (object)value);
        }

        /// <summary>
        /// Gets the tags collection.
        /// </summary>
        public MatroskaTag[] Tags
        {
            get { return GetValue(StringTable.GetTagName(-510276082)).ToArray<MatroskaTag>(); }
        }

        internal void SetTags(MatroskaTag[] value)
        {
            SetValue(StringTable.GetTagName(-510276082), (object)value);
        }

        /// <summary>
        /// Gets the type of the content.
        /// </summary>
        public MatroskaContentType ContentType
        {
            get
            {
                // Stays Undefined when Tracks is null or when no track is video or audio, for
                // example a file holding only subtitle tracks.
                var res = MatroskaContentType.Undefined;

                if (Tracks != null)
                {
                    // Video takes priority over audio. Tracks [audio, video with StereoMode None]
                    // give Video, and audio is checked only when no video track exists.
                    var videoTracks = Array.FindAll(Tracks, t => t.TrackType == MatroskaTrackType.Video);
                    if (videoTracks.Length > 0)
                    {
                        res = MatroskaContentType.Video;
                        // A single video track with any stereo mode other than None turns the
                        // result into Video3D. For example, [video None, video with a stereo mode]
                        // gives Video3D.
                        if (Array.Find(videoTracks, t => t.StereoMode != MatroskaStereoMode.None) != null) res = MatroskaContentType.Video3D;
                    }
                    else if (Array.Find(Tracks, t => t.TrackType == MatroskaTrackType.Audio) != null)
                    {
                        res = MatroskaContentType.Audio;
                    }
                }

                return res;
            }
        }
        
        #region Subtitles

        /// <summary>
        /// Gets the subtitle tracks.
        /// </summary>
        public MatroskaSubtitleTrack[] SubtitleTracks
        {
            get
            {
                // The check runs before Tracks is read, so a non-local package throws even when it
                // has no tracks.
                if (!isLocal) throw ExceptionFactory2.CreateFormatException();
                
                var res = new System.Collections.Generic.List<MatroskaSubtitleTrack>();

                // A null Tracks is treated as empty, so the result is then an empty array, never
                // null.
                foreach (var track in Tracks ?? new MatroskaTrack[0])
                {
                    // Keeps tracks whose runtime type is MatroskaSubtitleTrack or a subclass of
                    // it, in their order in Tracks.
                    var subtitleTrack = track as MatroskaSubtitleTrack;
                    if (subtitleTrack != null) res.Add(subtitleTrack);
                }

                return res.ToArray();
            }
        }

        #endregion
    }
}
