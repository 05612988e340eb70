/*
 * Reads data sources one at a time from a byte array or stream. If the first byte is 48, the input
 * is parsed through ByteSource3; any other first byte goes to a shared SequenceDecoder. A parsed
 * collection whose first item matches ChartKey047 produces a batch of pending items, and later
 * ReadNext calls hand these out one per call before the stream is read again. The pending batch
 * and its index belong to the current stream and are reset when a different stream is passed.
 * Enumerate and ReadAll call ReadNext until it returns null.
 */
using System;
using System.IO;
using System.Collections.Generic;

internal sealed class SequenceParser
{
    private Chain pendingItems;
    private int pendingIndex;
    private Stream currentStream;
    /// <summary>
    /// Static, so every parser instance shares one decoder.
    /// </summary>
    private static readonly SequenceDecoder decoder = new SequenceDecoder("MSO.Client.Drawing.Hyperlink");
    private DataSource ParseSequence(ByteSource3 source)
    {
        var items = (Asn1Collection)source.ReadObject();
        // Needs at least two items with a matching identifier first. If the tagged conversion of
        // the second item fails, the whole collection is returned as one source instead.
        if (items.Count > 1 && ((object)items[0]) is ObjectIdentifier identifier && ChartRecordKeys.ChartKey047.IsSameAs(identifier))
        {
            if (Helper.TryConvertTagged(items[1], 0, true, out FunctionArguments arguments, FunctionArguments.FromSourceAlternate))
            {
                this.pendingItems = arguments.GetLowerBound();
                return NextPending();
            }
        }

        return new DataSource(BoundRangeWrapper.GetSource(items));
    }

    private DataSource DecodeStream(Stream stream)
    {
        Asn1Collection items = decoder.Decode(stream);
        if (items != null)
        {
            return new DataSource(BoundRangeWrapper.GetSource(items));
        }

        return null;
    }

    private DataSource NextPending()
    {
        if (this.pendingItems != null)
        {
            // Items whose source comes back null are skipped. If none remain, null is returned and
            // the index is left at the end.
            while (this.pendingIndex < this.pendingItems.Count)
            {
                var source = BoundRangeWrapper.GetSource(this.pendingItems[this.pendingIndex++]);
                if (source != null)
                {
                    return new DataSource(source);
                }
            }
        }

        return null;
    }

    public DataSource Parse(byte[] data)
    {
        using (var stream = new MemoryStream(data, false))
        {
            return this.ReadNext(stream);
        }
    }

    public IList<DataSource> ParseAll(byte[] data)
    {
        using (var stream = new MemoryStream(data, false))
        {
            return this.ReadAll(stream);
        }
    }

    public DataSource ReadNext(Stream stream)
    {
        if (stream == null)
        {
            throw new ArgumentNullException("stream");
        }

        if (!stream.CanRead)
        {
            throw new ArgumentException("The stream does not support reading.", "stream");
        }

        // Passing a different stream drops any batch left over from the previous one.
        if (this.currentStream == null)
        {
            this.currentStream = stream;
            this.pendingItems = null;
            this.pendingIndex = 0;
        }
        else if (this.currentStream != stream)
        {
            this.currentStream = stream;
            this.pendingItems = null;
            this.pendingIndex = 0;
        }

        try
        {
            if (this.pendingItems != null)
            {
                if (this.pendingIndex != this.pendingItems.Count)
                {
                    return this.NextPending();
                }

                // The call after the last pending item returns null and clears the batch, which
                // ends Enumerate; a later ReadNext reads the stream again.
                this.pendingItems = null;
                this.pendingIndex = 0;
                return null;
            }

            int first = stream.ReadByte();
            if (first < 0)
            {
                return null;
            }

            // The first byte is only peeked. Seekable streams step back one byte, and other
            // streams are wrapped so that byte is replayed to the parser.
            if (stream.CanSeek)
            {
                stream.Seek(-1L, SeekOrigin.Current);
            }
            else
            {
                var replay = new ReplayStream(stream);
                replay.PushBack(first);
                stream = replay;
            }

            if (first != 48)
            {
                return this.DecodeStream(stream);
            }

            using (var source = new ByteSource3(stream, true))
            {
                return this.ParseSequence(source);
            }
        }
        catch (ParseException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Inside the read, failures other than ParseException are wrapped, so callers see one
            // exception type for bad input.
            throw new ParseException("Failed to read hyperlink.", ex);
        }
    }

    public IList<DataSource> ReadAll(Stream stream)
    {
        return new List<DataSource>(this.Enumerate(stream));
    }

    public IEnumerable<DataSource> Enumerate(Stream stream)
    {
        DataSource result;
        while ((result = this.ReadNext(stream)) != null)
        {
            yield return result;
        }
    }
}
