/// <summary>
/// Reads ASN.1 objects one at a time from a stream and wraps each in a CellReference2. ReadObject
/// peeks at the first byte: 48 sends the stream through ByteSource3 to ReadSequence, and any other
/// byte goes to the shared sectionDecoder. A sequence whose first element matches ChartKey047, and
/// whose second element reads as tagged FunctionArguments, is not returned whole; its items are
/// stored and handed out one per later call. The fields currentStream, pendingItems and
/// pendingIndex carry this state between calls and are reset whenever a different stream object is
/// passed. EnumerateFromStream and ReadAllFromStream keep calling ReadObject until it returns null.
/// </summary>
internal sealed class AsnStreamReader
{
/// <summary>
/// Items still to be returned from the last sequence that matched ChartKey047; null when no such
/// list is active.
/// </summary>
private Chain pendingItems;
private int pendingIndex;
private System.IO.Stream currentStream;
public AsnStreamReader()
{
}
[System.Obsolete("Will be removed")]
public AsnStreamReader(bool flag)
{
}
/// <summary>
/// Static, so every reader instance shares one decoder for streams that do not start with byte 48.
/// </summary>
private static readonly SequenceDecoder sectionDecoder = new SequenceDecoder(StringTable.GetString(-301636627));
private CellReference2 ReadSequence(ByteSource3 source)
{
    // A next object that is not an Asn1Collection makes this cast throw, and ReadObject wraps that
    // exception in KeyExportException.
    Asn1Collection sequence = (Asn1Collection)(object)source.ReadNext();
    if (sequence.Count > 1)
    {
        ObjectIdentifier identifier = (object)sequence[0] as ObjectIdentifier;
        FunctionArguments arguments;
        if (identifier != null && ChartRecordKeys.ChartKey047.IsSameAs((BinaryObject)identifier) && Helper.TryReadTagged<bool, FunctionArguments>(sequence[1], 0, true, out arguments,
            new System.Func<CellRangeExpression, bool, FunctionArguments>(FunctionArguments.FromSourceAlternate)))
        {
            // The upper-bound chain replaces the sequence itself, and later ReadObject calls on
            // the same stream take their results from it.
            pendingItems = arguments.GetUpperBound();
            // If the chain is empty this returns null at once, which ends EnumerateFromStream.
            return ReadNextPending();
        }
    }
    // Sequences with fewer than two elements, or that fail the identifier or tagged-argument
    // check, are returned whole.
    return new CellReference2(DrawingPartWrapper.Wrap((object)sequence));
}
private CellReference2 ReadRawSection(System.IO.Stream stream)
{
    // A null section means nothing more could be read, and the null result ends enumeration.
    Asn1Collection section = sectionDecoder.ReadSection(stream);
    if (section != null)
    {
        return new CellReference2(DrawingPartWrapper.Wrap((object)section));
    }
    return null;
}
private CellReference2 ReadNextPending()
{
    if (pendingItems == null || pendingIndex >= pendingItems.Count)
    {
        return null;
    }
    return new CellReference2(DrawingPartWrapper.Wrap((object)pendingItems[pendingIndex++]));
}
public CellReference2 ReadFromBytes(byte[] data)
{
    System.IO.MemoryStream stream = new System.IO.MemoryStream(data, false);
    try
    {
        // Only the first object in the bytes is read; ReadAllFromBytes reads all of them.
        return ReadObject((System.IO.Stream)stream);
    }
    finally
    {
        ((System.IDisposable)stream).Dispose();
    }
}
public System.Collections.Generic.IList<CellReference2> ReadAllFromBytes(byte[] data)
{
    System.IO.MemoryStream stream = new System.IO.MemoryStream(data, false);
    try
    {
        return ReadAllFromStream(stream);
    }
    finally
    {
        ((System.IDisposable)stream).Dispose();
    }
}
public CellReference2 ReadObject(System.IO.Stream stream)
{
    if (stream == null)
    {
        throw new System.ArgumentNullException(StringTable.GetString(-301636645));
    }
    if (!stream.CanRead)
    {
        throw new System.ArgumentException(StringTable.GetString(-301635475), StringTable.GetString(-301636656));
    }
    // Streams are compared by reference, so passing a new stream object discards any pending items
    // left from the previous one.
    if (currentStream == null)
    {
        currentStream = stream;
        pendingItems = null;
        pendingIndex = 0;
    }
    else if ((object)currentStream != (object)stream)
    {
        currentStream = stream;
        pendingItems = null;
        pendingIndex = 0;
    }
    try
    {
        if (pendingItems != null)
        {
            // Pending items are drained before the stream is read again. With three items, the
            // call that parses the sequence returns item 0, the next two calls return items 1 and
            // 2, and the fourth call finds pendingIndex equal to Count, clears the list and
            // returns null.
            if (pendingIndex != pendingItems.Count)
            {
                return ReadNextPending();
            }
            pendingItems = null;
            pendingIndex = 0;
            return null;
        }
        // A result of -1 means end of stream, and null is returned.
        int firstByte = stream.ReadByte();
        if (firstByte < 0)
        {
            return null;
        }
        // The peeked byte has to go back into the stream so the decoders see the whole object,
        // either by seeking back one byte or through a ReplayStream. The replay wrapper lives only
        // for this call; currentStream still holds the caller's stream.
        if (stream.CanSeek)
        {
            stream.Seek(-1L, System.IO.SeekOrigin.Current);
        }
        else
        {
            ReplayStream replay = new ReplayStream(stream);
            replay.Unread(firstByte);
            stream = replay;
        }
        if (firstByte != 48)
        {
            return ReadRawSection(stream);
        }
        // The source is disposed as soon as ReadSequence returns or throws.
        ByteSource3 source = new ByteSource3(stream, true);
        try
        {
            return ReadSequence(source);
        }
        finally
        {
            ((System.IDisposable)source).Dispose();
        }
    }
    catch (KeyExportException)
    {
        // A KeyExportException passes through unchanged; any other failure is wrapped in one.
        throw;
    }
    catch (System.Exception ex)
    {
        throw new KeyExportException(StringTable.GetString(-301636659), ex);
    }
}
public System.Collections.Generic.IList<CellReference2> ReadAllFromStream(System.IO.Stream stream)
{
    return new System.Collections.Generic.List<CellReference2>(EnumerateFromStream(stream));
}
public System.Collections.Generic.IEnumerable<CellReference2> EnumerateFromStream(System.IO.Stream stream)
{
    CellReference2 item;
    // Stops at the first null, which can come from the end of the stream, an empty pending chain
    // or the null returned after the last pending item.
    while ((item = ReadObject(stream)) != null)
    {
        yield return item;
    }
}
}
