using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    /// Represents video file formats.
    /// </summary>
    [Serializable]
    public sealed class VideoFileType : FileType
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public VideoFileType() { }

        /// <summary>
        /// Video types declare no exclusion lists. Both the load and convert options carry this
        /// entry as Format.
        /// </summary>
        private VideoFileType(string extension, string mimeType) : base(extension, Resources.VideoFormatFamily, mimeType)
        {
        }

        /// <summary>
        /// MP4 - the MPEG-4 has been designed for delivery of audio and video-based multimedia over the Internet.
        /// </summary>
        public static readonly VideoFileType Mp4 = new VideoFileType(Resources.Mp4_Extension, Resources.Mp4_MimeType);

        /// <summary>
        /// AVI - the Audio Video Interleave, has been developed by Microsoft as a container format for media.
        /// </summary>
        public static readonly VideoFileType Avi = new VideoFileType(Resources.Avi_Extension, Resources.Avi_MimeType);

        /// <summary>
        /// FLV - the Adobe Flash Video format represents a container format for video transmission.
        /// </summary>
        public static readonly VideoFileType Flv = new VideoFileType(Resources.Flv_Extension, Resources.Flv_MimeType);

        /// <summary>
        /// MKV - the Matroska Multimedia Container format supports multimedia formats like audio, picture, subtitle tracks.
        /// </summary>
        public static readonly VideoFileType Mkv = new VideoFileType(Resources.Mkv_Extension, Resources.Mkv_MimeType);

        /// <summary>
        /// MOV - the QuickTime Movie file format, developed by Apple Inc.
        /// </summary>
        public static readonly VideoFileType Mov = new VideoFileType(Resources.Mov_Extension, Resources.Mov_MimeType);

        /// <summary>
        /// WEBM - the Google Chrome media container format.
        /// </summary>
        public static readonly VideoFileType Webm = new VideoFileType(Resources.Webm_Extension, Resources.Webm_MimeType);

        /// <summary>
        /// WMV - the Windows Media Video format.
        /// </summary>
        public static readonly VideoFileType Wmv = new VideoFileType(Resources.Wmv_Extension, Resources.Wmv_MimeType);

        /// <summary>
        /// Gets load options based on the current file type.
        /// </summary>
        /// <returns>Load options.</returns>
        internal override LoadOptions CreateLoadOptions() => new VideoLoadOptions() { Format = this };

        /// <summary>
        /// Gets convert options based on the current file type.
        /// </summary>
        /// <returns>Convert options.</returns>
        internal override ConvertOptions CreateConvertOptions() => new VideoConvertOptions() { Format = this };
    }
}
