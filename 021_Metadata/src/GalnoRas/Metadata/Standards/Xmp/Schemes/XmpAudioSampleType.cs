namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// The type of an audio sample.
    /// </summary>
    public sealed partial class XmpAudioSampleType : XmpClosedChoice<string>
    {
        /// <summary>
        /// Gets a 8 Int sample rate.
        /// </summary>
        public static XmpAudioSampleType Sample8Int
        {
            // Every access builds a new instance. The string is written to the property as is, so
            // its spelling and case must stay unchanged.
            get { return new XmpAudioSampleType("8Int"); }
        }

        /// <summary>
        /// Gets a 16 Int sample rate.
        /// </summary>
        public static XmpAudioSampleType Sample16Int
        {
            get { return new XmpAudioSampleType("16Int"); }
        }

        /// <summary>
        /// Gets a 24 Int sample rate.
        /// </summary>
        public static XmpAudioSampleType Sample24Int
        {
            get { return new XmpAudioSampleType("24Int"); }
        }

        /// <summary>
        /// Gets a 32 Int sample rate.
        /// </summary>
        public static XmpAudioSampleType Sample32Int
        {
            get { return new XmpAudioSampleType("32Int"); }
        }

        /// <summary>
        /// Gets a 32 Float sample rate.
        /// </summary>
        public static XmpAudioSampleType Sample32Float
        {
            get { return new XmpAudioSampleType("32Float"); }
        }

        /// <summary>
        /// Gets a compressed rate.
        /// </summary>
        public static XmpAudioSampleType Compressed
        {
            // Compressed and Packed name sample formats rather than bit depths.
            get { return new XmpAudioSampleType("compressed"); }
        }

        /// <summary>
        /// Gets a packed rate.
        /// </summary>
        public static XmpAudioSampleType Packed
        {
            get { return new XmpAudioSampleType("packed"); }
        }

        /// <summary>
        /// Gets another sample rate.
        /// </summary>
        public static XmpAudioSampleType Other
        {
            // Covers sample formats that none of the values above describe.
            get { return new XmpAudioSampleType("other"); }
        }
    }
}
