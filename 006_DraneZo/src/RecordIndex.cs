/*
 * Maintains the sorted list of object numbers stored in a compressed object stream. One
 * constructor creates a new, empty stream. The other wraps an existing stream and calls Load,
 * which reads the header's number/offset pairs and creates each contained object from the stream
 * body. Save goes the other way: it drops numbers that lack a cross-reference entry, then writes a
 * header and a body to memory, joins and Flate-encodes them, and updates the stream dictionary's
 * count and first-offset entries. Insert keeps the list ascending, which Contains relies on for
 * its binary search.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Sorted index of the object numbers stored inside an object stream.
/// </summary>
internal sealed class RecordIndex : IIndexedCollection2
{
    /// <summary>
    /// The object stream itself.
    /// </summary>
    private readonly IChannelState streamObject;

    /// <summary>
    /// Context the contained objects are created in.
    /// </summary>
    private readonly DocumentContext context;

    /// <summary>
    /// Object numbers held by the stream, kept in ascending order.
    /// </summary>
    private readonly List<int> objectNumbers = new List<int>();

    /// <summary>
    /// Creates an empty object stream in the given context.
    /// </summary>
    internal RecordIndex(DocumentContext context)
    {
        // Objects created later are placed in the context stored here.
        this.streamObject = PdfObjectFactory.CreateDictionary(context);
        this.context = context;
    }

    /// <summary>
    /// Wraps an existing object stream and reads the objects it holds.
    /// </summary>
    /// <exception cref="ArgumentNullException">Null param</exception>
    internal RecordIndex(IChannelState streamObject)
    {
        if (streamObject == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581151827));
        }

        this.streamObject = streamObject;
        // The stream object also serves as the context, which the assignment shows IChannelState
        // converts to.
        this.context = streamObject;
        (streamObject as LazyPdfObject).SetCompressed(true);
        Load(streamObject);
    }

    private bool IsWhitespace(byte value)
    {
        // Every byte from 0 through 32 counts as whitespace, meaning the space character and all
        // control bytes.
        return value <= 32;
    }

    private void SkipWhitespace(IStreamReader2 reader)
    {
        // PeekByte does not consume, so bytes are read only while they are whitespace, and the
        // loop stops at the first byte above 32.
        while (IsWhitespace(reader.PeekByte()))
        {
            reader.ReadRawByte();
        }
    }

    /// <summary>
    /// Reads the header of the object stream and creates the objects it contains.
    /// </summary>
    private void Load(IChannelState source)
    {
        IStreamSession session = ((PdfStream)source.Resolve()).Resolve();
        // The stream's dictionary must contain the decoded key with the expected name value.
        // Otherwise ArgumentException is thrown before any reading happens.
        if (!session.GetIdentity().ContainsKey(StringDecoder2.GetString(1580725613))
            || ((INamedValue)session.GetIdentity().GetChild(StringDecoder2.GetString(1580725613))).GetValue() != StringDecoder2.GetString(1581158882))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581151844));
        }

        IStreamSession ownedSession = session;
        try
        {
            IStreamReader2 reader = PdfObjectFactory.OpenDocumentStream(session.GetReadStream());
            IStreamObject firstObject = session.GetIdentity().GetChild(StringDecoder2.GetString(1580231978));
            IStreamObject countObject = session.GetIdentity().GetChild(StringDecoder2.GetString(1580565994));
            // A missing or non-numeric entry leaves its default of 0. A count of 0 returns early,
            // and the outer finally still disposes the session.
            long firstOffset = 0L;
            int count = 0;

            IChannelState firstReference = firstObject as IChannelState;
            if (firstReference != null)
            {
                // Entries may be indirect references, so they are resolved before their numbers
                // are read.
                firstObject = firstReference.Resolve();
            }

            IChannelState countReference = countObject as IChannelState;
            if (countReference != null)
            {
                countObject = countReference.Resolve();
            }

            INumericValue firstNumber = firstObject as INumericValue;
            if (firstNumber != null)
            {
                firstOffset = firstNumber.LongValue();
            }

            INumericValue countNumber = countObject as INumericValue;
            if (countNumber != null)
            {
                count = countNumber.IntValue();
            }

            if (count == 0)
            {
                return;
            }

            // The header is read from the start as count pairs of object number and relative
            // offset. Adding the first offset makes each offset absolute: with first 120, the pair
            // "7 15" is stored as {7, 135}.
            reader.Seek(0L, SeekOrigin.Begin);
            List<long[]> entries = new List<long[]>();
            IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
            // The same two numeric objects are filled on every pass. Their values are copied into
            // a new array at once, so reusing them loses nothing.
            NumericValue4 number = new NumericValue4();
            NumericValue4 offset = new NumericValue4();
            IStreamObject numberObject = number;
            IStreamObject offsetObject = offset;
            for (int i = 0; i < count; i++)
            {
                serializer.Transfer(reader, ref numberObject);
                serializer.Transfer(reader, ref offsetObject);
                entries.Add(new long[] { number.LongValue(), offset.LongValue() + firstOffset });
            }

            try
            {
                // Raw mode stays on only while objects are parsed, and the finally turns it off
                // even if parsing throws.
                reader.Context().SetRawMode(true);
                for (int i = 0; i < entries.Count; i++)
                {
                    RecordHeader6 entry = this.streamObject.CrossReferences().FindEntry((int)entries[i][0], 0);
                    // An object is loaded only if its number has no generation-0 entry, or if the
                    // entry's quaternary equals this stream's object number. Skipped numbers are
                    // never inserted into the list.
                    if (entry == null || entry.GetQuaternary() == source.ObjectNumber())
                    {
                        reader.Seek(entries[i][1], SeekOrigin.Begin);
                        SkipWhitespace(reader);
                        PdfObjectKind kind = reader.Owner().PeekKind();
                        IStreamObject comment = null;
                        // Leading comments are consumed. One comment object is created on first
                        // need and reused, and the reader is reset after each one.
                        while (kind == PdfObjectKind.Comment)
                        {
                            if (comment == null)
                            {
                                comment = PdfObjectFactory.CreateComment(null);
                            }

                            serializer.Transfer(reader, ref comment);
                            reader.Reset();
                            kind = reader.Owner().PeekKind();
                        }

                        if (entry != null)
                        {
                            // Where an entry exists, the object's absolute offset is recorded in
                            // it.
                            entry.SetExtra(entries[i][1]);
                        }

                        IStreamObject value = PdfObjectFactory.CreateFromToken(reader.Owner().PeekKind(), this.context);
                        // The value is created from the peeked token kind and wrapped as object
                        // number/generation 0 in this context. Transfer then parses the stream
                        // data into that value.
                        IChannelState created = PdfObjectFactory.CreateDictionaryWithParent(this.context, (int)entries[i][0], 0, value);
                        serializer.Transfer(reader, ref value);
                        (created as LazyPdfObject).SetCompressed(true);
                        // Insert keeps the list sorted.
                        Insert((int)entries[i][0]);
                    }
                }

                return;
            }
            finally
            {
                reader.Context().SetRawMode(false);
            }
        }
        finally
        {
            if (ownedSession != null)
            {
                // The session is disposed on every exit path, including the early return.
                ownedSession.Dispose();
            }
        }
    }

    /// <summary>
    /// Adds a direct object (generation 0) to the stream.
    /// </summary>
    public void SetCurrent(IChannelState item)
    {
        // An item is accepted only if it is non-null, has generation 0 and is not already listed.
        // Otherwise it gets ArgumentNullException or ArgumentException.
        if (item == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581151787));
        }

        if (item.Generation() != 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581151804));
        }

        if (this.objectNumbers.Contains(item.ObjectNumber()))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581151956));
        }

        Insert(item.ObjectNumber());
    }

    /// <summary>
    /// Removes the given object number from the stream.
    /// </summary>
    public void RemoveAt(int objectNumber)
    {
        // Removing a number that is not listed leaves the list unchanged.
        this.objectNumbers.Remove(objectNumber);
    }

    /// <summary>
    /// Replaces object numbers according to the given map.
    /// </summary>
    internal void RemapKeys(Dictionary<int, int> map)
    {
        // Each element is looked up once, so chained mappings are not followed. With map {3→5,
        // 5→9}, the list [3, 5] becomes [5, 9]. Keys absent from the list are ignored.
        for (int i = 0; i < this.objectNumbers.Count; i++)
        {
            int number = this.objectNumbers[i];
            if (map.ContainsKey(number))
            {
                number = map[number];
                this.objectNumbers[i] = number;
            }
        }
    }

    /// <summary>
    /// Writes the contained objects back into the object stream.
    /// </summary>
    public void Save()
    {
        // Both the codec and the filter use the Flate kind.
        ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
        MemoryStream headerStream = new MemoryStream();
        MemoryStream bodyStream = new MemoryStream();
        IByteWriter bodyWriter = PdfObjectFactory.CreateStreamReader(bodyStream);
        IByteWriter headerWriter = PdfObjectFactory.CreateStreamReader(headerStream);
        IAsyncWriter headerSerializer = PdfObjectFactory.CreateDefaultFontSet();
        IAsyncWriter bodySerializer = PdfObjectFactory.CreateDefaultFontSet();
        int position = 0;
        try
        {
            headerWriter.Context().SetRawMode(true);
            // Numbers without a generation-0 cross-reference entry are gathered first and removed
            // afterwards, so the list is not changed while it is being enumerated.
            List<int> missing = new List<int>();
            foreach (int number in this.objectNumbers)
            {
                if (this.streamObject.CrossReferences().FindEntry(number, 0) == null)
                {
                    missing.Add(number);
                }
            }

            foreach (int number in missing)
            {
                RemoveAt(number);
            }

            foreach (int number in this.objectNumbers)
            {
                RecordHeader6 entry = this.streamObject.CrossReferences().FindEntry(number, 0);
                // Each entry's tertiary gets the object's index within the stream. The index
                // advances only when the entry yields an object, so an entry with no object shares
                // its index with the next one written.
                entry.SetTertiary(position);
                IChannelState item = this.streamObject.CrossReferences().GetObject(entry);
                if (item != null)
                {
                    IStreamObject value = item.Resolve();
                    // The offset returned for the body write is relative to the body start. Each
                    // body object ends with '\n', and each header pair ends with a space.
                    long offset = bodySerializer.Write(bodyWriter, value);
                    bodyWriter.WriteChar('\n');
                    headerSerializer.Write(headerWriter, new NumericValue4((double)number));
                    headerSerializer.Write(headerWriter, new NumericValue4((double)offset));
                    headerWriter.WriteChar(' ');
                    position++;
                }
            }

            headerWriter.WriteChar('\n');
        }
        finally
        {
            headerWriter.Context().SetRawMode(false);
        }

        // The data is the header followed by the body. The first offset equals the header length,
        // so Load's addition turns each body-relative offset into a position in this combined
        // data: with a 40-byte header, body offset 0 becomes 40.
        byte[] data = new byte[headerStream.Length + bodyStream.Length];
        headerStream.Seek(0L, SeekOrigin.Begin);
        headerStream.Read(data, 0, (int)headerStream.Length);
        bodyStream.Seek(0L, SeekOrigin.Begin);
        bodyStream.Read(data, (int)headerStream.Length, (int)bodyStream.Length);
        INamedValueMap dictionary = this.streamObject.GetDictionary();
        // The dictionary's type name, count and first offset are rewritten. The session then
        // stores the encoded data together with the Flate filter.
        dictionary.AddChild(StringDecoder2.GetString(1580725613), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581158882)));
        // The count written is the number of pairs actually written to the header.
        dictionary.AddChild(StringDecoder2.GetString(1580565994), PdfObjectFactory.CreateNumber(position));
        dictionary.AddChild(StringDecoder2.GetString(1580231978), PdfObjectFactory.CreateLongNumber(headerStream.Length));
        this.streamObject.GetAbma().GetSession().Write(filter, dictionary, new MemoryStream(codec.Encode(data, Array.Empty<object>())));
    }

    /// <summary>
    /// Number of objects held by the stream.
    /// </summary>
    public int GetCount()
    {
        // Numbers whose entries were removed by Save are no longer counted.
        return this.objectNumbers.Count;
    }

    private bool Contains(long objectNumber)
    {
        // A number above int.MaxValue cannot be in the list, so it returns false without a
        // narrowing cast.
        if (objectNumber > int.MaxValue)
        {
            return false;
        }

        // The binary search is correct only while the list stays ascending.
        return this.objectNumbers.BinarySearch((int)objectNumber) >= 0;
    }

    /// <summary>
    /// Returns the contained object with the given number, or null.
    /// </summary>
    public IChannelState this[long objectNumber]
    {
        get
        {
            if (!Contains(objectNumber))
            {
                return null;
            }

            // The object is fetched as generation 0 from the stream's cross-reference table.
            return this.streamObject.CrossReferences().GetObject((int)objectNumber, 0, true);
        }
    }

    public int[] GetIndices()
    {
        // A copy is returned, so changing it leaves the index unchanged.
        return this.objectNumbers.ToArray();
    }

    public IChannelState GetCurrent()
    {
        // This returns the object stream itself, not one of its contained objects.
        return this.streamObject;
    }

    /// <summary>
    /// Inserts an object number keeping the list sorted.
    /// </summary>
    private void Insert(int objectNumber)
    {
        // A number at or above the last element is appended directly, so equal numbers can sit
        // side by side. With [2, 5, 9], inserting 12 appends it, and inserting 6 goes to index 2,
        // giving [2, 5, 6, 9].
        if (this.objectNumbers.Count == 0 || objectNumber >= this.objectNumbers[this.objectNumbers.Count - 1])
        {
            this.objectNumbers.Add(objectNumber);
            return;
        }

        int index = FindInsertIndex(this.objectNumbers, objectNumber);
        this.objectNumbers.Insert(index, objectNumber);
    }

    /// <summary>
    /// Returns the first position whose value is not less than the given one.
    /// </summary>
    private int FindInsertIndex(List<int> list, int value)
    {
        if (list == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581151987));
        }

        // This is a lower-bound search over the half-open range [low, high). The midpoint low +
        // (high - low) / 2 avoids overflowing the sum. For [2, 5, 9] and the value 6: middle 1 (5
        // < 6) sets low to 2, then middle 2 (9 ≥ 6) sets high to 2, so it returns 2.
        int low = 0;
        int high = list.Count;
        while (low < high)
        {
            int middle = low + (high - low) / 2;
            if (list[middle].CompareTo(value) < 0)
            {
                low = middle + 1;
            }
            else
            {
                high = middle;
            }
        }

        return low;
    }
}
