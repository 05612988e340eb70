namespace GalnoRas.Metadata.Formats.Audio
{
    using Common;
#line 1 "Formats/Audio/WavPackage.cs"
    /// <summary>
    /// Wave metadata package.
    /// </summary>
    public sealed class WavPackage : CustomPackage
    {
        /// <summary>
        /// Gets the audio format.
        /// </summary>
        public int AudioFormat
        {
            // Every getter here falls back to 0 when the value is missing, so a missing value
            // reads the same as a stored zero.
            get { return this.GetValue("AudioFormat").ToStruct<int>(0); }
        }

        /// <summary>
        /// The setters are internal, so code outside the library can only read these values.
        /// </summary>
        internal void SetAudioFormat(int value)
        {
            this.SetValue("AudioFormat", (object)value);
        }

        /// <summary>
        /// Gets the number of channels.
        /// </summary>
        public int NumberOfChannels
        {
            get { return this.GetValue("NumberOfChannels").ToStruct<int>(0); }
        }

        internal void SetNumberOfChannels(int value)
        {
            this.SetValue("NumberOfChannels", (object)value);
        }

        /// <summary>
        /// Gets the sample rate.
        /// </summary>
        public int SampleRate
        {
            get { return this.GetValue("SampleRate").ToStruct<int>(0); }
        }

        internal void SetSampleRate(int value)
        {
            this.SetValue("SampleRate", (object)value);
        }

        /// <summary>
        /// Gets the byte rate.
        /// </summary>
        public int ByteRate
        {
            // Stored as given, not derived from the other fields. For standard PCM, ByteRate
            // equals SampleRate times BlockAlign. For example, 44100 Hz stereo at 16 bits gives
            // BlockAlign 4 and ByteRate 176400.
            get { return this.GetValue("ByteRate").ToStruct<int>(0); }
        }

        internal void SetByteRate(int value)
        {
            this.SetValue("ByteRate", (object)value);
        }

        /// <summary>
        /// Gets the block align.
        /// </summary>
        public int BlockAlign
        {
            get { return this.GetValue("BlockAlign").ToStruct<int>(0); }
        }

        internal void SetBlockAlign(int value)
        {
            this.SetValue("BlockAlign", (object)value);
        }

        /// <summary>
        /// Gets the bits per sample.
        /// </summary>
        public int BitsPerSample
        {
            get { return this.GetValue("BitsPerSample").ToStruct<int>(0); }
        }

        internal void SetBitsPerSample(int value)
        {
            this.SetValue("BitsPerSample", (object)value);
        }
    }
}
