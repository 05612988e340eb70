namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    #pragma warning disable 1591

    /// <summary>
    /// Allows to set options and convert <seealso cref="VideoFileType">VideoFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public sealed partial class VideoConvertOptions : ConvertOptions<VideoFileType>
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Video options are equal when the format, the audio-only flag and the audio format
            // all match.
            yield return Format;
            yield return ExtractAudioOnly;
            yield return AudioFormat;
        }
    }
}
