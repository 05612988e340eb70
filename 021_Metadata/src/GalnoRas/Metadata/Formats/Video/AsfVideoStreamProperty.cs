using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents bitmap structure (if stream type is video).
    /// </summary>
    public class AsfVideoStreamProperty : AsfBaseStreamProperty
    {
        /// <summary>
        /// Gets the image width.
        /// </summary>
        public uint ImageWidth => (uint)GetValue(StringTable.GetTagName(-510350745)).ToStruct(0);

        /// <summary>
        /// All four setters store the value as int. In the default unchecked context a value above
        /// int.MaxValue, e.g. 3,000,000,000, is stored as -1,294,967,296, and the getter's uint
        /// cast gives back 3,000,000,000.
        /// </summary>
        internal void SetImageWidth(uint value)
        {
            SetValue(StringTable.GetTagName(-510350745), (object)(int)value);
        }

        /// <summary>
        /// Gets the image height.
        /// </summary>
        public uint ImageHeight => (uint)GetValue(StringTable.GetTagName(-510350706)).ToStruct(0);

        internal void SetImageHeight(uint value)
        {
            SetValue(StringTable.GetTagName(-510350706), (object)(int)value);
        }

        /// <summary>
        /// Gets the compression.
        /// </summary>
        /// <value>
        /// The compression type.
        /// </value>
        public uint Compression => (uint)GetValue(StringTable.GetTagName(-510350867)).ToStruct(0);

        internal void SetCompression(uint value)
        {
            SetValue(StringTable.GetTagName(-510350867), (object)(int)value);
        }

        /// <summary>
        /// Gets the bits per pixels.
        /// </summary>
        /// <value>
        /// The bits per pixels
        /// </value>
        public uint BitsPerPixels => (uint)GetValue(StringTable.GetTagName(-510350665)).ToStruct(0);

        internal void SetBitsPerPixels(uint value)
        {
            SetValue(StringTable.GetTagName(-510350665), (object)(int)value);
        }
    }
}
