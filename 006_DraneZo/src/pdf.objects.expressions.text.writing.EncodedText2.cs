/*
 * Represents a PDF string object whose text is held as one char per byte: the constructor encodes
 * it and reads decode it lazily. EncodeText turns text into bytes by encoding kind, and Decode
 * reverses this by spotting a byte order mark or by deferring to the current handler, caching
 * results in tokenText and restText. A font handler instead supplies decoded text and glyph codes
 * through SegmentCollection.SetSegment, which GetPosition and GetSource then read. The nested
 * TextConverter writes the object through a serializer and fills one from a reader. Changing the
 * raw text or the handler clears the caches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

internal class EncodedText2
: NodeBase3
, ISignatureVerifier2
, ITextCursor
, IStreamObject
{
    /// <summary>
    /// Flag returned by IsAtEnd and passed to the serializer with the text; Transfer sets it from
    /// the parsed token and SetText clears it.
    /// </summary>
    private bool isHex;

    /// <summary>
    /// Current text-encoding handler; when it is null, Decode looks only for a byte order mark.
    /// </summary>
    private IStringOps textEncoding;

    /// <summary>
    /// Encoded text, one char per byte; this is the value written, converted to string, and
    /// returned by ReadLine and GetText.
    /// </summary>
    private string rawText;

    /// <summary>
    /// Write and WriteAsync gather the same arguments and differ only in making a sync or an async
    /// serializer call, while Transfer fills an existing object from a reader.
    /// </summary>
    protected class TextConverter : IAsyncWriter
    {
        protected readonly ConverterBase converter;

        public TextConverter(ConverterBase serializer)
        {
            this.converter = serializer;
        }

        public async virtual System.Threading.Tasks.Task<long> WriteAsync(IByteWriter writer, IStreamObject value)
        {
            try
            {
                EncodedText2 text = (EncodedText2)value;

                // A security handler is passed only when the writer's context passes CheckDataRow;
                // otherwise null is passed.
                ISecurityHandler resource_provider = (!NodeTraversal2.CheckDataRow(writer
                .Context()) ?
                null :
                text.GetInnerValue());

                // A null at any step of this lookup chain yields false.
                bool force_faster_async_implementation = text
                .GetPdfValue()
                ?
                .__na9da9eac0c02df734c1add76()
                ?
                .__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1581150510))
                ?? false;

                // The object and generation numbers come from the owning PDF value and stay null
                // when there is none.
                int? owner_object_id = text.GetPdfValue() ==
                null ?
                (int?)null :
                text
                .GetPdfValue()
                .__n36ed031f86baed71a7a0b0b7();

                int? owner_generation_id = text
                .GetPdfValue() ==
                null ?
                (int?)null :
                text
                .GetPdfValue()
                .__n1e0dc6fc8e7ef0d4a5bdd083();

                // Null raw text is written as an empty string.
                return text.GetText() == null ?
                await converter.__nda960a13bacdd2c0468c4eed(writer,
                String.Empty,
                text.IsAtEnd(),
                force_faster_async_implementation,
                resource_provider,
                owner_object_id,
                owner_generation_id).ConfigureAwait(false)
                :
                await converter.__nda960a13bacdd2c0468c4eed(writer,
                text.ReadLine(),
                text.IsAtEnd(),
                force_faster_async_implementation,
                resource_provider,
                owner_object_id,
                owner_generation_id).ConfigureAwait(false);
            }
            catch
            (InvalidCastException castException)
            {
                // A value of the wrong type surfaces as a ConversionException2 that carries the
                // cast message.
                ConversionException2 exceptions = new ConversionException2(castException.Message);

                throw
                exceptions;
            }
        }

        public virtual long Write(IByteWriter writer, IStreamObject parent)
        {
            try
            {
                EncodedText2 text = (EncodedText2)parent;

                ISecurityHandler resource_provider = (!NodeTraversal2.CheckDataRow(writer
                .Context()) ?
                null :
                text.GetInnerValue());

                bool force_faster_async_implementation = text
                .GetPdfValue()
                ?
                .__na9da9eac0c02df734c1add76()
                ?
                .__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1581150510))
                ?? false;

                int? owner_object_id = text.GetPdfValue() ==
                null ?
                (int?)null :
                text
                .GetPdfValue()
                .__n36ed031f86baed71a7a0b0b7();

                int? owner_generation_id = text
                .GetPdfValue() ==
                null ?
                (int?)null :
                text
                .GetPdfValue()
                .__n1e0dc6fc8e7ef0d4a5bdd083();

                return text.GetText() == null ?
                converter.WriteStringValue(writer,
                String.Empty,
                text.IsAtEnd(),
                force_faster_async_implementation,
                resource_provider,
                owner_object_id,
                owner_generation_id)
                :
                converter.WriteStringValue(writer,
                text.ReadLine(),
                text.IsAtEnd(),
                force_faster_async_implementation,
                resource_provider,
                owner_object_id,
                owner_generation_id);
            }
            catch
            (InvalidCastException castException)
            {
                ConversionException2 exceptions = new ConversionException2(castException.Message);

                throw
                exceptions;
            }
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject target)
        {
            try
            {
                bool require_access_to_document = NodeTraversal2.CheckDataRow(reader
                .Context());

                EncodedText2 text = (EncodedText2)target;

                // One call unescapes the raw token into rawText, streamText and isHex.
                string content = converter.ReadRawToken(reader);

                converter.UnescapePdfString(content,
                ref text.rawText,
                out text.streamText,
                ref text.isHex);

                // outputText keeps the unescaped text from before the security-handler step below
                // changes rawText.
                text.outputText = text
                .rawText;

                // When the context check passes, rawText is replaced by the handler's
                // EncryptString result; a CryptographicException leaves the unescaped text in
                // place.
                if (true == require_access_to_document)
                {
                    try
                    {
                        text.rawText =
                        text.GetInnerValue().EncryptString(text.rawText,
                        text);
                    }
                    catch
                    (System.Security.Cryptography.CryptographicException)
                    {
                    }
                }

                // Clearing the handler makes later Decode calls rely only on byte-order-mark
                // detection.
                text.textEncoding = null;
            }
            catch
            (InvalidCastException castException)
            {
                ConversionException2 exceptions = new ConversionException2(castException.Message);

                throw
                exceptions;
            }
        }
    }

    /// <summary>
    /// Cached result of Decode(false), filled by ReadToken or by a font handler through SetSegment.
    /// </summary>
    private string tokenText;

    /// <summary>
    /// Cached result of Decode(true), filled by ReadRest or through SetSegment.
    /// </summary>
    private string restText;

    /// <summary>
    /// Cached ASCII text of the object's stream, filled lazily by GetStreamText.
    /// </summary>
    private string streamText;

    /// <summary>
    /// Glyph codes from the last font-handler decode; stays null until SetSegment attaches them.
    /// </summary>
    private EncodedText2.SegmentCollection segments;

    internal string outputText;

    /// <summary>
    /// Throws on a null context. A handler is created for every kind except Identity and passed to
    /// EncodeText, so it is not looked up twice. SetRawText then stores the result with empty
    /// caches.
    /// </summary>
    internal
    EncodedText2(DocumentContext context, string content, bool is_it_hex, ImageFormat2 encoding_name) : base(context)
    {
        if (context == null)
        throw new System.ArgumentNullException(StringDecoder2.GetString(1581150526));

        this.isHex = is_it_hex;

        if (ImageFormat2.Identity != encoding_name)
        {
            textEncoding = HandlerRegistry2.GetOrCreateHandler(encoding_name);
        }

        SetRawText(EncodeText(content, encoding_name, textEncoding));
    }

    public
    bool IsAtEnd()
    {
        return isHex;
    }

    public
    void SetTrimmed(bool value)
    {
        this.isHex = value;
    }

    public
    string ReadLine()
    {
        return this.rawText;
    }

    public
    string GetStreamText()
    {
        if (streamText == null)
        {
            LoadStreamText();
        }

        return streamText;
    }

    /// <summary>
    /// Byte-order-mark decoding needs at least two chars and runs only when there is no handler or
    /// the handler is not an ITextLayout. For example, raw chars FE FF 00 41 drop the mark, leave
    /// bytes 00 41, and decode big-endian to "A". A TextFontHandler writes its result into
    /// tokenText or restText through SetSegment, and that cache is returned. Any other handler
    /// converts the raw text directly.
    /// </summary>
    public string Decode(bool trimmed)
    {
        string raw = ReadLine();

        if (raw == null)
        {
            return null;
        }

        IStringOps state = GetState();

        if (raw.Length >= 2 && (state == null || !(state is ITextLayout)))
        {
            bool bigEndian = raw[0] == 0xFE && raw[1] == 0xFF;

            bool littleEndian = raw[0] == 0xFF && raw[1] == 0xFE;

            if (bigEndian || littleEndian)
            {
                byte[] bytes = new byte[raw.Length - 2];

                for (int index = 0; index < bytes.Length; index++)
                {
                    bytes[index] = (byte)raw[index + 2];
                }

                return (bigEndian ? bigEndianUnicode : littleEndianUnicode).GetString(bytes);
            }
        }

        if (state != null)
        {
            if (state is TextFontHandler)
            {
                (state as TextFontHandler).SetSegment(this, trimmed);

                return trimmed ? restText : tokenText;
            }

            return state.__n79a63d6f7dc60679f6eb46da(raw, IsAtEnd(), trimmed);
        }

        return raw;
    }

    private static readonly System.Text.Encoding bigEndianUnicode = System.Text.Encoding.BigEndianUnicode;

    private static readonly System.Text.Encoding littleEndianUnicode = System.Text.Encoding.Unicode;

    /// <summary>
    /// Produces one char per byte through BytesToLatin1String, so Decode can recover the bytes.
    /// UTF_16 prefixes FE FF, UNICODE_LITTLE prefixes FF FE, and UNICODE_BIG adds no mark; for
    /// example, "A" as UTF_16 gives FE FF 00 41. Identity returns the text unchanged, and any other
    /// kind is transliterated by the given handler, which is created here when null.
    /// </summary>
    private static string EncodeText(string text, ImageFormat2 encoding_name, IStringOps character_encoding)
    {
        switch (encoding_name)
        {
            case ImageFormat2.UTF_16:

            var buff = bigEndianUnicode.GetBytes(text);

            var result = new byte[buff.Length + 2];

            result[0] = 0xFE;

            result[1] = 0xFF;

            System.Array.Copy(buff, 0, result, 2, buff.Length);

            return PdfUtility.BytesToLatin1String(result);

            case ImageFormat2.UNICODE_BIG:

            return PdfUtility.BytesToLatin1String(bigEndianUnicode.GetBytes(text));

            case ImageFormat2.UNICODE_LITTLE:

            var b = littleEndianUnicode.GetBytes(text);

            var bb = new byte[b.Length + 2];

            bb[0] = 0xFF;

            bb[1] = 0xFE;

            var destinationArray = bb;

            var destinationIndex = 2;

            System.Array.Copy(b,
            0,
            destinationArray,
            destinationIndex,
            b.Length);

            return PdfUtility.BytesToLatin1String(bb);

            case ImageFormat2.Identity:
            return text;
        }

        if (character_encoding == null)
        {
            character_encoding = HandlerRegistry2.GetOrCreateHandler(encoding_name);
        }

        return character_encoding
        .TransliterateText(text);
    }

    /// <summary>
    /// Decodes again whenever IsEmptyString reports the cache empty, so an empty decoded result is
    /// recomputed on every call.
    /// </summary>
    public
    string ReadToken()
    {
        if (PdfUtility.IsEmptyString(this.tokenText))
        {
            this.tokenText = Decode(false);
        }

        return tokenText;
    }

    public
    string ReadRest()
    {
        if (PdfUtility.IsEmptyString(this.restText))
        {
            this.restText = Decode(true);
        }

        return restText;
    }

    /// <summary>
    /// Indexes the trimmed decoded text, not the raw bytes.
    /// </summary>
    public
    char CharAt(int index)
    {
        return this
        .ReadRest()
        [index];
    }

    /// <summary>
    /// A Failure raised while decoding is reported as false.
    /// </summary>
    public
    bool IsDelimiterAt(int index)
    {
        try
        {
            return
            this
            .CharAt(index) == ' ';
        }
        catch
        (Failure)
        {
            return false;
        }
    }

    public
    IStringOps GetState()
    {
        return this.textEncoding;
    }

    /// <summary>
    /// Setting the same handler instance keeps the caches; a different handler clears decoded text
    /// and segments but keeps rawText.
    /// </summary>
    public
    void SetState(IStringOps state)
    {
        if (object.ReferenceEquals(textEncoding, state))
        return;

        this.textEncoding = state;

        this.tokenText = null;

        this.restText = null;

        this.segments = null;
    }

    /// <summary>
    /// Drops the handler as well as the caches, so decoding falls back to byte-order-mark
    /// detection.
    /// </summary>
    public
    void Rewind()
    {
        this.textEncoding = null;

        this.tokenText = null;

        this.restText = null;

        this.segments = null;
    }

    /// <summary>
    /// Without a TextFontHandler, the count is the raw length, one per byte. With one, a decode
    /// runs first when no segments exist, so that SetSegment can attach them; if that decode throws
    /// a Failure, the raw length is used instead.
    /// </summary>
    public
    int GetPosition()
    {
        if (textEncoding == null || !(textEncoding is TextFontHandler))
        {
            return ReadLine()
            .Length;
        }

        if (segments == null)
        {
            try
            {
                this.tokenText = Decode(false);
            }
            catch
            (Failure)
            {
                return ReadLine()
                .Length;
            }
        }

        return segments
        .GetEntries()
        .Count;
    }

    public
    IDocumentIndex GetSource()
    {
        return segments;
    }

    public
    string GetText()
    {
        return this
        .rawText;
    }

    /// <summary>
    /// Rejects null, clears the isHex flag, resets every cache through SetRawText and reports the
    /// change.
    /// </summary>
    public
    void SetText(string text)
    {
        if (text == null)
        {
            throw
            new System.ArgumentNullException();
        }

        this.SetTrimmed(false);

        this.SetRawText(text);

        this.NotifyChanged(true);
    }

    public
    override
    PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.String;
    }

    public
    override
    bool HasEpg()
    {
        return true;
    }

    public
    override
    ITextCursor GetEpg()
    {
        return this;
    }

    protected
    override
    IStreamObject CreateEmptyCopy()
    {
        return
        PdfObjectFactory.CreateEmptyStringObject(this);
    }

    public
    override
    IAsyncWriter GetSignerInfo()
    {
        return new

        EncodedText2
        .TextConverter

        (PdfObjectSerializer.Instance);
    }

    public
    static
    implicit operator

    string(EncodedText2 value)
    {
        return
        value.rawText;
    }

    bool

    ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        return

        (this
        as

        ISignatureVerifier2)
        .Verify(

        reader
        .
        PeekBytes(2));
    }

    /// <summary>
    /// Accepts a header that opens a literal string with '(' or a hex string with '&lt;'. A second
    /// '&lt;' (60) marks a dictionary opener and is rejected. Only two bytes are examined, matching
    /// the two that Verify(reader) peeks.
    /// </summary>
    bool

    ISignatureVerifier2.Verify(byte[] header)
    {
        var character = (char)header
        [0];

        if (character == '<')
        {
            if (header
            [1] != 60)
            {
                return true;
            }
        }

        if (character == '(')
        {
            return true;
        }

        return false;
    }

    bool

    ISignatureVerifier2.__n6cc5dcebac704c97ae696486(IByteWriter writer)
    {
        return true;
    }

    PdfObjectKind

    ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.String;
    }

    public
    override string ToString()
    {
        return
        this.rawText;
    }

    /// <summary>
    /// Resets every derived cache, so stale decoded text, stream text or segments are never
    /// returned for new raw text.
    /// </summary>
    private void SetRawText(string crop_string)
    {
        this.rawText = crop_string;
        this.streamText = null;
        this.tokenText = null;
        this.restText = null;
        this.segments = null;
    }

    /// <summary>
    /// Reads the whole stream into a buffer sized to its length with a single Read call, then
    /// decodes the buffer as ASCII.
    /// </summary>
    private
    void LoadStreamText()
    {
        byte[] buffer;

        using (var stream = GetStream())
        {
            var a = new byte[stream.Length];

            buffer = a;
            stream.Read(buffer,
            0,
            (int)stream.Length);
            this.streamText = System.Text.Encoding.ASCII
            .GetString(buffer);

            return;
        }
    }

    /// <summary>
    /// Pairs an owner with the glyph codes from a font-handler decode. GetKeys maps each CharCode
    /// to its code in order. SetSegment writes decoded text into the owner's restText or tokenText
    /// and attaches itself as the owner's segments.
    /// </summary>
    public
    sealed
    class

    SegmentCollection
    :
    IDocumentIndex
    {
        private readonly

        EncodedText2
        owner;

        private readonly

        System.Collections.Generic.List<CharCode>
        codes;

        public
        SegmentCollection(

        EncodedText2 source,
        System.Collections.Generic.List<CharCode> glyph_positions)
        {
            this.owner = source;

            this.codes = glyph_positions;
        }

        public
        uint[] GetKeys()
        {
            var _positions = new uint[this
            .GetEntries
            ()
            .Count];

            for (int index = 0;
            index < this
            .GetEntries
            ()
            .Count;
            index++)
            {
                _positions
                [
                index] =

                this
                .GetEntries
                ()
                [

                index]
                .

                GetCode();
            }

            return _positions;
        }

        public
        System.Collections.Generic.List<CharCode> GetEntries()
        {
            return this
            .codes;
        }

        public
        void SetSegment(string text, bool trimmed)
        {
            if (trimmed)
            {
                this
                .owner
                .restText =

                text;
            }

            else
            {
                this
                .owner
                .tokenText =

                text;
            }

            this
            .owner
            .segments =

            this;
        }
    }
}
