/*
 * Builds a TXXX ID3v2 frame that pairs a description with a text value. The encoding, description
 * and value are stored as named entries through the base frame's SetValue, and the properties read
 * them back through GetValue. Serialize lays out the frame body in this order: one encoding byte,
 * the encoded description, that encoding's terminator, then the encoded value, all in the chosen
 * encoding.
 */
namespace GalnoRas.Metadata.Formats.Audio
{
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Exceptions;
#line 1 "Formats/Audio/ID3V2UserDefinedFrame.cs"
    /// <summary>
    /// ID3 User defined frame.
    /// </summary>
    public sealed class ID3V2UserDefinedFrame : ID3V2TagFrame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ID3V2UserDefinedFrame"/> class.
        /// </summary>
        /// <param name="encoding">The encoding.</param>
        /// <param name="description">The description.</param>
        /// <param name="value">The value.</param>
        public ID3V2UserDefinedFrame(ID3V2EncodingType encoding, string description, string value)
            : base("TXXX")
        {
            // The enum is stored boxed as an int after a byte cast. Encoding reverses this with
            // ToStruct<int>(0) and a byte cast, so a missing entry reads back as encoding 0.
            this.SetValue("encoding", (object)(int)(byte)encoding);
            this.SetValue("description", (object)description);
            this.SetValue("value", (object)value);
        }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        public ID3V2EncodingType Encoding
        {
            get { return (ID3V2EncodingType)(byte)this.GetValue("encoding").ToStruct<int>(0); }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get { return this.GetValue("description").ToClass<string>(); }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value
        {
            get { return this.GetValue("value").ToClass<string>(); }
        }

        internal override byte[] Serialize()
        {
            var result = new List<byte>();
            // The first body byte records which encoding the two text parts that follow use.
            result.Add((byte)this.Encoding);
            result.AddRange(Id3TextCodec.EncodeText(this.Description, this.Encoding));
            // The terminator marks where the description ends so the value can be found after it;
            // the value itself gets no terminator here.
            result.AddRange(Id3TextCodec.GetTerminator(this.Encoding));
            result.AddRange(Id3TextCodec.EncodeText(this.Value, this.Encoding));
            return result.ToArray();
        }

        internal override bool IsEquivalentTo(ID3V2TagFrame obj)
        {
            if (!base.IsEquivalentTo(obj))
            {
                var frame = (ID3V2UserDefinedFrame)obj;

                return this.Description != frame.Description;
            }

            return false;
        }
    }
}
