using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents the ID3 v2 private tag frame.
    /// </summary>
    public sealed class ID3V2PrivateFrame : ID3V2TagFrame  
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ID3V2PrivateFrame"/> class.
        /// </summary>
        /// <param name="ownerIdentifier">The owner identifier.</param>
        /// <param name="data">The data.</param>
        public ID3V2PrivateFrame(String ownerIdentifier, byte[] data) : base(StringTable.GetTagName(-510283428))
        {
            SetValue(StringTable.GetTagName(-510283479), (object)ownerIdentifier);
            SetValue(StringTable.GetTagName(-510283513), (object)data);
        }

        /// <summary>
        /// Gets the owner identifier.
        /// </summary>
        public string OwnerIdentifier => GetValue(StringTable.GetTagName(-510283479)).ToClass<string>();
        /// <summary>
        /// Gets the binary data.
        /// </summary>
        public byte[] BinaryData => GetValue(StringTable.GetTagName(-510283513)).ToArray<byte>();

        /// <summary>
        /// Layout: owner identifier in Latin1 ended by one zero byte, then the raw data up to the
        /// end of the frame. With null data, only the identifier and its zero byte are written.
        /// </summary>
        internal override byte[] Serialize()
        {
            var lst = new List<byte>();
            lst.AddRange(Id3TextCodec.EncodeText(OwnerIdentifier, ID3V2EncodingType.Latin1));
            lst.Add(0);
            if (BinaryData != null)
            {
                lst.AddRange(BinaryData);
            }
            return lst.ToArray();
        }

        internal override bool IsEquivalentTo(ID3V2TagFrame obj)
        {
            return true;
        }
    }
}
