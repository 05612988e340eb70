/*
 * Builds a WXXX ID3v2 frame that pairs a description with a URL. The encoding, description and url
 * are kept as named entries in the base frame's value store. Serialize writes the encoding byte,
 * then the description in that encoding followed by its terminator. The URL comes last and is
 * always written as ISO-8859-1, whatever encoding was chosen.
 */
namespace GalnoRas.Metadata.Formats.Audio
{
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Exceptions;
#line 1 "Formats/Audio/ID3V2UserDefinedUrlLinkFrame.cs"
    /// <summary>
    /// User defined URL link frame.
    /// </summary>
    public sealed class ID3V2UserDefinedUrlLinkFrame : ID3V2TagFrame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ID3V2UserDefinedUrlLinkFrame"/> class.
        /// </summary>
        /// <param name="encoding">The encoding.</param>
        /// <param name="description">The description.</param>
        /// <param name="url">The URL.</param>
        public ID3V2UserDefinedUrlLinkFrame(ID3V2EncodingType encoding, string description, string url)
            : base("WXXX")
        {
            // The enum is boxed as an int after a byte cast; Encoding undoes this, and a missing
            // entry reads back as encoding 0.
            this.SetValue("encoding", (object)(int)(byte)encoding);
            this.SetValue("description", (object)description);
            this.SetValue("url", (object)url);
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
        /// Gets the url.
        /// </summary>
        public string Url
        {
            get { return this.GetValue("url").ToClass<string>(); }
        }

        internal override byte[] Serialize()
        {
            var result = new List<byte>();
            // This leading byte describes the description's encoding only, since the URL below is
            // written in a fixed encoding.
            result.Add((byte)this.Encoding);
            result.AddRange(Id3TextCodec.EncodeText(this.Description, this.Encoding));
            // The terminator matches the description's encoding, so a reader knows where the
            // description stops and the URL bytes begin.
            result.AddRange(Id3TextCodec.GetTerminator(this.Encoding));
            // The URL ignores this.Encoding. With any encoding other than ISO-8859-1, the
            // description and its terminator use that encoding, but the URL bytes are still
            // ISO-8859-1.
            result.AddRange(Id3TextCodec.EncodeText(this.Url, ID3V2EncodingType.ISO88591));
            return result.ToArray();
        }

        internal override bool IsEquivalentTo(ID3V2TagFrame obj)
        {
            if (!base.IsEquivalentTo(obj))
            {
                var frame = (ID3V2UserDefinedUrlLinkFrame)obj;

                return this.Description != frame.Description;
            }

            return false;
        }
    }
}
