using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents FLV header.
    /// </summary>
    public class FlvHeader : CustomPackage
    {
        /// <summary>
        /// Gets the version of the FLV file.
        /// </summary>
        public byte Version => (byte) GetValue(StringTable.GetTagName(-510283097)).ToStruct(0);
        internal void SetVersion(byte value)
        {
            SetValue(StringTable.GetTagName(-510283097), (object)value);
        }

        /// <summary>
        /// Gets the flag if this file has metadata, indicating the presence of absence
        /// of audio/video streams.
        /// </summary>
        public byte TypeFlags => (byte) GetValue(StringTable.GetTagName(-510351322)).ToStruct(0);

        /// <summary>
        /// HasAudioTags tests bit 0x04 and HasVideoTags tests bit 0x01 of this byte. For example, 5
        /// sets both, 4 means audio only and 1 means video only. Other bits affect neither.
        /// </summary>
        internal void SetTypeFlags(byte value)
        {
            SetValue(StringTable.GetTagName(-510351322), (object)value);
        }

        /// <summary>
        /// Gets a value to indicate if this file has audio tags.
        /// </summary>
        public bool HasAudioTags => (TypeFlags & 4) != 0;

        /// <summary>
        /// Gets a value to indicate if this file has video tags.
        /// </summary>
        public bool HasVideoTags => (TypeFlags & 1) != 0;
    }
}
