using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents the tag frame containing attached picture.
    /// </summary>
    public sealed class ID3V2AttachedPictureFrame : ID3V2TagFrame  
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ID3V2AttachedPictureFrame"/> class.
        /// </summary>
        /// <param name="encoding">The description encoding.</param>
        /// <param name="mimeType">The MIME type of picture data.</param>
        /// <param name="pictureType">Type of the attached picture.</param>
        /// <param name="description">The attached picture description.</param>
        /// <param name="pictureData">The picture data.</param>
        public ID3V2AttachedPictureFrame(ID3V2EncodingType encoding, String mimeType, ID3V2AttachedPictureType pictureType, String description, byte[] pictureData) :
            base(StringTable.GetTagName(-510283119)) 
        {
            // The enums are stored as ints that have been through a byte, so the getters' byte
            // casts round-trip them.
            SetValue(StringTable.GetTagName(-510283106), (object)(int)(byte)encoding);
            SetValue(StringTable.GetTagName(-510283149), (object)mimeType);
            SetValue(StringTable.GetTagName(-510283200), (object)(int)(byte)pictureType);
            SetValue(StringTable.GetTagName(-510283174), (object)description);
            SetValue(StringTable.GetTagName(-510283220), (object)pictureData);
        }

        /// <summary>
        /// Gets the description encoding.
        /// </summary>
        public ID3V2EncodingType DescriptionEncoding => (ID3V2EncodingType)(byte)GetValue(StringTable.GetTagName(-510283106)).ToStruct<int>(0);
        /// <summary>
        /// Gets the MIME type of picture data.
        /// </summary>
        public string MimeType => GetValue(StringTable.GetTagName(-510283149)).ToClass<string>();
        /// <summary>
        /// Gets the type of the attached picture.
        /// </summary>
        public ID3V2AttachedPictureType AttachedPictureType => (ID3V2AttachedPictureType)(byte)GetValue(StringTable.GetTagName(-510283200)).ToStruct<int>(0);
        /// <summary>
        /// Gets the attached picture description.
        /// </summary>
        public string Description => GetValue(StringTable.GetTagName(-510283174)).ToClass<string>();
        /// <summary>
        /// Gets the attached picture binary data.
        /// </summary>
        public byte[] PictureData => GetValue(StringTable.GetTagName(-510283220)).ToArray<byte>();

        /// <summary>
        /// Layout: encoding byte, MIME type in Latin1, one zero byte, picture type byte, then the
        /// description in its own encoding with that encoding's terminator. The picture bytes come
        /// last and carry no length or terminator.
        /// </summary>
        internal override byte[] Serialize()
        {
            var lst = new List<byte>();
            lst.Add((byte)DescriptionEncoding);
            lst.AddRange(Id3TextCodec.EncodeText(MimeType, ID3V2EncodingType.Latin1));
            // A single zero byte ends the MIME type, because it is always written as Latin1
            // whatever DescriptionEncoding is.
            lst.Add(0);
            lst.Add((byte)AttachedPictureType);
            lst.AddRange(Id3TextCodec.EncodeText(Description, DescriptionEncoding));
            lst.AddRange(Id3TextCodec.GetTerminator(DescriptionEncoding));
            // With no picture data, the output ends right after the description terminator.
            if (PictureData != null)
            {
                lst.AddRange(PictureData);
            }
            return lst.ToArray();
        }

        internal override bool IsEquivalentTo(ID3V2TagFrame obj)
        {
            if (!base.IsEquivalentTo(obj))
            {
                var compFrame = (ID3V2AttachedPictureFrame)obj;
                return this.Description != compFrame.Description &&
                    (this.AttachedPictureType != compFrame.AttachedPictureType ||
                    this.AttachedPictureType != ID3V2AttachedPictureType.FileIcon32X32 &&
                    this.AttachedPictureType != ID3V2AttachedPictureType.OtherFileIcon);
            }
            return false;
        }
    }
}
