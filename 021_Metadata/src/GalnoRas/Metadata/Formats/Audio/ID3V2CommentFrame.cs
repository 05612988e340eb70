using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents the ID3 v2 comment frame.
    /// </summary>
    public sealed class ID3V2CommentFrame : ID3V2TagFrame 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ID3V2CommentFrame"/> class.
        /// </summary>
        /// <param name="encoding">The comment encoding.</param>
        /// <param name="language">The language code.</param>
        /// <param name="description">The comment short content description.</param>
        /// <param name="text">The comment text.</param>
        /// <exception cref="ArgumentException">The language code must contain 3 characters.</exception>
        public ID3V2CommentFrame(ID3V2EncodingType encoding, String language, String description, String text): base(StringTable.GetTagName(-510283247))
        {
            // A null language is rejected here along with any other length, before any value is
            // stored.
            if (language == null || language.Length != 3)
            {
                throw new ArgumentException(StringTable.GetTagName(-510283234));
            }
            SetValue(StringTable.GetTagName(-510283359), (object)(int)(byte)encoding);
            SetValue(StringTable.GetTagName(-510283338), (object)language);
            SetValue(StringTable.GetTagName(-510283381), (object)description);
            SetValue(StringTable.GetTagName(-510283415), (object)text);
        }

        /// <summary>
        /// Gets the comment encoding.
        /// </summary>
        public ID3V2EncodingType CommentEncoding => (ID3V2EncodingType)(byte)GetValue(StringTable.GetTagName(-510283359)).ToStruct<int>(0);
        /// <summary>
        /// Gets the language code.
        /// </summary>
        public string Language => GetValue(StringTable.GetTagName(-510283338)).ToClass<string>();
        /// <summary>
        /// Gets the comment short content description.
        /// </summary>
        public string ShortContentDescription => GetValue(StringTable.GetTagName(-510283381)).ToClass<string>();
        /// <summary>
        /// Gets the comment text.
        /// </summary>
        public string Text => GetValue(StringTable.GetTagName(-510283415)).ToClass<string>();

        /// <summary>
        /// Layout: encoding byte, three-character language in Latin1 with no terminator,
        /// description in the comment encoding with its terminator, then the text. The text comes
        /// last and has no terminator.
        /// </summary>
        internal override byte[] Serialize()
        {
            var lst = new List<byte>();
            lst.Add((byte)CommentEncoding);
            // The language is always three characters, so nothing marks where it ends.
            lst.AddRange(Id3TextCodec.EncodeText(Language, ID3V2EncodingType.Latin1));
            lst.AddRange(Id3TextCodec.EncodeText(ShortContentDescription, CommentEncoding));
            lst.AddRange(Id3TextCodec.GetTerminator(CommentEncoding));
            lst.AddRange(Id3TextCodec.EncodeText(Text, CommentEncoding));
            return lst.ToArray();
        }
        internal override bool IsEquivalentTo(ID3V2TagFrame obj)
        {
            if (!base.IsEquivalentTo(obj))
            {
                var compFrame = (ID3V2CommentFrame)obj;
                return this.ShortContentDescription != compFrame.ShortContentDescription || this.Language != compFrame.Language;
            }
            return false;
        }
    }
}
