namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// The type of audio channels.
    /// </summary>
    public sealed partial class XmpAudioChannelType : XmpClosedChoice<string>
    {
        /// <summary>
        /// Gets a recorded single channel.
        /// </summary>
        public static XmpAudioChannelType Mono
        {
            // Every access builds a new instance, so two reads never return the same reference.
            // The string is the value stored in the property.
            get { return new XmpAudioChannelType("1.0"); }
        }

        /// <summary>
        /// Gets a recorded sterio channel.
        /// </summary>
        public static XmpAudioChannelType Stereo
        {
            get { return new XmpAudioChannelType("2.0"); }
        }

        /// <summary>
        /// Gets a recorded 5.1 channel.
        /// </summary>
        public static XmpAudioChannelType Audio51
        {
            get { return new XmpAudioChannelType("5.1"); }
        }

        /// <summary>
        /// Gets a recorded 7.1 channel.
        /// </summary>
        public static XmpAudioChannelType Audio71
        {
            get { return new XmpAudioChannelType("7.1"); }
        }

        /// <summary>
        /// Gets a recorded 16.0 channel.
        /// </summary>
        public static XmpAudioChannelType Audio16Channel
        {
            get { return new XmpAudioChannelType("16.0"); }
        }

        /// <summary>
        /// Gets another type of channel.
        /// </summary>
        public static XmpAudioChannelType OtherChannel
        {
            // Covers channel layouts that none of the values above describe.
            get { return new XmpAudioChannelType("other"); }
        }
    }
}
