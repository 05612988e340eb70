using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents options for conversion of the video document.
    /// </summary>
    [Serializable]
    public class VideoConvertOptions : ConvertOptions<VideoFileType>
    {
        /// <summary>
        /// Gets or sets output video format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public new VideoFileType Format { get; set; }

        /// <summary>
        /// Gets or sets option to export audio only.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? ExtractAudioOnly { get; set; }

        /// <summary>
        /// Gets or sets audio output file format.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public AudioFileType AudioFormat { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The base components are not included. Format and the audio settings alone decide
            // equality.
            yield return Format;
            yield return ExtractAudioOnly;
            // AudioFormat is compared even when ExtractAudioOnly is false or null, so an unused
            // audio format still makes two instances unequal.
            yield return AudioFormat;
        }
    }
}
