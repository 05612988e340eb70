using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Absent elements fall back to fixed defaults: 8000 Hz sampling, an output frequency equal to
    /// the sampling frequency, and one channel.
    /// </summary>
    public class MatroskaAudioTrack : MatroskaTrack
    {
        /// <summary>
        /// Gets the sampling frequency.
        /// </summary>
        public double SamplingFrequency => (double) GetValue(StringTable.GetTagName(-510357060)).ToStruct(8000d);

        /// <summary>
        /// Gets the output sampling frequency.
        /// </summary>
        public double OutputSamplingFrequency => GetValue(StringTable.GetTagName(-510357100)).ToStruct(SamplingFrequency);

        /// <summary>
        /// Gets the channels.
        /// </summary>
        public ulong Channels => (ulong) GetValue(StringTable.GetTagName(-510357130)).ToStruct(1L);

        /// <summary>
        /// Gets the bit depth.
        /// </summary>
        public ulong? BitDepth
        {
            get {
                // Bit depth has no default. An absent value stays null rather than becoming 0.
                var bitDepth = GetValue(StringTable.GetTagName(-510357177)).ToStruct<long>();
                return bitDepth.HasValue ? (ulong?) bitDepth.GetValueOrDefault() : null;
            }
        }
    }
}
