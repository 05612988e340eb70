using System.Collections.Generic;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents the ASF Codec.
    /// </summary>
    public partial class AsfCodec : CustomPackage
    {
        /// <summary>
        /// Gets the human-readable name of the codec.
        /// </summary>
        public string Name
        {
            get => GetValue(StringTable.GetTagName(-510350570)).ToString();
        }
        internal void SetName(string value) => SetValue(StringTable.GetTagName(-510350570), (object) value);

        /// <summary>
        /// Gets the type of informational content contained in the codec list object.
        /// </summary>
        public AsfCodecType CodecType
        {
            get => (AsfCodecType)(ushort) GetValue(StringTable.GetTagName(-510350589)).ToStruct<int>(0);
        }
        /// <summary>
        /// Stored as the int form of the ushort code. The getter reads it with ToStruct&lt;int&gt;,
        /// where an absent entry gives 0, and narrows to ushort before casting to AsfCodecType.
        /// </summary>
        internal void SetCodecType(AsfCodecType value) => SetValue(StringTable.GetTagName(-510350589), (object) (int) (ushort) value);

        /// <summary>
        /// Gets the human-readable description of the codec.
        /// </summary>
        public string Description
        {
            get => GetValue(StringTable.GetTagName(-510350615)).ToString();
        }
        internal void SetDescription(string value) => SetValue(StringTable.GetTagName(-510350615), (object) value);

        /// <summary>
        /// Gets the codec’s information in opaque form.
        /// </summary>
        public string Information
        {
            get => GetValue(StringTable.GetTagName(-510350651)).ToString();
        }
        internal void SetInformation(string value) => SetValue(StringTable.GetTagName(-510350651), (object) value);

        internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
        {
            return new AsfCodecDescriptors(-2);
        }
    }
}
