/*
 * Dispatches on the first byte of the upcoming input to a short, ordered list of object handlers
 * and returns the result of the first handler that accepts it. The constructor creates every
 * handler once and shares them across a byte-keyed table, and strict mode trims some of the lists.
 * GetCertificateInfo peeks ten bytes and lets each candidate try to read an object from the
 * reader. GetTimestamp peeks six bytes and asks each candidate only whether it recognizes the
 * input, then returns its kind. Both store the peeked bytes in header, which GetData exposes until
 * the next call or a SetData call.
 */
using System;
using System.Collections.Generic;

internal sealed class ContentReader2 : ISignatureData
{
    private readonly IStreamReader2 reader;

    private bool isStrict;

    /// <summary>
    /// Holds the bytes most recently peeked by either lookup method; they are handed to the
    /// handlers and can be replaced through SetData.
    /// </summary>
    protected byte[] header;

    private ContentReader2.HandlerEntry booleanEntry;

    private ContentReader2.HandlerEntry textEntry;

    private ContentReader2.HandlerEntry nameEntry;

    private ContentReader2.HandlerEntry arrayEntry;

    private ContentReader2.HandlerEntry streamEntry;

    private ContentReader2.HandlerEntry dictionaryEntry;

    private ContentReader2.HandlerEntry numberEntry;

    private ContentReader2.HandlerEntry streamDictionaryEntry;

    private ContentReader2.HandlerEntry documentEntry;

    private ContentReader2.HandlerEntry keywordEntry;

    private ContentReader2.HandlerEntry commentEntry;

    private ContentReader2.HandlerEntry valueEntry;

    /// <summary>
    /// Maps a first byte to the handlers tried for it, in array order; one array instance can sit
    /// under several keys, and one handler can appear in several arrays.
    /// </summary>
    private Dictionary<byte, ContentReader2.HandlerEntry[]> entriesByFirstByte;

    private DocumentContext context;

    public ContentReader2(IStreamReader2 reader, DocumentContext factory, bool isStrict)
    {
        // context is assigned before the null check, so it is already set even when the
        // constructor then throws.
        context = factory;
        if (reader == null)
        {
            throw new ArgumentNullException("Buffer");
        }

        this.reader = reader;
        this.isStrict = isStrict;
        // Each handler is created once here and reused for every lookup; HandlerEntry also
        // requires the object to implement ISignatureVerifier2.
        booleanEntry = new ContentReader2.HandlerEntry(new PdfBoolean());
        textEntry = new ContentReader2.HandlerEntry(new EncodedText2(factory));
        nameEntry = new ContentReader2.HandlerEntry(new PathReference());
        arrayEntry = new ContentReader2.HandlerEntry(PdfObjectFactory.CreateArray(factory));
        streamEntry = new ContentReader2.HandlerEntry(PdfObjectFactory.CreateStream(factory));
        dictionaryEntry = new ContentReader2.HandlerEntry(PdfObjectFactory.CreateDictionary(factory));
        numberEntry = new ContentReader2.HandlerEntry(new NumericValue4());
        streamDictionaryEntry = new ContentReader2.HandlerEntry(PdfObjectFactory.CreateStreamDictionary(factory, default(bool?)));
        documentEntry = new ContentReader2.HandlerEntry(new PdfDocumentStore((IDocumentCursor)null, factory));
        keywordEntry = new ContentReader2.HandlerEntry(new KeywordLine("2"));
        commentEntry = new ContentReader2.HandlerEntry(PdfObjectFactory.CreateComment(null));
        valueEntry = new ContentReader2.HandlerEntry(new ValueProvider2());
        entriesByFirstByte = new Dictionary<byte, ContentReader2.HandlerEntry[]>();
        ContentReader2.HandlerEntry[] array;
        ContentReader2.HandlerEntry[] value = new ContentReader2.HandlerEntry[1] { booleanEntry };
        ContentReader2.HandlerEntry[] value2;
        ContentReader2.HandlerEntry[] value3 = new ContentReader2.HandlerEntry[1] { nameEntry };
        // Order in these arrays is priority, because the first handler that succeeds ends the
        // search. In strict mode streamEntry is left out of this list, and the byte-37 list keeps
        // only commentEntry.
        ContentReader2.HandlerEntry[] value4 = (!isStrict ? new ContentReader2.HandlerEntry[3] { textEntry, streamEntry, streamDictionaryEntry } : new ContentReader2.HandlerEntry[2] { textEntry, streamDictionaryEntry });
        ContentReader2.HandlerEntry[] value5 = new ContentReader2.HandlerEntry[1] { textEntry };
        ContentReader2.HandlerEntry[] value6 = new ContentReader2.HandlerEntry[1] { arrayEntry };
        ContentReader2.HandlerEntry[] value7 = new ContentReader2.HandlerEntry[1] { streamEntry };
        ContentReader2.HandlerEntry[] value8 = (!isStrict ? new ContentReader2.HandlerEntry[3] { documentEntry, keywordEntry, commentEntry } : new ContentReader2.HandlerEntry[1] { commentEntry });
        ContentReader2.HandlerEntry[] value9 = new ContentReader2.HandlerEntry[1] { valueEntry };
        // Outside strict mode dictionaryEntry is tried before numberEntry for these bytes; strict
        // mode tries only numberEntry.
        array = (!isStrict ? new ContentReader2.HandlerEntry[2] { dictionaryEntry, numberEntry } : new ContentReader2.HandlerEntry[1] { numberEntry });
        value2 = new ContentReader2.HandlerEntry[1] { numberEntry };
        // Both keys share the same single-entry array. Dictionary.Add throws ArgumentException on
        // a repeated key, so each byte value may appear only once in this list.
        entriesByFirstByte.Add(116, value);
        entriesByFirstByte.Add(102, value);
        entriesByFirstByte.Add(47, value3);
        entriesByFirstByte.Add(60, value4);
        entriesByFirstByte.Add(40, value5);
        entriesByFirstByte.Add(91, value6);
        entriesByFirstByte.Add(115, value7);
        entriesByFirstByte.Add(37, value8);
        entriesByFirstByte.Add(110, value9);
        // The byte values 48 through 57, plus 45, 73 and 78, all share this one array.
        entriesByFirstByte.Add(48, array);
        entriesByFirstByte.Add(49, array);
        entriesByFirstByte.Add(50, array);
        entriesByFirstByte.Add(51, array);
        entriesByFirstByte.Add(52, array);
        entriesByFirstByte.Add(53, array);
        entriesByFirstByte.Add(54, array);
        entriesByFirstByte.Add(55, array);
        entriesByFirstByte.Add(56, array);
        entriesByFirstByte.Add(57, array);
        entriesByFirstByte.Add(45, array);
        entriesByFirstByte.Add(73, array);
        entriesByFirstByte.Add(78, array);
        entriesByFirstByte.Add(43, value2);
        entriesByFirstByte.Add(46, value2);
    }

    public byte[] GetData()
    {
        return header;
    }

    public void SetData(byte[] value)
    {
        header = value;
    }

    public IStreamObject GetCertificateInfo()
    {
        // Ten bytes are peeked and kept in header; the first byte selects the candidates, and all
        // ten bytes are passed to each handler.
        header = reader.PeekBytes(10);
        if (entriesByFirstByte.TryGetValue(header[0], out var value))
        {
            for (int i = 0; i < value.Length; i++)
            {
                ContentReader2.HandlerEntry entry = value[i];
                // Strict mode is applied to each handler just before it is tried.
                entry.verifier.SetStrict(isStrict);
                if (entry.verifier.TryVerify(header, reader, out var result))
                {
                    return result;
                }
            }
        }

        // Reached when no list is registered for the first byte or when every candidate's
        // TryVerify fails.
        return null;
    }

    public PdfObjectKind GetTimestamp()
    {
        // Only six bytes are peeked here, and they replace whatever header held before.
        header = reader.PeekBytes(6);
        if (entriesByFirstByte.TryGetValue(header[0], out var value))
        {
            ContentReader2.HandlerEntry[] array = value;
            foreach (ContentReader2.HandlerEntry entry in array)
            {
                // Handlers whose parser reports HasAbma or HasWav are checked against the reader
                // itself, and all others only against the peeked bytes. The first successful check
                // supplies the returned kind.
                if (entry.parser.HasAbma() || entry.parser.HasWav())
                {
                    if (entry.verifier.Verify(reader))
                    {
                        return entry.verifier.GetTimestampToken();
                    }
                }
                else if (entry.verifier.Verify(header))
                {
                    return entry.verifier.GetTimestampToken();
                }
            }
        }

        // None means either that no list exists for the first byte or that no candidate matched.
        return PdfObjectKind.None;
    }

    /// <summary>
    /// Pairs one handler object with its verifier view. Both fields refer to the same instance, and
    /// the cast throws InvalidCastException if the object lacks ISignatureVerifier2.
    /// </summary>
    private sealed class HandlerEntry
    {
        public IStreamObject parser;

        public ISignatureVerifier2 verifier;

        public HandlerEntry(IStreamObject token)
        {
            parser = token;
            verifier = (ISignatureVerifier2)token;
        }
    }
}
