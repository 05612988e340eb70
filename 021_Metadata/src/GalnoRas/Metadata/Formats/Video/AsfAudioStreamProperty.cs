using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents the ASF audio stream properties.
    /// </summary>
    public class AsfAudioStreamProperty : AsfBaseStreamProperty
    {
        /// <summary>
        /// [Read-Only] Gets the waveformat of the Windows Media audio codec for this stream. The default wFormatTag value is Unknown.
        /// </summary>
        public ushort FormatTag => (ushort)GetValue(StringTable.GetTagName(-510352353)).ToStruct<int>(0);

        internal void SetFormatTag(ushort value) => SetValue(StringTable.GetTagName(-510352353), (object) value);

        /// <summary>
        /// [Read-Only] Gets the number of channels of audio.
        /// </summary>
        public ushort Channels => (ushort)GetValue(StringTable.GetTagName(-510305423)).ToStruct<int>(0);

        internal void SetChannels(ushort value) => SetValue(StringTable.GetTagName(-510305423), (object) value);

        /// <summary>
        /// [Read-Only] Gets the sample rate, in samples per second (hertz), that each channel should be encoded at.
        /// </summary>
        public uint SamplesPerSecond => (uint)GetValue(StringTable.GetTagName(-510350350)).ToStruct<int>(0);

        /// <summary>
        /// Stored as int to match the getter's ToStruct&lt;int&gt;. The unchecked cast turns values
        /// above 2147483647 negative, and the getter's uint cast restores them, so 4294967295
        /// round-trips through -1.
        /// </summary>
        internal void SetSamplesPerSecond(uint value) => SetValue(StringTable.GetTagName(-510350350), (object) (int) value);

        /// <summary>
        /// [Read-Only] Gets the number of bits per sample.
        /// </summary>
        public ushort BitsPerSample => (ushort)GetValue(StringTable.GetTagName(-510350386)).ToStruct<int>(0);

        internal void SetBitsPerSample(ushort value) => SetValue(StringTable.GetTagName(-510350386), (object) value);
    }
}
