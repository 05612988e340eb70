using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents AVI header (AVIH chunk).
    /// </summary>
    public sealed class AviHeader : CustomPackage
    {
        /// <summary>
        /// Gets the microseconds per frame.
        /// </summary>
        /// <value>
        /// The microseconds per frame.
        /// </value>
        public int MicroSecPerFrame => GetValue(StringTable.GetTagName(-510350971)).ToStruct(0);

        /// <summary>
        /// Initializes a new instance of the <see cref="T:GalnoRas.Metadata.Formats.Video.AviHeader" /> class.
        /// </summary>
        internal AviHeader(CounterBlock block) : base(MetadataType.Avi)
        {
            // A null block leaves every value unset, so all getters, AviHeaderFlags included,
            // return 0.
            if (block == null)
            {
                return;
            }

            // The block's values map to the header fields by position. The fourth is not set here
            // but last, as the flags. Each call writes its own name, so the order of these calls
            // does not matter.
            SetMicroSecPerFrame(block.FirstValue());
            SetMaxBytesPerSec(block.SecondValue());
            SetPaddingGranularity(block.ThirdValue());
            SetTotalFrames(block.FifthValue());
            SetInitialFrames(block.SixthValue());
            SetStreams(block.SeventhValue());
            SetSuggestedBufferSize(block.EighthValue());
            SetWidth(block.NinthValue());
            SetHeight(block.TenthValue());
            // The fourth value has no setter of its own; it goes under the name that
            // AviHeaderFlags reads and casts to the enum.
            SetValue(StringTable.GetTagName(-510350888), (object)block.FourthValue());
        }

        /// <summary>
        /// The frame rate follows as 1,000,000 divided by this value, e.g. 40,000 gives 25 frames
        /// per second.
        /// </summary>
        internal void SetMicroSecPerFrame(int value)
        {
            SetValue(StringTable.GetTagName(-510350971), (object)value);
        }

        /// <summary>
        /// Gets the maximum bytes per second.
        /// </summary>
        /// <value>
        /// The maximum bytes per second.
        /// </value>
        public int MaxBytesPerSec => GetValue(StringTable.GetTagName(-510350948)).ToStruct(0);

        internal void SetMaxBytesPerSec(int value)
        {
            SetValue(StringTable.GetTagName(-510350948), (object)value);
        }

        /// <summary>
        /// Gets the padding granularity.
        /// </summary>
        /// <value>
        /// The padding granularity.
        /// </value>
        public int PaddingGranularity => GetValue(StringTable.GetTagName(-510350987)).ToStruct(0);

        internal void SetPaddingGranularity(int value)
        {
            SetValue(StringTable.GetTagName(-510350987), (object)value);
        }

        /// <summary>
        /// Gets the avi header flags.
        /// </summary>
        public AviHeaderFlags AviHeaderFlags => (AviHeaderFlags) GetValue(StringTable.GetTagName(-510350888)).ToStruct(0);

        /// <summary>
        /// Gets the total frames.
        /// </summary>
        /// <value>
        /// The total frames.
        /// </value>
        public int TotalFrames => GetValue(StringTable.GetTagName(-510351022)).ToStruct(0);

        /// <summary>
        /// With MicroSecPerFrame this gives the running time, e.g. 250 frames at 40,000
        /// microseconds each is 10,000,000 microseconds, or 10 seconds.
        /// </summary>
        internal void SetTotalFrames(int value)
        {
            SetValue(StringTable.GetTagName(-510351022), (object)value);
        }

        /// <summary>
        /// Gets the initial frames.
        /// </summary>
        /// <value>
        /// The initial frames.
        /// </value>
        public int InitialFrames => GetValue(StringTable.GetTagName(-510351066)).ToStruct(0);

        internal void SetInitialFrames(int value)
        {
            SetValue(StringTable.GetTagName(-510351066), (object)value);
        }

        /// <summary>
        /// Gets the streams.
        /// </summary>
        /// <value>
        /// The streams.
        /// </value>
        public int Streams => GetValue(StringTable.GetTagName(-510351048)).ToStruct(0);

        internal void SetStreams(int value)
        {
            SetValue(StringTable.GetTagName(-510351048), (object)value);
        }

        /// <summary>
        /// Gets the size of the suggested buffer.
        /// </summary>
        /// <value>
        /// The size of the suggested buffer.
        /// </value>
        public int SuggestedBufferSize => GetValue(StringTable.GetTagName(-510351096)).ToStruct(0);

        internal void SetSuggestedBufferSize(int value)
        {
            SetValue(StringTable.GetTagName(-510351096), (object)value);
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int Width => GetValue(StringTable.GetTagName(-510350917)).ToStruct(0);

        internal void SetWidth(int value)
        {
            SetValue(StringTable.GetTagName(-510350917), (object)value);
        }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public int Height => GetValue(StringTable.GetTagName(-510350934)).ToStruct(0);

        internal void SetHeight(int value)
        {
            SetValue(StringTable.GetTagName(-510350934), (object)value);
        }
    }
}
